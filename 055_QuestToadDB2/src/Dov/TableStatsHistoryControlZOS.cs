using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Detail tab of a z/OS table: the statistics RUNSTATS kept for it over time
    /// (SYSIBM.SYSTABLES_HIST), newest first.
    /// </summary>
    public class TableStatsHistoryControlZOS : SqlTrlViewControl
    {
        private const string sqlTableStatsHistory = @"select StatsTime, CardF, NPagesF, PctPages, NActiveF, PctRowComp, AvgRowLen, SpaceF,
       SYSIBM.RTRIM(DBName) as DBName, SYSIBM.RTRIM(TSName) as TSName
  from SysIbm.SysTables_Hist
 where Creator = ? and Name = ?
 order by StatsTime desc
   for fetch only with UR";

        /// <summary>Reads the history of the table; parameters are its schema and name.</summary>
        public void LoadTableStatsHistory(object[] parameters, IConnection connection, string objectType)
        {
            if (connection == null || parameters == null || parameters.Length < 2)
            {
                ShowRows(null);
                return;
            }
            ShowRows(connection.ExecuteQuery(sqlTableStatsHistory, parameters[0], parameters[1]));
        }
    }
}
