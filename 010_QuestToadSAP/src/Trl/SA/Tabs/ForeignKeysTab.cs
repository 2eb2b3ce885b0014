/*
 * Builds the Foreign Keys tab either for a table or for a single foreign key. Each CreateTrl
 * overload creates a SybaseShowTrl under a "/FOREIGNKEYS" location, sets its query and parameters,
 * and hooks trl_QueryDone to relabel the result columns once the query finishes. CreateControl is
 * handed to the show object as its control factory and returns a grid bound back to it.
 * CreateForeignKeyTrl is passed along with it so that a grid row can become a ForeignKeyTrl. Both
 * overloads share one handler, so its caption list covers the column names of both the list query
 * and the single-key query.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.SAP.Trl.SA.ForeignKey;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class ForeignKeysTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // CheckControl receives the previous control and the row factory, and its result is
            // cast to a grid control; any other control type would throw InvalidCastException
            // here.
            BaseGridViewControl c = (BaseGridViewControl)BaseGridViewControl.CheckControl(trl, oldControl, CreateForeignKeyTrl);
            // Assigning Trl on every call ties the grid to the current show object, even when an
            // older control was passed in.
            c.Trl = trl;
            return c;
        }
        /// <summary>
        /// Turns one result row into a ForeignKeyTrl: role supplies the key name, foreign_creator
        /// the owner and foreign_tname the table. Each value stays an empty string when the row
        /// gives null for that column.
        /// </summary>
        public static ITrl CreateForeignKeyTrl(ITrl parent, FastRow row)
        {
            String role = String.Empty;
            String foreign_tname = String.Empty;
            String foreign_owner = String.Empty;
            if (row["role"] != null)
            {
                role = row["role"].ToString();
            }
            if (row["foreign_tname"] != null)
            {
                foreign_tname = row["foreign_tname"].ToString();
            }
            if (row["foreign_creator"] != null)
            {
                foreign_owner = row["foreign_creator"].ToString();
            }
            // The schema comes from the parent's parser and the connection from the parent itself;
            // the fifth argument is passed as null.
            return new ForeignKeyTrl(parent.Parser.Schema, role, foreign_owner, foreign_tname, null, parent.Connection);

        }
        /// <summary>
        /// Table overload: runs the foreign key list query with the table name and the first Extra
        /// value of the table's parser as its two parameters.
        /// </summary>
        public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn)
        {

            SybaseShowTrl showTrl = new SybaseShowTrl(tableTrl.Location + "/FOREIGNKEYS", conn, CreateControl);
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            showTrl.Name = Global.GetString("Foreign Keys");
            showTrl.Sql = ForeignKeyListTrl.ListForeignKeys;
            showTrl.Parameters = new Object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };
            return showTrl;

        }

        /// <summary>
        /// Single-key overload: runs the one-key query with the key's name as its only parameter,
        /// sharing the location suffix, tab name and column handler with the table overload.
        /// </summary>
        public static ITrl CreateTrl(ForeignKeyTrl fkTrl, IConnection conn)
        {

            SybaseShowTrl showTrl = new SybaseShowTrl(fkTrl.Location + "/FOREIGNKEYS", conn, CreateControl);
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            showTrl.Name = Global.GetString("Foreign Keys");
            showTrl.Sql = ForeignKeyListTrl.ListForeignKey;
            showTrl.Parameters = new Object[] { fkTrl.Name };
            return showTrl;

        }
        /// <summary>
        /// Runs after either query completes; the sender is the show object, and its FastTable
        /// holds the result whose captions are changed.
        /// </summary>
        static void trl_QueryDone(object sender, EventArgs e)
        {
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
            // From here on the captions are literal strings and are not passed through
            // Global.GetString like the ones above.
            FastUtil.RenameCaption(trl.FastTable, "foreign_creator", "Foreign Creator");
            FastUtil.RenameCaption(trl.FastTable, "foreign_tname", "Foreign Table Name" );
            FastUtil.RenameCaption(trl.FastTable, "primary_creator", "Primary Creator" );
            FastUtil.RenameCaption(trl.FastTable, "primary_tname", "Primary Table Name");
            // role is captioned Name; it is the same column that CreateForeignKeyTrl reads as the
            // key name.
            FastUtil.RenameCaption(trl.FastTable, "role", "Name");
            FastUtil.RenameCaption(trl.FastTable, "foreign_column", "Foreign Key Column");
            FastUtil.RenameCaption(trl.FastTable, "primary_column", "Primary Key Column");
            // The columns column is hidden rather than renamed.
            FastUtil.HideColumn(trl.FastTable, "columns");
        }


    }
}
