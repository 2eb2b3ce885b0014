// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Threading;
using Quest.FastData;
using Quest.FastETL;
using Quest.Toad.Db;
using Quest.Toad.LocalStorage;

namespace Quest.Toad.ETL
{
    /// <summary>
    /// The output of a transform-and-cleanse run as a data source: the engine feeds it rows, and
    /// local storage or an export reads them (with the run's summary and the file written).
    /// </summary>
    public class ETLActiveSource : IETLInput, IActiveStorageSource
    {
        private readonly ManualResetEvent loaded = new ManualResetEvent(false);
        private FastTable table;

        public string Caption { get { return "Transform and Cleanse"; } }
        public int InputId { get; set; }

        /// <summary>The steps of the run.</summary>
        public IETLStep[] Steps { get; set; }

        /// <summary>The summary of the finished run, or null.</summary>
        public ETLResultSummary Summary { get; set; }

        /// <summary>The file the result was exported to, or null.</summary>
        public string FileName { get; set; }

        public event ToadDataAdapter.PrePostProcessHandler PrePostProcess { add { } remove { } }
        public event EventHandler Done;

        public bool IsAlive { get { return !loaded.WaitOne(0); } }

        public void SetSchema(ETLEngine engine, FastTable schema)
        {
            table = schema != null ? schema.Clone(true) : new FastTable();
        }

        public void ProcessRow(ETLEngine engine, object[] row)
        {
            table.AddRowAccepted(row);
        }

        public void LoadCompleted(ETLEngine engine)
        {
            loaded.Set();
            EventHandler done = Done;
            if (done != null)
                done(this, EventArgs.Empty);
        }

        /// <summary>Waits until the run has fed all its rows; the rows.</summary>
        public FastTable WaitForInitialTable()
        {
            loaded.WaitOne();
            return table;
        }

        public void ReadAllRows()
        {
            loaded.WaitOne();
        }
    }
}
