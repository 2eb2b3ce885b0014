using System.ComponentModel;
using System.Data;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// The database monitor's figures per database (one row per snapshot of tableDbaseAll): hit
    /// rates, connections, locks, deadlocks, timeouts and statement counts.
    /// </summary>
    [DesignerCategory("code")]
    public class DbaseAllDataset : DataSet
    {
        public DbaseAllDataset()
        {
            DataSetName = "DbaseAllDataset";
            DataTable table = Tables.Add("tableDbaseAll");
            table.Columns.Add("DBaseName", typeof(string));
            foreach (string column in new[] { "OverallHitRate", "IndexHitRate", "RowDataHitRate", "ColDataHitRate", "CatalogCacheHitRate", "PackageCacheHitRate" })
                table.Columns.Add(column, typeof(double));
            foreach (string column in new[] { "ApplsCurCons", "ActiveInDB2", "LocksHeld", "Deadlocks", "DeadlockRollBacks", "Timeouts", "Transactions", "DynamicSqlStmts", "StaticSqlStmts" })
                table.Columns.Add(column, typeof(long));
        }

        public DataTable tableDbaseAll
        {
            get { return Tables["tableDbaseAll"]; }
        }
    }
}
