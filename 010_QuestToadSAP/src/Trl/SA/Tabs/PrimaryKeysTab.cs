/*
 * Builds the Primary Keys tab for a table. CreateTrl sets up a SybaseShowTrl whose CreateControl
 * callback runs its own catalog query for the table's primary-key columns and binds the result to
 * a grid. The query returns one row per key column, and these are folded so that each constraint
 * appears once, with its columns joined by commas. trl_QueryDone is attached to the trl's
 * QueryDone event and gives the four result columns readable captions.
 */
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class PrimaryKeysTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            FastTable fastTable = trl.FastTable;
            FastTable fastTableTemp = fastTable.Clone();
            // Parameters[0] is the table name and Parameters[1] the creator, in the order
            // CreateTrl sets them. Each single quote is doubled so that a name such as O'Brien
            // stays inside its SQL literal as O''Brien.
            trl.Connection.Adapter(
                string.Format(@"select 
                      table_name, 
                      user_name(creator) [user_name], 
                      constraint_name, 
                      column_name  
                      from  
                      sysconstraint, 
                      sysidxcol, 
                      sysidx, 
                      systabcol, 
                      systab 
                      where sysidxcol.table_id = sysidx.table_id 
                      and sysidxcol.index_id = sysidx.index_id  
                      and systabcol.column_id = sysidxcol.column_id 
                      and sysidxcol.table_id = systabcol.table_id 
                      and systab.table_id = sysidx.table_id 
                      and sysconstraint.ref_object_id = sysidx.object_id 
                      and constraint_type = 'P' 
                      and table_name = '{0}' and user_name(creator)='{1}'",
                    ((object[])(trl.Parameters))[0].ToString().Replace("'", "''"),
                    ((object[])(trl.Parameters))[1].ToString().Replace("'", "''")))
                    .Fill(fastTableTemp);
            // The rows are merged into a second clone. A query row whose constraint_name already
            // exists there has its column appended to that row. Any other query row is added as it
            // is. Example: (PK_T, a) followed by (PK_T, b) gives one row PK_T with column_name
            // "a,b", in query order.
            FastTable fastTableTemp2 = fastTable.Clone();
            bool findPK = false;
            foreach (FastRow row in fastTableTemp)
            {
                // The flag is reset for each query row, so a match found for an earlier row does
                // not stop this row from being added.
                findPK = false;
                for (int i = 0; i < fastTableTemp2.Rows.Count; i++)
                {
                    if (fastTableTemp2.Rows[i]["constraint_name"].Equals(row["constraint_name"]))
                    {
                        findPK = true;
                        fastTableTemp2.Rows[i]["column_name"] = fastTableTemp2.Rows[i]["column_name"].ToString() + "," + row["column_name"].ToString();
                        break;
                    }
                }
                if (!findPK)
                {
                    fastTableTemp2.Rows.Add((object[])row.ItemArray);
                }
            }
            ctl.Grid.DataSource = fastTableTemp2;
            return ctl;
        }

        public static ITrl CreateTrl(TableTrl tableTrl, Toad.Db.IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/PRIMARYKEYS", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);

            trl.Name = Global.GetString("Primary Keys");
            trl.Sql = Toad.SAP.SQL.InitSql.ListPrimaryKeys;
            // The table name comes before Extra[0], and CreateControl reads the values back by
            // these positions.
            trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };
            return trl;
        }

        private static void trl_QueryDone(object sender, System.EventArgs e)
        {
            BaseSqlTrl trl = (BaseSqlTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "table_name", "Table Name");
            FastUtil.RenameCaption(trl.FastTable, "user_name", "User Name");
            FastUtil.RenameCaption(trl.FastTable, "constraint_name", "Contraint Name");
            FastUtil.RenameCaption(trl.FastTable, "column_name", "Column Name");
        }
    }
}
