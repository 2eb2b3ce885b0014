/*
 * Hosts the SQL editor for a materialized view's defining query and keeps a committed copy of that
 * text in Query, separate from the live editor text. LoadQuery fills both from a query result.
 * ValidateQuery and ValidateQueryWithConfirmation first copy the editor text into Query, then
 * parse it on the current connection through DBMS_SQL. After a successful parse they load the
 * query's result columns into two lists and a comma-separated string. FormatQuery reformats the
 * editor text only after validation passes. Listeners hear about committed query changes, column
 * list changes and raw editor edits through three separate events.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Quest.Toad.Formatting;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;
using Quest.Toad.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public sealed class MaterializedViewQueryControl : Quest.Toad.Controls.BaseUserControl
    {
        #region <<<--- Member Variables --->>>
        /// <summary>
        /// True when the last assignment to Query changed it, compared without regard to case.
        /// ValidateQuery parses again only in that case.
        /// </summary>
        bool _queryChanged = false;

        private IContainer components = null;
        private SyntaxEditor queryEditor;
        private DevExpress.XtraEditors.GroupControl groupQuery;
        #endregion

        #region <<<--- Constructors --->>>
        public MaterializedViewQueryControl()
        {
            InitializeComponent();

            SetColor();
        }

        private void SetColor()
        {
            // Colouring is applied to the editor's document, and then the text is emptied.
            DoeUtils.SetActiProColouring(queryEditor.Document);
            queryEditor.Text = string.Empty;
        }
        #endregion

        #region <<<--- Public Members --->>>
        public bool IsQueryChanged => _queryChanged;

        public string Query
        {
            get => _origQuery;
            set
            {
                // Any mix of trailing ';' and newline characters is cut: "SELECT * FROM t;\n"
                // becomes "SELECT * FROM t". A carriage return is not trimmed, and a null value
                // throws here.
                string fixedQuery = value.TrimEnd(';', '\n');
                // The compare ignores case, so an edit that changes only letter case is not
                // counted as a change, does not replace the stored text and does not raise
                // QueryChanged.
                _queryChanged = String.Compare( _origQuery, fixedQuery, true ) != 0;
                if( _queryChanged )
                {
                    _origQuery = fixedQuery;
                    QueryChangedEventDelegate handler = (QueryChangedEventDelegate)Events[queryChangedEvent];
                    if (handler != null)
                        handler(this, null);
                }
            }
        }

        private string _origQuery = String.Empty;

        public string QueryInEditor
        {
            get => queryEditor.Text;
            set => queryEditor.Text = value;
        }

        public bool ReadOnly
        {
            get => queryEditor.Document.ReadOnly;
            set
            {
                if( queryEditor.Document.ReadOnly != value )
                    queryEditor.Document.ReadOnly = value;
            }
        }

        public void LoadQuery(MaterializedViewQueryTrl trl)
        {
            if( trl != null )
            {
                // The first cell of the first row, trimmed and uppercased by ParseToString,
                // becomes both the committed Query and the editor text. A null trl leaves both
                // untouched.
                queryEditor.Text = Query = ParseToString(trl.FastTable.Rows[0][0] );
            }
        }

        public SyntaxEditor QueryEditor => queryEditor;

        private bool CheckQuery( out string resultText )
        {
            bool queryOK = false;
            resultText = string.Empty;
            // An anonymous PL/SQL block that opens a DBMS_SQL cursor, parses the bound :sql text
            // on the server and closes the cursor.
            string qt = "DECLARE CUR NUMBER; BEGIN CUR := DBMS_SQL.OPEN_CURSOR; DBMS_SQL.PARSE(CUR, :sql, 1); DBMS_SQL.CLOSE_CURSOR(CUR); END;";
            try
            {
                // Binds Query, not the editor text. Success is read as a negative return from
                // Execute. Any exception counts as a failure, and its message is kept in
                // _lastError and put into the result text.
                queryOK = Global.CurrentConnection.Execute( qt, Query ) < 0;
            }
            catch( Exception exc )
            {
                _lastError = resultText = exc.Message;
            }

            if( queryOK )
                resultText = Global.GetString( "Query parsed Ok." );
            else
                resultText = string.Format( "{0} {1}", Global.GetString( "Error in query:" ), resultText );

            return queryOK;
        }

        public bool ValidateQueryWithConfirmation()
        {
            // Commits the editor text first, so the parse and the column fetch see what the user
            // typed. This method always parses and always shows the result dialog.
            Query = queryEditor.Text;

            string resultText;
            _queryOk = CheckQuery( out resultText );

            ColumnsListString = (_queryOk) ? FillColumnList() : string.Empty;

            ConfirmationForm.Show( ConfirmationButtons.OK, Global.GetString( "Information" ), resultText );
            return _queryOk;
        }

        private string _lastError = string.Empty;

        public bool ValidateQuery()
        {
            Query = queryEditor.Text;

            string resultText = string.Empty;
            // An unchanged query is not parsed again, and the previous _queryOk is returned. That
            // value is true before any check has run.
            if( _queryChanged )
            {
                _queryOk = CheckQuery( out resultText );

                // A failed parse empties ColumnsListString, which raises ColumnsListChanged if it
                // held columns.
                ColumnsListString = (_queryOk) ? FillColumnList()  : string.Empty;
            }

            return _queryOk;
        }

        public void FormatQuery()
        {
            if( ValidateQuery() ) queryEditor.Text = SqlFormatter.FormatText(Global.CurrentConnection.Parser, queryEditor.Text);
        }

        private bool _queryOk = true;

        public string LastError => _lastError;

        private string _columnListString = string.Empty;
        public string ColumnsListString
        {
            get => _columnListString;
            set
            {
                // The compare ignores case, so a new list that differs only in case neither
                // replaces the old string nor raises ColumnsListChanged.
                if( String.Compare( _columnListString, value, true ) != 0)
                {
                    _columnListString = value;
                    ColumnsListChangedEventDelegate handler = (ColumnsListChangedEventDelegate)Events[columnsListChangedEvent];
                    if (handler != null)
                        handler(this, null);
                }
            }
        }

        private ArrayList _simpleColumnList = new ArrayList();
        private ArrayList _columnList = new ArrayList();

        /// <summary>
        /// Returns the live list that FillColumnList clears and refills, so a held reference sees
        /// each refill.
        /// </summary>
        public ArrayList ColumnsList => _columnList;

        public ArrayList ColumnsNamesList => _simpleColumnList;
        #endregion

        #region <<<--- Private Members --->>>
        private string FillColumnList()
        {
            StringBuilder columnList = new StringBuilder(String.Empty);

            TrlParser parser = new TrlParser(Global.CurrentConnection.SchemaTrl);
            parser.Type = "MATERIALIZEDVIEWCOLUMNS";
            parser.Schema = Global.CurrentConnection.DefaultSchema;

            // The column set comes from the result columns of a select built around Query in the
            // connection's default schema, read after InvalidateCache.
            TableDataSelectTrl tableColsTrl = new TableDataSelectTrl(parser.ToString(), Global.CurrentConnection, Query);
            tableColsTrl.InvalidateCache();

            _columnList.Clear();
            _simpleColumnList.Clear();
            foreach (FastData.FastColumn column in tableColsTrl.FastTable.Columns)
            {
                MaterializedViewColumnProperty newColumn = new MaterializedViewColumnProperty();
                // The column objects and the names list use Caption, while the returned string
                // uses ColumnName.
                newColumn.ColumnName = column.Caption;
                _columnList.Add(newColumn);
                _simpleColumnList.Add(newColumn.ColumnName);
                columnList.Append(column.ColumnName + ", ");
            }

            // Each name is followed by ", ", and the trailing separator is cut: columns A and B
            // give "A, B, ", which becomes "A, B". With no columns the result is an empty string.
            return columnList.ToString().TrimEnd(',', ' ');
        }

        private string ParseToString(object o)
        {
            string retStr = string.Empty;
            try
            {
                retStr = o.ToString();
                // Trailing spaces and NUL characters are cut before uppercasing. A null o throws
                // in ToString, the empty catch swallows that, and an empty string is returned.
                retStr = retStr.TrimEnd(' ', '\0');
                retStr = retStr.ToUpper();
            }
            catch
            {
            }
            return retStr;
        }

        #endregion

        #region <<<--- Control Events --->>>
        private static readonly object columnsListChangedEvent = new object();
        public event ColumnsListChangedEventDelegate ColumnsListChanged
        {
            add { Events.AddHandler(columnsListChangedEvent, value); }
            remove { Events.RemoveHandler(columnsListChangedEvent, value); }
        }

        private static readonly object queryChangedEvent = new object();
        public event QueryChangedEventDelegate QueryChanged
        {
            add { Events.AddHandler(queryChangedEvent, value); }
            remove { Events.RemoveHandler(queryChangedEvent, value); }
        }

        private static readonly object queryTextChangedEvent = new object();

        public event EventHandler QueryTextChanged
        {
            add { Events.AddHandler(queryTextChangedEvent, value); }
            remove { Events.RemoveHandler(queryTextChangedEvent, value); }
        }
        private void queryEditor_DocumentTextChanged(object sender, DocumentModificationEventArgs e)
        {
            // Raised on every edit in the editor, unlike QueryChanged, which fires only when the
            // committed Query changes.
            var handler = (EventHandler)Events[queryTextChangedEvent];
            if (handler != null)
                handler(this, null);
        }
        #endregion

        #region <<<--- Component Designer generated code --->>>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that puts the editor inside the group box with margins, splitting and
        /// scroll bars turned off, and wires DocumentTextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MaterializedViewQueryControl));
            Document document = new Document();
            queryEditor = new SyntaxEditor();
            groupQuery = new DevExpress.XtraEditors.GroupControl();
            ((ISupportInitialize)groupQuery).BeginInit();
            groupQuery.SuspendLayout();
            SuspendLayout();
            // 
            // queryEditor
            // 
            resources.ApplyResources(queryEditor, "queryEditor");
            queryEditor.ContentDividersVisible = false;
            queryEditor.Document = document;
            helpTopicProvider.SetHelpFile(queryEditor, "");
            helpTopicProvider.SetHelpTopic(queryEditor, "");
            queryEditor.IndentationGuidesVisible = false;
            queryEditor.IndicatorMarginVisible = false;
            queryEditor.IndicatorMarginWidth = 0;
            queryEditor.Name = "queryEditor";
            queryEditor.ScrollBarType = ScrollBarType.None;
            queryEditor.SplitType = SyntaxEditorSplitType.None;
            queryEditor.DocumentTextChanged += new DocumentModificationEventHandler(queryEditor_DocumentTextChanged);
            // 
            // groupQuery
            // 
            groupQuery.Controls.Add(queryEditor);
            resources.ApplyResources(groupQuery, "groupQuery");
            helpTopicProvider.SetHelpFile(groupQuery, "");
            helpTopicProvider.SetHelpTopic(groupQuery, "");
            groupQuery.Name = "groupQuery";
            // 
            // MaterializedViewQueryControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupQuery);
            DoubleBuffered = true;
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "MaterializedViewQueryControl";
            ((ISupportInitialize)groupQuery).EndInit();
            groupQuery.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
