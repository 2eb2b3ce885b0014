using System;
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;
using Quest.FastETL.Steps;

namespace Quest.FastETL
{
    /// <summary>
    /// Runs an ETL flow: each source step (a step with no inputs) is executed and pushes its rows
    /// through the outputs to the attached inputs. The engine counts the rows sent by each output.
    /// </summary>
    public class ETLEngine : IDisposable
    {
        private readonly Dictionary<IETLOutput, int> processedRows = new Dictionary<IETLOutput, int>();

        public ETLEngine() : this(new IETLStep[0]) { }

        public ETLEngine(IETLStep[] steps)
        {
            Steps = steps;
        }

        public IETLStep[] Steps { get; set; }
        public ETLExceptionOptions ErrorOptions { get; set; }
        public bool Processing { get; private set; }
        public bool Cancelled { get; set; }

        /// <summary>Stops a running Execute after the current row.</summary>
        public void Cancel() { Cancelled = true; }

        public event EventHandler Completed;
        public event EventHandler<ETLExceptionArgs> Exception;

        /// <summary>
        /// Collects the rows that reach it into a table; the engine attaches it where an output
        /// has nothing else attached.
        /// </summary>
        public class InputBuffer : IETLInput
        {
            public InputBuffer(string caption) { Caption = caption; }
            public string Caption { get; private set; }
            public int InputId { get; set; }
            public FastTable Table { get; private set; }
            public bool Empty { get { return Table == null || Table.Rows.Count == 0; } }
            public void SetSchema(ETLEngine engine, FastTable schema) { Table = schema.Clone(); }
            public void ProcessRow(ETLEngine engine, object[] row) { Table.AddRowAccepted(row); }
            public void LoadCompleted(ETLEngine engine) { }
        }

        /// <summary>Counts the row for the output and hands it to the attached input.</summary>
        public void SendRow(IETLOutput output, object[] row)
        {
            int n;
            processedRows.TryGetValue(output, out n);
            processedRows[output] = n + 1;
            if (output.Input != null) output.Input.ProcessRow(this, row);
        }

        public int ProcessedRowsForOutput(IETLOutput output)
        {
            int n;
            return output != null && processedRows.TryGetValue(output, out n) ? n : 0;
        }

        /// <summary>Rows passed on (slot 0) and rows diverted to other outputs (slot 1).</summary>
        public int[] GetAffectedRows(IETLStep step)
        {
            var outputs = step.Outputs;
            int passed = outputs.Length > 0 ? ProcessedRowsForOutput(outputs[0]) : 0;
            int diverted = outputs.Skip(1).Sum(o => ProcessedRowsForOutput(o));
            int own = step.GetAffectedRows(this);
            return new[] { own >= 0 ? own : passed, diverted };
        }

        public IETLStep GetRealStep(IETLStep step)
        {
            return step;
        }

        public static IETLOutput FindOutputTiedToInput(IEnumerable<IETLStep> steps, IETLInput input)
        {
            return steps.SelectMany(s => s.Outputs).FirstOrDefault(o => o.Input == input);
        }

        public void Execute()
        {
            Processing = true;
            processedRows.Clear();
            try
            {
                foreach (var step in Steps) step.ValidateForExecution(this);
                foreach (var step in Steps.Where(s => s.Inputs.Length == 0))
                {
                    if (Cancelled) break;
                    step.Execute(this);
                }
            }
            catch (Exception ex)
            {
                if (Exception == null) throw;
                Exception(this, new ETLExceptionArgs(ex));
            }
            finally
            {
                Processing = false;
            }
            Completed?.Invoke(this, EventArgs.Empty);
        }

        public ETLResultSummary GetResultSummary(bool preview, Func<IETLStep, int> getStepImageIndex)
        {
            var summary = new ETLResultSummary();
            summary.PopulateResultSummary(this, preview, getStepImageIndex);
            return summary;
        }

        public void Dispose()
        {
            foreach (var step in Steps) step.Dispose();
        }

        /// <summary>A step failed while the engine ran.</summary>
        public class ETLExceptionArgs : EventArgs
        {
            public ETLExceptionArgs(Exception exception) { Exception = exception; }
            public Exception Exception { get; private set; }
        }
    }
}
