/*
 * Holds settings for one table: name, database, index, include flag and column settings; the
 * database-name constructor sets TableIndex to -1, while the parameterless one leaves it at 0.
 */
using System.Collections.Generic;
using Quest.Toad.LocalStorage;

namespace Quest.WorkflowEngine.Reports.Settings
{
    public class WorkflowLocalStorageSetting
    {
        public WorkflowLocalStorageSetting()
        {
        }

        public WorkflowLocalStorageSetting(string databaseName)
        {
            DatabaseName = databaseName;
            TableIndex = -1;
        }

        public string TableName { get; set; }

        public string DatabaseName { get; set; }

        public int TableIndex { get; set; }

        public bool Include { get; set; }

        public List<ColumnSetting> ColumnSettings { get; set; }
    }
}
