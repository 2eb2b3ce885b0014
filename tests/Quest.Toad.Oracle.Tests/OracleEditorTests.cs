using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.Oracle.Doe.Table;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Table.External.AccessParameters;
using Quest.Toad.Oracle.Trl.Tables;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class OracleEditorTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>The editor as the browser opens it on a table node (its designer resources lay out its pages), for a new table.</summary>
        private static TableEditForm OpenNewTable()
        {
            var conn = new OracleToadConnection(new OracleProvider(), new OracleConnectMediator { UserName = "SCOTT" });
            // No server here: the session is the client's connection object, never opened (the editor's lists of
            // schemas and partitions stay empty), and the version is given.
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new Devart.Data.Oracle.OracleConnection());
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("19.0.0"));
            var node = new TableTrl(conn.TypeTrlPath + "TABLE/SCOTT/EMP", conn, string.Empty);

            var form = new TableEditForm { Connection = conn };
            Assert.True(form.CanHandle(node));
            form.Open(node, false);
            form.Show();
            return form;
        }

        [Fact]
        public void TableEditor_ScriptsCreateTableFromItsFields()
        {
            using (var form = OpenNewTable())
            {
                var name = Field<Control>(Field<object>(form, "tableNameOwnerType"), "textBoxTableName");
                var columns = Field<object>(form, "tableColumnsControl");
                var add = Field<Button>(columns, "buttonAddColumn");
                Application.DoEvents();
                Assert.True(name.Enabled && add.Enabled);
                name.Text = "ORDERS";
                add.PerformClick();
                Field<Control>(columns, "textBoxTableComment").Text = "Orders of the day";

                var script = form.GetScript();
                Assert.Empty(script.Errors);
                Assert.Equal("CREATE TABLE SCOTT.ORDERS\n(\nCOLUMN_1 VARCHAR2(30),\nCOLUMN_2 VARCHAR2(30))\n\nNOLOGGING\nNOCACHE;\nCOMMENT ON TABLE SCOTT.ORDERS IS 'Orders of the day';\n",
                    script.ToString().Replace("\r\n", "\n"));
            }
        }

        /// <summary>
        /// Names and types typed into the columns grid as a user does (a cell's editor, committed by a click in the next cell or
        /// by a key), in two rows, and a table comment: the grid shows each column's type, and the script has what was typed.
        /// </summary>
        [Fact]
        public void TableEditor_ScriptsColumnsTypedInItsGrid()
        {
            using (var form = OpenNewTable())
            {
                var columns = Field<Control>(form, "tableColumnsControl");
                var grid = Field<ToadGridControl>(columns, "gridColumns").GridControl.Controls.OfType<DataGridView>().Single();
                Application.DoEvents();
                Assert.True(grid.Enabled);
                Field<Control>(Field<object>(form, "tableNameOwnerType"), "textBoxTableName").Text = "ORDERS";
                Field<Button>(columns, "buttonAddColumn").PerformClick();
                Assert.Equal("VARCHAR2(30)", grid.Rows[0].Cells[2].FormattedValue);

                Click(grid, 0, 1);
                Type(grid, "ORDER_ID");
                Click(grid, 0, 2);
                Type(grid, "NUMBER(12)");
                Press(grid.EditingControl, Keys.Tab);
                Click(grid, 1, 1);
                Type(grid, "CUSTOMER_ID");
                Click(grid, 1, 2);
                Type(grid, "DATE");
                Press(grid.EditingControl, Keys.Enter);
                Field<Control>(columns, "textBoxTableComment").Text = "Orders of the day";

                Assert.Equal("NUMBER(12)", grid.Rows[0].Cells[2].FormattedValue);
                Assert.Equal("CREATE TABLE SCOTT.ORDERS\n(\nORDER_ID NUMBER(12),\nCUSTOMER_ID DATE)\n\nNOLOGGING\nNOCACHE;\nCOMMENT ON TABLE SCOTT.ORDERS IS 'Orders of the day';\n",
                    form.GetScript().ToString().Replace("\r\n", "\n"));
            }
        }

        /// <summary>
        /// The access parameters of an external table whose column is read as an unsigned integer of length 4: no
        /// enclosure is set, so none is written, and the length is in brackets.
        /// </summary>
        [Fact]
        public void TableEditor_ScriptsExternalFieldList()
        {
            using (var form = OpenNewTable())
            {
                var tableAttrs = Field<TableAttributes>(form, "_tableAttrs");
                var field = ((AttrColumn)tableAttrs.TableColumnsList[0]).ExternalFieldAttr;
                field.ExternalFieldDatatype = TableEnumExternalFieldDatatype.UnsignedInteger;
                field.Order = 1;
                field.AttrField.GetType().GetProperty("IsExternal").SetValue(field.AttrField, true);
                field.AttrField.GetType().GetProperty("Length").SetValue(field.AttrField, 4);

                string script = new AttrCommonFieldDefinitions(tableAttrs) { TerminatedBy = "," }.GetScript();

                Assert.Equal("FIELDS TERMINATED BY ','\n\nMISSING FIELD VALUES ARE NULL\nREJECT ROWS WITH ALL NULL FIELDS\n(\nCOLUMN_1 UNSIGNED INTEGER EXTERNAL (4)\n)\n",
                    script.Replace("\r\n", "\n"));
            }
        }

        /// <summary>A NUMBER column given a scale and no precision: the precision is written as *, the database's maximum.</summary>
        [Fact]
        public void TableEditor_ScriptsNumberColumnWithScaleOnly()
        {
            using (var form = OpenNewTable())
            {
                Field<Control>(Field<object>(form, "tableNameOwnerType"), "textBoxTableName").Text = "ORDERS";
                var column = (AttrColumn)Field<TableAttributes>(form, "_tableAttrs").TableColumnsList[0];
                column.DataType = "NUMBER";
                column.Precision = "";
                column.Scale = "2";

                Assert.StartsWith("CREATE TABLE SCOTT.ORDERS\n(\nCOLUMN_1 NUMBER(*, 2))\n", form.GetScript().ToString().Replace("\r\n", "\n"));
            }
        }

        /// <summary>A left click in a cell of the grid (button pressed and released there).</summary>
        private static void Click(DataGridView grid, int row, int column)
        {
            var cell = grid.GetCellDisplayRectangle(column, row, false);
            var e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            foreach (string raise in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(DataGridView).GetMethod(raise, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { e });
        }

        /// <summary>Text typed into the focused cell: its editor opens and holds the text.</summary>
        private static void Type(DataGridView grid, string text)
        {
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
        }

        /// <summary>A key pressed in a control, as its window hands it on (Tab, Enter).</summary>
        private static void Press(Control control, Keys key)
        {
            typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { key });
        }
    }
}
