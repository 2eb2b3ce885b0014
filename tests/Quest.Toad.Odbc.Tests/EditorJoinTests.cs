/*
 * Drives the editors the desktop start loads from its plugins against live PostgreSQL and ODBC
 * connections. Each test first drops any leftover object with its fixed name, so an earlier failed
 * run does not block it. It then creates that object and finds its node by path through the batch
 * lookup. It opens the editor or drop dialog the loader offers and works the controls by name as a
 * user would. Finally it checks the server's catalog or the generated script and drops what it
 * made. Each form is disposed by its using block before the catalog is queried.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>
    /// Editors the desktop start offers from plugins.txt: 021's index editor on a PostgreSQL index (Edit object) and
    /// 059's drop dialog on an ODBC table (the node menu's Drop); 021's table editor (059's) on a PostgreSQL table (Edit object).
    /// Needs TOAD_PG_*, TOAD_MARIA_* and DISPLAY as OdbcJobsTests.
    /// </summary>
    public sealed class EditorJoinTests
    {
        [Fact]
        public void IndexEditorOpensOnAnIndexAndCreatesAnIndexOnItsTable()
        {
            using (Connection conn = OdbcJobsTests.Connect("PostgreSQL", "TOAD_PG"))
            {
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists sales.t46_indexed");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table sales.t46_indexed(id int, city text)");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create index t46_by_id on sales.t46_indexed(id)");
                // EditTarget turns the found node into what the editors edit, and the first editor
                // offered for it is used.
                ITrl index = DesktopStart.PluginLoader.EditTarget(DesktopStart.Batch.Find(conn, "Schemas/sales/Indexes/t46_by_id"));
                using (var form = OdbcJobsTests.Loader().EditorsFor(index).First())
                {
                    Assert.IsType<Quest.Toad.Postgres.Doe.Index.IndexEditForm>(form);
                    // The table box is read after Open and Show, and it must already name the
                    // index's table.
                    form.Open(index, true);
                    form.Show();
                    Assert.Equal("t46_indexed", form.Controls.Find("_txtTable", true).Single().Text);
                    // A new name makes OK create a second index instead of changing t46_by_id.
                    form.Controls.Find("_txtName", true).Single().Text = "t46_by_all";
                    // Page 1 is selected first, so the add-all button is on the shown page.
                    form.PageIndex = 1; // its Columns page
                    // Add all puts both id and city into the index, in table order, giving the
                    // column list checked below.
                    OdbcJobsTests.Press(form.Controls.Find("simpleButtonAddAll", true).Single());
                    OdbcJobsTests.Press(form.Controls.Find("buttonOK", true).Single());
                }
                // indexdef is the server's own rendering of the index. Matching it shows that
                // pressing OK ran a create with both columns.
                Assert.Equal("CREATE INDEX t46_by_all ON sales.t46_indexed USING btree (id, city)",
                    Convert.ToString(conn.QueryScalar("select indexdef from pg_indexes where schemaname = 'sales' and indexname = 't46_by_all'")));
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table sales.t46_indexed");
            }
        }

        [Fact]
        public void DropOnAnOdbcTableGoesThroughTheDropDialog()
        {
            using (Connection conn = OdbcJobsTests.Connect("Odbc", "TOAD_MARIA"))
            {
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists t46_dropped");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table t46_dropped(id int)");
                ITrl table = DesktopStart.Batch.Find(conn, "Tables/t46_dropped");
                // DropDialogFor is the path the node menu's Drop takes, not EditorsFor.
                using (var dialog = OdbcJobsTests.Loader().DropDialogFor(table))
                {
                    Assert.IsType<Quest.Toad.Odbc.Doe.OdbcDropEditForm>(dialog);
                    dialog.Open(table, true);
                    dialog.Show();
                    OdbcJobsTests.Press(dialog.Controls.Find("buttonOK", true).Single());
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The test does not drop the table itself. A count of 0 in the current database
                // shows the dialog removed it.
                Assert.Equal("0", Convert.ToString(conn.QueryScalar("select count(*) from information_schema.tables where table_schema = database() and table_name = 't46_dropped'")));
            }
        }

        /// <summary>A type typed in the Type cell of a column added in the table editor is the type picked: it reaches the script.</summary>
        [Fact]
        public void ATypeChosenInTheTableEditorsTypeCellReachesTheScript()
        {
            using (Connection conn = OdbcJobsTests.Connect("PostgreSQL", "TOAD_PG"))
            {
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists sales.t80_items");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table sales.t80_items(id int, name varchar(40))");
                ITrl table = DesktopStart.PluginLoader.EditTarget(DesktopStart.Batch.Find(conn, "Schemas/sales/Tables/t80_items"));
                using (var form = OdbcJobsTests.Loader().EditorsFor(table).First())
                {
                    form.Open(table, true);
                    form.Show();
                    Control columns = form.Controls.Find("tableColumnsControl", true).Single();
                    // The columns grid is a private field, read by reflection, and the
                    // DataGridView inside it is the one edited.
                    var grid = ((Quest.Toad.Grid.ToadGridControl)typeof(Quest.Toad.Odbc.Doe.Table.TableColumnsControl).GetField("toadGridControlTableColumns",
                        BindingFlags.NonPublic | BindingFlags.Instance).GetValue(columns)).GridControl.Controls.OfType<DataGridView>().Single();
                    OdbcJobsTests.Press(columns.Controls.Find("buttonAddColumn", true).Single());
                    // The table already has id and name, so the added column is row 2. Cell 1
                    // holds the name and cell 2 the type.
                    grid.CurrentCell = grid.Rows[2].Cells[1];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "qty";
                    grid.CurrentCell = grid.Rows[2].Cells[2];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "int4";
                    // EndEdit commits the type cell's text before the script is built. The name
                    // cell was committed when the current cell moved.
                    grid.EndEdit();
                    // Line endings are normalised and the text trimmed, so only the statement
                    // itself is compared.
                    Assert.Equal("ALTER TABLE sales.t80_items\nADD COLUMN qty int4;", form.GetScriptText().Replace("\r\n", "\n").Trim());
                }
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table sales.t80_items");
            }
        }

        /// <summary>A column of a two-column key removed in the table editor: the key is made again on the column left.</summary>
        [Fact]
        public void RemovingAKeyColumnInTheTableEditorKeepsTheRestOfTheKey()
        {
            using (Connection conn = OdbcJobsTests.Connect("PostgreSQL", "TOAD_PG"))
            {
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists sales.t93_keyed");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table sales.t93_keyed(a int, b int, name text, primary key (a, b))");
                ITrl table = DesktopStart.PluginLoader.EditTarget(DesktopStart.Batch.Find(conn, "Schemas/sales/Tables/t93_keyed"));
                using (var form = OdbcJobsTests.Loader().EditorsFor(table).First())
                {
                    form.Open(table, true);
                    form.Show();
                    Control columns = form.Controls.Find("tableColumnsControl", true).Single();
                    var grid = ((Quest.Toad.Grid.ToadGridControl)typeof(Quest.Toad.Odbc.Doe.Table.TableColumnsControl).GetField("toadGridControlTableColumns",
                        BindingFlags.NonPublic | BindingFlags.Instance).GetValue(columns)).GridControl.Controls.OfType<DataGridView>().Single();
                    // Row 1 is b, the second key column, and Remove acts on the current row.
                    grid.CurrentCell = grid.Rows[1].Cells[1];
                    OdbcJobsTests.Press(columns.Controls.Find("buttonRemoveColumn", true).Single());
                    string script = form.GetScriptText();
                    Assert.Contains("DROP COLUMN b", script);
                    // Once b is gone, the key is made again on a alone.
                    Assert.Contains("ADD PRIMARY KEY (a)", script);
                }
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table sales.t93_keyed");
            }
        }

        /// <summary>Create like, a database typed into the Schema box (no item of it), OK: the table is made in that database.</summary>
        [Fact]
        public void CreateLikeIntoATypedSchemaMakesTheTableThere()
        {
            using (Connection conn = OdbcJobsTests.Connect("Odbc", "TOAD_MARIA"))
            {
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop database if exists t85_made");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create database t85_made");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists t85_source");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table t85_source(id int primary key, qty int)");
                // The source table lives in the connection's current database. Its name is kept so
                // the final drop can qualify the table.
                string home = Convert.ToString(conn.QueryScalar("select database()"));
                ITrl table = DesktopStart.PluginLoader.EditTarget(DesktopStart.Batch.Find(conn, "Tables/t85_source"));
                using (var form = OdbcJobsTests.Loader().EditorsFor(table).First())
                {
                    // The connection and IsCreateLike are set before Open, so the form opens as a
                    // copy of the source rather than as an edit of it.
                    form.Connection = conn;
                    form.IsCreateLike = true;
                    form.Open(table, false);
                    form.Show();
                    DesktopStart.Batch.SetNewName(form, "made4");
                    var names = (Quest.Toad.Doe.Components.NameSchemaControl)typeof(Quest.Toad.Odbc.Doe.Table.TableEditForm).GetField("nameSchemaControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // Clearing the pick first leaves the typed text as the only thing naming the
                    // target database.
                    names.SchemaControl.SelectedIndex = -1; // typed over: no item is picked
                    names.SchemaControl.Text = "t85_made";
                    OdbcJobsTests.Press(form.Controls.Find("buttonOK", true).Single());
                }
                // The column names are joined in ordinal order, so "id,qty" shows the copy in
                // t85_made has the source's columns in the same order.
                Assert.Equal("id,qty", Convert.ToString(conn.QueryScalar("select group_concat(column_name order by ordinal_position) from information_schema.columns where table_schema = 't85_made' and table_name = 'made4'")));
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop database t85_made");
                // The drop is qualified with the recorded database, so it removes the source
                // rather than looking for a table in t85_made.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table " + home + ".t85_source");
            }
        }
    }
}
