/*
 * Profiles a data flow inside this process. CreateEngine appends a collecting target to the given
 * steps and wires the profile output into it. When loading finishes, the target computes
 * per-column statistics over the collected table and writes them after the profiler's result
 * header, and LoadResults reads the same fields back into result objects. The order of fields
 * written in LoadCompleted and read in LoadResults must match exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quest.FastData;
using Quest.FastETL.Steps;

namespace Quest.FastETL.Profiling.Client
{
    /// <summary>
    /// Profiles in this process: counts rows, nulls, empty strings, distinct and unique values and
    /// the variance of numeric values per column, and writes them after the result file header.
    /// </summary>
    public class ClientProfiler : BaseProfiler
    {
        public ClientProfiler(object context) { }

        public override string ProfilerIdentifier { get { return "ToadClientProfiler"; } }

        public override double EstimateCost(ProfilingOptions options, IETLStep[] outputSteps, IETLOutput profileOutput)
        {
            return -1;
        }

        public override ETLEngine CreateEngine(ProfilingOptions options, string fileName, IETLStep[] outputSteps, IETLOutput profileOutput)
        {
            var target = new ProfileTarget(this, options, fileName);
            // Rows leaving profileOutput reach the target only through this link. The target then
            // runs as one more step of the engine.
            profileOutput.Input = target;
            return new ETLEngine(outputSteps.Concat(new IETLStep[] { target }).ToArray());
        }

        public override IProfileResult LoadResults(FileStream stream)
        {
            // The outer using disposes the stream passed in, so the caller gives up that stream.
            // Fields are read in the order LoadCompleted writes them after the header: row count,
            // timestamp, column count, then for each column its name, four counts and the
            // variance.
            using (stream)
            using (var reader = new UnclosedBinaryReader(stream))
            {
                // DateTime.FromBinary restores the value that ToBinary stored, including its local
                // kind.
                var result = new ClientProfileResult(this, reader.ReadInt32(), DateTime.FromBinary(reader.ReadInt64()));
                int columns = reader.ReadInt32();
                for (int i = 0; i < columns; i++)
                {
                    var c = new ClientColumnResult(result, reader.ReadString())
                    {
                        Nulls = reader.ReadInt32(),
                        Missing = reader.ReadInt32(),
                        Distinct = reader.ReadInt32(),
                        Unique = reader.ReadInt32(),
                        Variance = reader.ReadDouble()
                    };
                    result.Columns.Add(c);
                }
                return result;
            }
        }

        private class ProfileTarget : FastTableOutput
        {
            private readonly ClientProfiler profiler;
            private readonly string fileName;

            public ProfileTarget(ClientProfiler profiler, ProfilingOptions options, string fileName)
            {
                this.profiler = profiler;
                this.fileName = fileName;
            }

            /// <summary>
            /// The base call marks the collected table complete before any statistics are computed
            /// from it.
            /// </summary>
            public override void LoadCompleted(ETLEngine engine)
            {
                base.LoadCompleted(engine);
                using (var stream = File.Create(fileName))
                {
                    // The header is written first, then the body goes through a second writer on
                    // the same stream.
                    profiler.WriteResultHeader(stream);
                    using (var w = new UnclosedBinaryWriter(stream))
                    {
                        w.Write(Table.Rows.Count);
                        w.Write(DateTime.Now.ToBinary());
                        w.Write(Table.Columns.Count);
                        for (int i = 0; i < Table.Columns.Count; i++)
                        {
                            var values = Table.Rows.Select(r => r[i]).ToList();
                            // Null and DBNull count as absent. For a column holding "a", "a", "b",
                            // null, Nulls is 1, Distinct is 2 (two groups) and Unique is 1 (only
                            // "b" occurs once).
                            var present = values.Where(v => v != null && !(v is DBNull)).ToList();
                            var groups = present.GroupBy(v => v).ToList();
                            // Only convertible values that are not strings, dates or booleans
                            // count as numbers.
                            var numbers = present.Where(v => v is IConvertible && !(v is string) && !(v is DateTime) && !(v is bool)).Select(v => Convert.ToDouble(v)).ToList();
                            double variance = double.NaN;
                            if (numbers.Count > 1)
                            {
                                double mean = numbers.Average();
                                // This is the sample variance, dividing by count minus one. Values
                                // 2 and 4 have mean 3 and squared deviations 1 + 1, which gives 2.
                                // With fewer than two numbers the variance stays NaN.
                                variance = numbers.Sum(n => (n - mean) * (n - mean)) / (numbers.Count - 1);
                            }
                            w.Write(Table.Columns[i].ColumnName);
                            w.Write(values.Count - present.Count);
                            // Missing counts only strings of length zero, not nulls.
                            w.Write(present.Count(v => v is string && ((string)v).Length == 0));
                            w.Write(groups.Count);
                            w.Write(groups.Count(g => g.Count() == 1));
                            w.Write(variance);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds one profile run's row count, timestamp and per-column results as loaded from a file.
    /// </summary>
    internal class ClientProfileResult : IProfileResult
    {
        public ClientProfileResult(BaseProfiler profiler, int count, DateTime timestamp)
        {
            Profiler = profiler;
            Count = count;
            Timestamp = timestamp;
        }

        public List<ClientColumnResult> Columns = new List<ClientColumnResult>();
        public BaseProfiler Profiler { get; private set; }
        public ProfilingOptions Options { get; set; }
        public int Count { get; private set; }
        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Compares column names exactly and case-sensitively, and returns null when no column
        /// matches.
        /// </summary>
        public IColumnProfilerResult GetColumnData(string column)
        {
            return Columns.FirstOrDefault(c => c.ColumnName == column);
        }

        /// <summary>
        /// Builds a table with one row per profiled column, in file order.
        /// </summary>
        public FastTable GetFullData()
        {
            var t = new FastTable("Profile");
            t.Columns.Add("Column", typeof(string));
            t.Columns.Add("Nulls", typeof(int));
            t.Columns.Add("Missing", typeof(int));
            t.Columns.Add("Distinct", typeof(int));
            t.Columns.Add("Unique", typeof(int));
            t.Columns.Add("Variance", typeof(double));
            foreach (var c in Columns) t.AddRowAccepted(new object[] { c.ColumnName, c.Nulls, c.Missing, c.Distinct, c.Unique, c.Variance });
            return t;
        }

        public void Dispose() { }
    }

    internal class ClientColumnResult : IColumnProfilerResult
    {
        public ClientColumnResult(IProfileResult parent, string columnName)
        {
            ParentResult = parent;
            ColumnName = columnName;
        }

        public IProfileResult ParentResult { get; private set; }
        public string ColumnName { get; private set; }
        public int Nulls { get; set; }
        public int Missing { get; set; }
        public int Distinct { get; set; }
        public int Unique { get; set; }
        public double Variance { get; set; }
    }
}
