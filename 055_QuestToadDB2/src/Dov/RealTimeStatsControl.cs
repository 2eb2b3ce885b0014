using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Detail tab of a LUW database: the real-time activity of its tables since the database was
    /// activated (MON_GET_TABLE), read each time the tab is shown.
    /// </summary>
    public class RealTimeStatsControl : SqlTrlViewControl
    {
        private const string sqlTableActivity = @"select SYSIBM.RTRIM(TabSchema) as TabSchema, SYSIBM.RTRIM(TabName) as TabName, Tab_Type,
       SUM(Rows_Read) as Rows_Read, SUM(Rows_Inserted) as Rows_Inserted, SUM(Rows_Updated) as Rows_Updated,
       SUM(Rows_Deleted) as Rows_Deleted, SUM(Table_Scans) as Table_Scans, SUM(Overflow_Accesses) as Overflow_Accesses,
       SUM(Page_Reorgs) as Page_Reorgs
  from TABLE(MON_GET_TABLE(NULL, NULL, -2)) as T
 group by TabSchema, TabName, Tab_Type
 order by TabSchema, TabName
   for fetch only with UR";

        protected override void OnTrlChanged()
        {
            IConnection connection = Trl == null ? null : Trl.Connection;
            ShowRows(connection == null ? null : connection.ExecuteQuery(sqlTableActivity));
        }
    }
}
