/*
 * Lists foreign keys in a grid and turns a grid row into a ForeignKeyTrl. Three builders share
 * CreateControl and the caption handler, and they differ only in location suffix, query and
 * parameters. Two of them list keys for a table (FOREIGNKEYSTO and FOREIGNKEYSFROM), and the third
 * shows one key by name. CreateControl hands CreateForeignKeyTrl to the grid as its row factory,
 * and after each query the handler relabels twelve known columns.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.ForeignKey;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class ForeignKeysTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // CreateForeignKeyTrl is passed here as the row factory; it has the (ITrl, FastRow)
            // shape the grid takes.
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, CreateForeignKeyTrl);
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Reads the key name, referencing table and referencing owner from the row. Each one
        /// becomes an empty string when its cell is null. It then builds the ForeignKeyTrl with the
        /// parent's schema and connection. Example: a row with name fk_a, referencing_table t1 and
        /// a null referencing_owner gives ForeignKeyTrl(schema, "fk_a", "", "t1", null,
        /// connection).
        /// </summary>
        public static ITrl CreateForeignKeyTrl(ITrl parent, FastRow row)
        {
            string fkName = string.Empty;
            string referencingTableName = string.Empty;
            string referencingOwner = string.Empty;

            if (row["name"] != null)
            {
                fkName = row["name"].ToString();
            }

            if (row["referencing_table"] != null)
            {
                referencingTableName = row["referencing_table"].ToString();
            }

            if (row["referencing_owner"] != null)
            {
                referencingOwner = row["referencing_owner"].ToString();
            }

            // The fifth argument is always null here. A row with a null name yields a
            // ForeignKeyTrl whose name is an empty string.
            ForeignKeyTrl fkTrl = new ForeignKeyTrl(parent.Parser.Schema, fkName, referencingOwner,
                                                    referencingTableName, null, parent.Connection);

            return fkTrl;
        }

        public static ITrl CreateReferenceToTrl(TableTrl tableTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/FOREIGNKEYSTO", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Foreign Keys");
            trl.Sql = ForeignKeyListTrl.ListReferenceToForeignKeys;
            // Besides the table name, the query gets the first entry of the table parser's Extra
            // list, so that list must hold at least one item.
            trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };
            return trl;
        }

        public static ITrl CreateReferenceFromTrl(TableTrl tableTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/FOREIGNKEYSFROM", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Foreign Keys");
            trl.Sql = ForeignKeyListTrl.ListReferenceFromForeignKeys;
            // The parameters are the same as for CreateReferenceToTrl; only the location suffix
            // and the SQL differ.
            trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };
            return trl;
        }

        public static ITrl CreateTrl(ForeignKeyTrl fkTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(fkTrl.Location + "/FOREIGNKEY", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Foreign Keys");
            trl.Sql = ForeignKeyListTrl.ListForeignKey;
            // The single-key query is given the key's name alone.
            trl.Parameters = new object[] { fkTrl.Name };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            // One handler serves all three builders, so this cast expects the sender to be the trl
            // each builder subscribed it to.
            ShowTrl trl = (ShowTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "referencing_table", Global.GetString("Referencing table"));
            FastUtil.RenameCaption(trl.FastTable, "referencing_owner", Global.GetString("Referencing owner"));
            FastUtil.RenameCaption(trl.FastTable, "referencing_database", Global.GetString("Referencing database"));
            FastUtil.RenameCaption(trl.FastTable, "referencing_columns", Global.GetString("Referencing columns"));
            FastUtil.RenameCaption(trl.FastTable, "referenced_table", Global.GetString("Referenced table"));
            FastUtil.RenameCaption(trl.FastTable, "referenced_owner", Global.GetString("Referenced owner"));
            FastUtil.RenameCaption(trl.FastTable, "referenced_database", Global.GetString("Referenced database"));
            FastUtil.RenameCaption(trl.FastTable, "referenced_columns", Global.GetString("Referenced columns"));
            FastUtil.RenameCaption(trl.FastTable, "number_of_columns", Global.GetString("Number of columns in key"));
            FastUtil.RenameCaption(trl.FastTable, "name_not_specified", Global.GetString("Name not specified"));
            FastUtil.RenameCaption(trl.FastTable, "create_date", Global.GetString("Creatation date"));
        }
    }
}
