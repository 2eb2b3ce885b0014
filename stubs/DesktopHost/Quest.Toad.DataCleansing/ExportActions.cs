// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.LocalStorage;
using Quest.Toad.Publishing;

namespace Quest.Toad.DataCleansing
{
    /// <summary>What a (legacy) data cleansing run does with its result.</summary>
    public class ExportActions
    {
        public ExportActions(List<ExportType> exportRequests, LocalStorageAction localStorageAction, string databaseName, string tableName, bool isSnapshot, string exportCsvFile, string exportExcelFile)
        {
            ExportRequests = exportRequests;
            LocalStorageAction = localStorageAction;
            DatabaseName = databaseName;
            TableName = tableName;
            IsSnapshot = isSnapshot;
            ExportCsvFile = exportCsvFile;
            ExportExcelFile = exportExcelFile;
        }

        public List<ExportType> ExportRequests { get; private set; }
        public LocalStorageAction LocalStorageAction { get; private set; }
        public string DatabaseName { get; private set; }
        public string TableName { get; private set; }
        public bool IsSnapshot { get; private set; }
        public string ExportCsvFile { get; set; }
        public string ExportExcelFile { get; set; }

        /// <summary>The publishing engine that takes the result to the hub, when publishing.</summary>
        public IPublishingEngine PubEngine { get; set; }
    }
}
