/*
 * Provides the create-view DDL script node. Every instance uses the shared sqlViewDDL query, which
 * Init fills with the DDL statement for Teradata 6.0, and the TdBaseScriptTrl base does the
 * loading.
 */
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Util;


namespace Quest.Toad.Teradata.Trl.Views
{
     [InitStep(InitPriority.Low)]
     public sealed class ViewScriptTrl : TdBaseScriptTrl
    {
        private static Sql sqlViewDDL = new Sql(typeof(ViewScriptTrl), "ShowCreateViewDDL",
                                                   "Provide create view DDL.");

          public ViewScriptTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = sqlViewDDL;
        }

        public static void Init()
        {
            sqlViewDDL.Add(SelectStatements.CreateViewScriptSql, "Teradata", "6.0");
        }
    }
}
