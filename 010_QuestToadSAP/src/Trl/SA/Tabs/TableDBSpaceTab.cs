/*
 * Creates the DB Spaces tab for a table: a SybaseShowTrl with no control callback that runs
 * TableDBSpaceSql with Extra[0] and then the table name.
 */
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class TableDBSpaceTab
    {
        public static ITrl CreateTrl(TableTrl tableTrl, Toad.Db.IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/TABLEDBSPACE", conn, null);
            trl.Name = Global.GetString("DB Spaces");
            trl.Sql = Toad.SAP.SQL.InitSql.TableDBSpaceSql;
            trl.Parameters = new object[] { tableTrl.Parser.Extra[0], tableTrl.Name };
            return trl;
        }
    }
}
