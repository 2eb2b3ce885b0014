/*
 * Shows a table's unique constraints, one row per constraint, with that constraint's columns
 * joined by commas. CreateTrl sets up a node whose parameters are the table name and the parser's
 * first extra value. CreateControl then leaves the fetched FastTable's rows aside, runs its own
 * catalog query with those two parameters and groups the output by constraint name. QueryDone
 * renames the captions of the fetched table.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class UniqueConstraintsTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            //Patch for an issue with the Sybase driver.
            BaseGridViewControl gridControl = BaseGridViewControl.CheckControl(trl, oldControl, null);

            // Both working tables are clones of the fetched table's schema, so the merged rows
            // keep the columns the grid expects.
            FastTable dt = trl.FastTable;
            // The query below returns one row per pair of constraint and column. Parameter 0 is
            // matched against table_name and parameter 1 against the creator's user name. Single
            // quotes in both are doubled, so a name like O'Brien stays inside the SQL literal.
            FastTable table = dt.Clone();

            //we need a better query for sybase to get a grouped list of columns for each constraint
            trl.Connection.Adapter(
                string.Format(@"select 
                                    table_name, 
                                    user_name(creator) [user_name], 
                                    constraint_name, 
                                    column_name  
                                    from sysconstraint, 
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
                                    and constraint_type = 'U' 
                                    and table_name = '{0}' and user_name(creator)='{1}'", ((object[])trl.Parameters)[0].ToString().Replace("'", "''"), ((object[])trl.Parameters)[1].ToString().Replace("'", "''")), new object[0]).Fill(table);

            // Merges rows by constraint name: (uk1, a), (uk1, b) and (uk2, c) become uk1 with
            // "a,b" and uk2 with "c". Each input row triggers a linear scan of finalTable, and the
            // column order within a constraint follows the query's row order.
            FastTable finalTable = dt.Clone();
            bool found = false;
            foreach (FastRow row in table)
            {
                found = false;
                for (int i = 0; i < finalTable.Rows.Count; i++)
                {
                    if (finalTable.Rows[i]["constraint_name"].Equals(row["constraint_name"]))
                    {
                        found = true;
                        //add to the column
                        finalTable.Rows[i]["column_name"] = finalTable.Rows[i]["column_name"].ToString() + "," + row["column_name"].ToString();
                        break;
                    }
                }
                // The first row of a constraint is copied whole through ItemArray, which assumes
                // the filled table and finalTable share the same column layout.
                if (!found)
                    finalTable.Rows.Add(row.ItemArray);
            }

            // The grid is bound to the merged table, not to trl.FastTable.
            gridControl.Grid.DataSource = finalTable;
            //end patch


            return gridControl;
        }
        /// <summary>
        /// CreateControl reads these parameters back by position, so their order matters.
        /// </summary>
        public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn)
        {
            SybaseShowTrl uniqConstTrl = new SybaseShowTrl(tableTrl.Location + "/UNIQUECONSTRAINTS", conn, new ShowTrlCallback(CreateControl));
            uniqConstTrl.QueryDone += new EventHandler(trl_QueryDone);
            uniqConstTrl.Name = Global.GetString("Unique Constraints");
            uniqConstTrl.Sql = InitSql.ListUniqueConstraints;
            uniqConstTrl.Parameters = new object[2]
          {
        tableTrl.Name,
                tableTrl.Parser.Extra[0]
          };
            return uniqConstTrl;
        }
        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl showUnicTrl = (ShowTrl)sender;
            FastUtil.RenameCaption(showUnicTrl.FastTable, "table_name", "Table Name");
            FastUtil.RenameCaption(showUnicTrl.FastTable, "user_name", "User Name");
            FastUtil.RenameCaption(showUnicTrl.FastTable, "constraint_name", "Contraint Name");
            FastUtil.RenameCaption(showUnicTrl.FastTable, "column_name", "Column Name");
        }
    }
}
