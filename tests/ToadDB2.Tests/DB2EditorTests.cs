/*
 * Drives the plug-in editors the program's loader offers for browser nodes, against Oracle and DB2
 * connections that have no server. Start registers the schemes and returns the loader.
 * TrlScheme.CreateTrl then turns a path into a node, and EditorsFor gives the forms for that node.
 * OracleAnswering puts an AnsweringSession into a connection's private fields, so each dictionary
 * query an editor runs gets rows chosen by the test. Tests that use real forms show them and pump
 * messages, then reach private controls by reflection to click, type into and read grids before
 * comparing the generated script text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doe.EventMonitor;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    public class DB2EditorTests
    {
        /// <summary>The program's start (its loader on plugins.txt), once: the plug-ins' schemes and editors.</summary>
        private static DesktopStart.PluginLoader Start()
        {
            return DB2AnsweringConnection.Start();
        }

        [Fact]
        public void Start_RegistersTheOracleAndDB2Schemes_AndOffersADB2FunctionTheFunctionEditor()
        {
            // Start is called first so that CreateTrl can resolve the Oracle and DB2 paths below;
            // its loader is taken again from a later call.
            Start();
            var oracle = new Quest.Toad.Oracle.OracleToadConnection(new Quest.Toad.Oracle.OracleProvider(), new Quest.Toad.Oracle.OracleConnectMediator { UserName = "SCOTT" });
            ITrl synonym = TrlScheme.CreateTrl(oracle.TypeTrlPath + "SYNONYM/SCOTT/EMP_SYN/SCOTT/EMP/", oracle);
            Assert.IsType<Quest.Toad.Oracle.Trl.Synonyms.SynonymTrl>(synonym);
            // The object name is expected as owner.name, taken from the first two segments after
            // the type: SCOTT.EMP_SYN, not the synonym's target.
            Assert.Equal("SCOTT.EMP_SYN", TrlScheme.ObjectName(synonym));

            var db2 = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1" });
            ITrl function = TrlScheme.CreateTrl(db2.TypeTrlPath + "FUNCTION/DB2INST1/TOTAL_SALES", db2);
            // EditorsFor creates forms; the first one must be the function editor, and the using
            // block disposes it.
            using (var form = Start().EditorsFor(function).First())
                Assert.IsType<Quest.Toad.DB2.Doe.Function.FunctionForm>(form);
        }

        [Fact]
        public void Start_OffersAnOracleIndexTheIndexEditor()
        {
            Start();
            var oracle = new Quest.Toad.Oracle.OracleToadConnection(new Quest.Toad.Oracle.OracleProvider(), new Quest.Toad.Oracle.OracleConnectMediator { UserName = "SCOTT" });
            ITrl index = TrlScheme.CreateTrl(oracle.TypeTrlPath + "INDEX/SCOTT/PK_EMP", oracle);
            var forms = Start().EditorsFor(index).ToList();
            Assert.Contains(forms, f => f is Quest.Toad.Oracle.Doe.Index.IndexEditForm);
            forms.ForEach(f => f.Dispose());
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField only sees private fields declared on the runtime type itself, not those
            // declared on a base class. A renamed or inherited field makes it return null, and the
            // test then fails with a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// An Oracle connection with no server: its session answers each query with the rows the test gives for it (none for
        /// the others), and the version is given.
        /// </summary>
        private static Quest.Toad.Oracle.OracleToadConnection OracleAnswering(Func<string, DataTable> answer)
        {
            // Adapts an answer that looks only at the SQL text to the overload that receives the
            // whole command.
            return OracleAnswering((IDbCommand query) => answer(query.CommandText));
        }

        /// <summary>The same, the answer reading the query's parameters too (the object the dictionary is asked about).</summary>
        private static Quest.Toad.Oracle.OracleToadConnection OracleAnswering(Func<IDbCommand, DataTable> answer)
        {
            var oracle = new Quest.Toad.Oracle.OracleToadConnection(new Quest.Toad.Oracle.OracleProvider(), new Quest.Toad.Oracle.OracleConnectMediator { UserName = "SCOTT" });
            // The private fields are looked up on Connection, the class that declares them,
            // because reflection does not reach an ancestor's private fields through the derived
            // type. Setting the version means the connection never has to ask a server for it.
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oracle, new AnsweringSession(answer));
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oracle, new DatabaseVersion("19.0.0"));
            return oracle;
        }

        private static DataTable Rows(string[] columns, params object[][] rows)
        {
            // Columns added by name alone are string-typed, so numbers such as 1 are stored as
            // their text.
            var table = new DataTable();
            foreach (string c in columns) table.Columns.Add(c);
            foreach (object[] r in rows) table.Rows.Add(r);
            return table;
        }

        [Fact]
        public void OracleIndexEditor_OpenedOnATable_ShowsItsColumnsAndScriptsAPickedColumnAndAFunction()
        {
            Start();
            // Only the column-list query, recognized by _tab_columns in its text, gets rows; every
            // other query the editor runs gets an empty table.
            var oracle = OracleAnswering(sql => !sql.Contains("_tab_columns") ? new DataTable() : Rows(
                new[] { "ID", "Name", "Datatype", "Primary Key", "Nullable", "Data Default", "Comments", "Analyzed" },
                new object[] { 1, "ORDER_ID", "NUMBER(10)", 1, "N", null, null, null },
                new object[] { 2, "CUSTOMER_NAME", "VARCHAR2(40)", null, "Y", null, null, null }));
            ITrl index = TrlScheme.CreateTrl(oracle.TypeTrlPath + "INDEX/SCOTT/ORD_IX", oracle);
            ITrl table = TrlScheme.CreateTrl(oracle.TypeTrlPath + "TABLE/SCOTT/ORDERS", oracle);
            var forms = Start().EditorsFor(index).ToList();
            var form = forms.OfType<Quest.Toad.Oracle.Doe.Index.IndexEditForm>().First();
            try
            {
                // A new index on the table, as the table's node opens the editor.
                form.Open(table, false);
                // Showing the form and pumping pending messages creates the control handles and
                // runs load-time setup before the private controls are inspected.
                form.Show();
                Application.DoEvents();
                var columns = Field<UserControl>(form, "indexColumnEnrolmentControl");
                // Exactly one DataGridView must be hosted inside the grid control, or Single
                // throws.
                var tableColumns = Field<Control>(columns, "gridControlUnselectedColumns").Controls.OfType<DataGridView>().Single();
                // The left panel is expected to take exactly half of the enrolment control's
                // width.
                Assert.Equal(columns.Width / 2, Field<Control>(columns, "panelControlLeft").Width);
                Assert.Equal(new[] { "ORDER_ID NUMBER(10)", "CUSTOMER_NAME VARCHAR2(40)" },
                    tableColumns.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue + " " + r.Cells[1].FormattedValue));

                // A double-click on the first table column (its second click asks the focused cell for its editor) picks it; the
                // column left keeps its name. "Add function" adds the expression typed in its prompt.
                tableColumns.CurrentCell = tableColumns.Rows[0].Cells[0];
                // BeginEdit creates the cell's editing control, which the double-click handler
                // looks for.
                tableColumns.BeginEdit(true);
                // OnDoubleClick is protected, so it is invoked by reflection to raise DoubleClick
                // as a real double-click would.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tableColumns, new object[] { EventArgs.Empty });
                tableColumns.EndEdit();
                // After the pick, ORDER_ID has left the unselected list and only CUSTOMER_NAME
                // remains.
                Assert.Equal(new[] { "CUSTOMER_NAME VARCHAR2(40)" },
                    tableColumns.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue + " " + r.Cells[1].FormattedValue));
                var addFunction = Field<Control>(columns, "simpleButtonAddFunction");
                Assert.True(addFunction.Enabled);
                // The button opens a modal prompt, and PerformClick does not return until that
                // prompt closes. The WinForms timer ticks on the UI thread inside the prompt's own
                // message loop, fills its only TextBox and clicks its AcceptButton. ToList takes a
                // snapshot because accepting closes forms while they are being enumerated. A tick
                // with no modal form visible does nothing.
                using (var prompt = new Timer { Interval = 100 })
                {
                    prompt.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        {
                            f.Controls.OfType<TextBox>().Single().Text = "UPPER(CUSTOMER_NAME)";
                            f.AcceptButton.PerformClick();
                        }
                    };
                    prompt.Start();
                    ((IButtonControl)addFunction).PerformClick();
                }
                ((Quest.Toad.Doe.Components.NameSchemaControl)Field<Control>(form, "nameSchemaControl")).ObjectName = "ORD_IX";

                var script = form.GetScript();
                Assert.Empty(script.Errors);
                // Line endings are normalized and Contains is used, so the script may hold more
                // text around this statement.
                Assert.Contains("CREATE INDEX SCOTT.ORD_IX ON SCOTT.ORDERS\n(ORDER_ID, UPPER(CUSTOMER_NAME))\n", script.ToString().Replace("\r\n", "\n"));
            }
            finally { forms.ForEach(f => f.Dispose()); }
        }

        /// <summary>
        /// The Oracle table editor on SCOTT.T242_ORDERS as the program's loader offers it for the table's node, on a session
        /// whose dictionary queries about that table answer its columns; IsCreateLike as the window's "Create like..." sets it,
        /// opened on the table as the window's Edit object (alter) or its create-like (not).
        /// </summary>
        private static Quest.Toad.Oracle.Doe.Table.TableEditForm OpenOracleTable(bool createLike)
        {
            Start();
            var oracle = OracleAnswering((IDbCommand query) =>
            {
                // Only queries that carry T242_ORDERS as a parameter value get rows, so dictionary
                // queries about any other object come back empty.
                if (!query.Parameters.Cast<IDataParameter>().Any(p => "T242_ORDERS".Equals(p.Value))) return new DataTable();
                if (query.CommandText.Contains("_tab_columns")) return Rows(
                    new[] { "ID", "Name", "Datatype", "Primary Key", "Nullable", "Data Default", "Comments", "Analyzed" },
                    new object[] { 1, "ORDER_ID", "NUMBER(10)", null, "N", null, null, null },
                    new object[] { 2, "CUSTOMER_NAME", "VARCHAR2(40)", null, "Y", null, null, null },
                    new object[] { 3, "ORDERED_AT", "DATE", null, "Y", null, null, null });
                // This second query, recognized by NCHAR_LENGTH, gives the column details the grid
                // shows. NUMBER with precision 10 and scale 0 is shown as NUMBER(10, 0), and
                // VARCHAR2 with CHAR_USED B is shown as VARCHAR2(40 BYTE).
                if (query.CommandText.Contains("NCHAR_LENGTH")) return Rows(
                    new[] { "COLUMN_ID", "COLUMN_NAME", "NULLABLE", "DATA_TYPE", "NCHAR_LENGTH", "LENGTH", "DATA_LENGTH", "DATA_PRECISION", "DATA_SCALE", "DATA_DEFAULT", "DATA_TYPE_MOD", "CHAR_USED" },
                    new object[] { 1, "ORDER_ID", "N", "NUMBER", null, 10, 22, 10, 0, null, null, null },
                    new object[] { 2, "CUSTOMER_NAME", "Y", "VARCHAR2", 40, 40, 40, null, null, null, null, "B" },
                    new object[] { 3, "ORDERED_AT", "Y", "DATE", null, 7, 7, null, null, null, null, null });
                return new DataTable();
            });
            ITrl table = TrlScheme.CreateTrl(oracle.TypeTrlPath + "TABLE/SCOTT/T242_ORDERS", oracle);
            var form = Start().EditorsFor(table).OfType<Quest.Toad.Oracle.Doe.Table.TableEditForm>().First();
            form.Connection = oracle;
            form.IsCreateLike = createLike;
            // Open's second argument is true for editing the existing table and false for
            // create-like.
            form.Open(table, !createLike);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static DataGridView OracleColumnsGrid(Form form)
        {
            // Follows private fields from the form to its columns control, then to the
            // ToadGridControl, and takes the single DataGridView that control hosts.
            return Field<Quest.Toad.Grid.ToadGridControl>(Field<Control>(form, "tableColumnsControl"), "gridColumns").GridControl.Controls.OfType<DataGridView>().Single();
        }

        private static string[] NameTypeNotNull(DataGridView grid)
        {
            // Joins cells 1 to 3 of each row, which are name, type and the not-null flag, into one
            // string per row, for comparison with the expected arrays.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].FormattedValue + " " + r.Cells[2].FormattedValue + " " + r.Cells[3].FormattedValue).ToArray();
        }

        [Fact]
        public void OracleTableEditor_EditOnATable_ListsItsColumnsAndScriptsAColumnAdded()
        {
            using (var form = OpenOracleTable(false))
            {
                var grid = OracleColumnsGrid(form);
                // ORDER_ID, which has Nullable N, shows True for not null. An unchanged table
                // gives an empty script.
                Assert.Equal(new[] { "ORDER_ID NUMBER(10, 0) True", "CUSTOMER_NAME VARCHAR2(40 BYTE) False", "ORDERED_AT DATE False" }, NameTypeNotNull(grid));
                Assert.Equal(string.Empty, form.GetScriptText());

                var addColumn = Field<Button>(Field<Control>(form, "tableColumnsControl"), "buttonAddColumn");
                Assert.True(addColumn.Enabled);
                addColumn.PerformClick();
                // The new row sits at index 3, after the three loaded columns. Moving CurrentCell
                // commits the name typed before the type cell is edited, and EndEdit commits the
                // type.
                grid.CurrentCell = grid.Rows[3].Cells[1];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "QTY";
                grid.CurrentCell = grid.Rows[3].Cells[2];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "NUMBER(5)";
                grid.EndEdit();
                Assert.Equal("ALTER TABLE SCOTT.T242_ORDERS ADD (QTY NUMBER(5));", form.GetScriptText().Replace("\r\n", "\n").Trim());
            }
        }

        [Fact]
        public void OracleTableEditor_CreateLikeOfATable_ScriptsANewTableWithItsColumns()
        {
            using (var form = OpenOracleTable(true))
            {
                Assert.Equal(new[] { "ORDER_ID NUMBER(10, 0) True", "CUSTOMER_NAME VARCHAR2(40 BYTE) False", "ORDERED_AT DATE False" }, NameTypeNotNull(OracleColumnsGrid(form)));
                var name = Field<Quest.Toad.Oracle.Doe.Table.Common.TableNameOwnerTypeControl>(form, "tableNameOwnerType").NameControl;
                // Create-like starts with an empty name; once a name is typed, the exact CREATE
                // TABLE text, storage clauses included, must match.
                Assert.Equal(string.Empty, name.Text);
                name.Text = "T242_ORDERS_COPY";
                Assert.Equal("CREATE TABLE SCOTT.T242_ORDERS_COPY\n(\nORDER_ID NUMBER(10, 0) NOT NULL,\nCUSTOMER_NAME VARCHAR2(40 BYTE),\nORDERED_AT DATE)\n\nNOLOGGING\nNOCACHE;\n",
                    form.GetScriptText().Replace("\r\n", "\n"));
            }
        }

        [Fact]
        public void OracleProcedureArguments_ReadFromTheDictionary_KeepTheirNamesAndTypes()
        {
            Start();
            // Only the argument query, recognized by all_arguments, gets rows; the first
            // argument's Size is a blank string.
            var oracle = OracleAnswering(sql => !sql.Contains("all_arguments") ? new DataTable() : Rows(
                new[] { "Parameter", "Type", "In/Out", "Size" },
                new object[] { "P_ORDER_ID", "NUMBER", "IN", " " },
                new object[] { "P_STATUS", "VARCHAR2", "OUT", "40" }));
            ITrl procedure = TrlScheme.CreateTrl(oracle.TypeTrlPath + "PROCEDURE/SCOTT/SET_STATUS", oracle);

            // The procedure's arguments, as the browser lists its PARAMS node.
            var arguments = DesktopStart.Nodes.Children(DesktopStart.Nodes.Children(procedure).Single(t => t.Location.EndsWith("/PARAMS"))).Cast<Quest.Toad.Oracle.Trl.ColumnTrl>();
            // The dictionary's IN and OUT become the directions Input and Output.
            Assert.Equal(new[] { "P_ORDER_ID NUMBER Input", "P_STATUS VARCHAR2 Output" }, arguments.Select(a => a.Name + " " + a.Datatype + " " + a.Direction));
        }

        [Fact]
        public void EventMonitorFlush_OpenedOnItsNode_ScriptsTheBufferFlushSetInItsGrid()
        {
            Start();
            var conn = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1" });
            // Only the version is set on this DB2 connection; no answering session is put in.
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("11.5.0"));
            ITrl node = TrlScheme.CreateTrl(conn.TypeTrlPath + "EVENTMONITOR/QUEST_SCHEMA_PLACE_HOLDER/ORDERS_MON", conn);

            // The editor as the host opens one on a node (its designer resources lay out its page and grid).
            using (var form = new EventMonitorFlushForm { Connection = conn })
            {
                Assert.True(form.CanHandle(node));
                form.Open(node, true);
                var grid = (PropertyGrid)typeof(EventMonitorFlushForm).GetField("propertyGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // Sets Buffer through its property descriptor, the path the PropertyGrid itself
                // uses to edit a value, so the form sees the change.
                TypeDescriptor.GetProperties(grid.SelectedObject)["Buffer"].SetValue(grid.SelectedObject, YesNoEnum.Yes);

                var script = form.GetScript();
                Assert.Empty(script.Errors);
                // Choosing Buffer Yes adds the BUFFER keyword, and the flush statement is followed
                // by a COMMIT.
                Assert.Equal("FLUSH EVENT MONITOR \"ORDERS_MON\" BUFFER;\n\nCOMMIT;", script.NotificationInfo[0].Sql.Replace("\r\n", "\n"));
            }
        }
    }

    /// <summary>
    /// A database session with no server: each query is answered with the rows given for its text and parameters; its
    /// parameters are the Oracle client's, as the Oracle connection's own session makes them.
    /// </summary>
    internal sealed class AnsweringSession : IDbConnection
    {
        /// <summary>
        /// Called on every ExecuteReader with the command, so the answer can look at both its text
        /// and its parameters; it must not return null.
        /// </summary>
        private readonly Func<IDbCommand, DataTable> answer;
        public AnsweringSession(Func<IDbCommand, DataTable> answer) { this.answer = answer; }
        public string ConnectionString { get; set; }
        public int ConnectionTimeout { get { return 0; } }
        public string Database { get { return string.Empty; } }
        /// <summary>
        /// Always reports Open, and Open and Close do nothing, so callers that check the state go
        /// straight on to their queries.
        /// </summary>
        public ConnectionState State { get { return ConnectionState.Open; } }
        /// <summary>
        /// Any code path that begins a transaction fails the test with NotSupportedException.
        /// </summary>
        public IDbTransaction BeginTransaction() { throw new NotSupportedException(); }
        public IDbTransaction BeginTransaction(IsolationLevel il) { throw new NotSupportedException(); }
        public void ChangeDatabase(string databaseName) { }
        public void Close() { }
        public void Open() { }
        public void Dispose() { }
        public IDbCommand CreateCommand() { return new Command(this); }

        private sealed class Command : IDbCommand
        {
            private readonly AnsweringSession session;
            public Command(AnsweringSession session) { this.session = session; }
            public string CommandText { get; set; }
            public int CommandTimeout { get; set; }
            public CommandType CommandType { get; set; }
            public IDbConnection Connection { get { return session; } set { } }
            /// <summary>
            /// Each command gets its own parameter list, which the answer can inspect.
            /// </summary>
            public IDataParameterCollection Parameters { get; } = new ParameterList();
            public IDbTransaction Transaction { get; set; }
            public UpdateRowSource UpdatedRowSource { get; set; }
            public void Cancel() { }
            public IDbDataParameter CreateParameter() { return Quest.Toad.Oracle.Proxy.OraFactory.CreateParameter(false); }
            /// <summary>
            /// Non-queries report 0 rows affected, and scalar queries always return null.
            /// </summary>
            public int ExecuteNonQuery() { return 0; }
            public IDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
            /// <summary>
            /// Wraps the answered table in a DataTableReader, so an empty table reads as no rows.
            /// </summary>
            public IDataReader ExecuteReader(CommandBehavior behavior) { return session.answer(this).CreateDataReader(); }
            public object ExecuteScalar() { return null; }
            public void Prepare() { }
            public void Dispose() { }
        }

        private sealed class ParameterList : System.Collections.ArrayList, IDataParameterCollection
        {
            /// <summary>
            /// An unknown name gives index -1, and ArrayList then throws
            /// ArgumentOutOfRangeException; RemoveAt by name behaves the same way.
            /// </summary>
            public object this[string parameterName] { get { return this[IndexOf(parameterName)]; } set { this[IndexOf(parameterName)] = value; } }
            public bool Contains(string parameterName) { return IndexOf(parameterName) >= 0; }
            /// <summary>
            /// A string argument binds to this overload rather than ArrayList.IndexOf(object), so
            /// lookups compare ParameterName with an exact, case-sensitive match and return the
            /// first hit, or -1 when there is none. Items that are not IDataParameter make the cast
            /// throw.
            /// </summary>
            public int IndexOf(string parameterName) { return FindIndex(p => ((IDataParameter)p).ParameterName == parameterName); }
            public void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
            private int FindIndex(Func<object, bool> match) { for (int i = 0; i < Count; i++) if (match(this[i])) return i; return -1; }
        }
    }
}
