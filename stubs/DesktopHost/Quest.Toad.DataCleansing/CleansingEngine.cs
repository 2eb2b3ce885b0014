// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quest.FastData;

namespace Quest.Toad.DataCleansing
{
    /// <summary>
    /// A legacy data cleansing project (kept as XML): its query, its connection and its rules.
    /// The desktop program's engine that applies the rules is not here, so exporting fails as it
    /// would without the engine.
    /// </summary>
    [Serializable]
    public class CleansingEngine
    {
        public CleansingEngine()
        {
            Errors = new List<string>();
            ActionsToExecute = new List<CleansingAction>();
        }

        /// <summary>The query the data comes from.</summary>
        public string SQL { get; set; }

        /// <summary>The TRL of the connection the query runs on.</summary>
        public string ConnectTrl { get; set; }

        [XmlIgnore]
        public bool UsedByAutomation { get; set; }

        [XmlIgnore]
        public List<string> Errors { get; private set; }

        [XmlIgnore]
        public List<CleansingAction> ActionsToExecute { get; private set; }

        [XmlIgnore]
        public ExportActions ExportActions { get; set; }

        /// <summary>Raised when an export has finished.</summary>
        public event EventHandler ExportDone;

        private FastTable InputTable { get; set; }
        private FastTable OriginalTable { get; set; }
        private FastTable DestinationTable { get; set; }

        /// <summary>The rows the rules apply to (a result set's table).</summary>
        public void SetInputTable(object table)
        {
            InputTable = table as FastTable;
        }

        private void SetOriginalTable(FastTable table)
        {
            OriginalTable = table;
        }

        private FastTable GetInputTable()
        {
            return InputTable;
        }

        /// <summary>Exports the cleansed data to the file.</summary>
        public void ExportHelper(string fileName)
        {
            Export();
        }

        /// <summary>Exports the cleansed data to a local storage table.</summary>
        public void ExportHelper(string databaseName, bool isSnapshot, string tableName, bool truncate)
        {
            Export();
        }

        public void Export()
        {
            throw new NotSupportedException("The data cleansing engine of the desktop program is not available.");
        }

        protected void OnExportDone()
        {
            EventHandler done = ExportDone;
            if (done != null)
                done(this, EventArgs.Empty);
        }
    }
}
