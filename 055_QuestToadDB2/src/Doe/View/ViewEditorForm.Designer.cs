using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IBM.Data.DB2;
using Quest.Api.Providers;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.Config;
using Quest.Toad.Config.DB2;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.DB2;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.DB2.SQLOptimizer;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Help;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Parser;
using Quest.Toad.Plugin;
using Quest.Toad.Processing;
using Quest.Toad.QueryBuilder;
using Quest.Toad.Shortcuts;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Shortcut = Quest.Toad.Shortcuts.Shortcut;

namespace Quest.Toad.DB2.Doe.View
{
    public sealed class ViewEditorForm : DB2DoeFormWithControllerSupport
    {
        private System.ComponentModel.BindingList<DBViewColumn> columns = new System.ComponentModel.BindingList<DBViewColumn>();
        private Shortcut findShortcut;
        private Shortcut findNextShortcut;
        private Shortcut printShortcut;
        private static readonly Shortcut ViewSQLPrintShortcut = new Shortcut("ViewEditorForm.Print", Global.GetString("Print View SQL..."), new DevExpress.XtraBars.BarShortcut(Keys.P | Keys.Control));
        private bool isZOS;
        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl pageProperties;
        private Quest.Toad.Doe.Base.DoePageControl pageColumns;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnAutoAdd;
        private DevExpress.XtraEditors.SimpleButton btnFormatQuery;
        private DevExpress.XtraEditors.SimpleButton btnValidateQuery;
        private System.Windows.Forms.Panel panelTop;
        private DevExpress.XtraEditors.TextEdit edtViewName;
        private System.Windows.Forms.Label lblViewSchema;
        private System.Windows.Forms.Label lblViewName;
        private SchemaListControl schemaListControl;
        private DevExpress.XtraGrid.GridControl columnsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colComment;
        private DevExpress.XtraEditors.GroupControl grpComment;
        private DevExpress.XtraEditors.GroupControl grpCheckOption;
        private DevExpress.XtraEditors.CheckEdit rbCascade;
        private DevExpress.XtraEditors.CheckEdit rbLocal;
        private DevExpress.XtraEditors.CheckEdit rbNone;
        private DevExpress.XtraEditors.TextEdit edtComment;
        private DevExpress.XtraEditors.GroupControl grpAdditional;
        private DevExpress.XtraEditors.CheckEdit ckbxRegenerate;
        private DevExpress.XtraEditors.CheckEdit ckbxRowMovement;
        private DevExpress.XtraEditors.SimpleButton btnTuneQuery;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnQueryBuilder;
        private System.Windows.Forms.Label lblQualifier;
        private SchemaListControl qualifierControl;
        private System.Windows.Forms.Panel panel2;
        private Quest.Toad.Editor.EditorControl viewEditorControl;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl1;

        public ViewEditorForm()
        {
            InitializeComponent();
            viewEditorControl.Editor.WordWrap = WordWrapType.WordWrap;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                btnQueryBuilder.Click -= btnQueryBuilder_Click;
                btnTuneQuery.Click -= btnTuneQuery_Click;
                btnFormatQuery.Click -= btnFormatQuery_Click;
                btnValidateQuery.Click -= btnValidateQuery_Click;
                btnClear.Click -= btnClear_Click;
                btnDelete.Click -= btnDelete_Click;
                btnAdd.Click -= btnAdd_Click;
                btnAutoAdd.Click -= btnAutoAdd_Click;
                viewEditorControl.Editor.KeyDown -= viewEditorControl_KeyDown;
            }
            base.Dispose(disposing);
        }

        private BindingList<DBViewColumn> Columns
        {
            get { return columns; }
        }

        private string Sql
        {
            get { return viewEditorControl.Editor.Text; }
            set { viewEditorControl.Editor.Text = value; }
        }

        protected override void Initialize()
        {
            AddQualifierControl(QualifierTypeEnum.SchemaName, schemaListControl);
            AddQualifierControl(QualifierTypeEnum.ObjectName, edtViewName);

            InitController(typeof(ViewTrl), SQLObject.View);
            SetUpHelp();

            schemaListControl.Connection = Connection;
            qualifierControl.Connection = Connection;
            isZOS = Connection.Type == "DB2ZOS";
            if (isZOS)
            {
                lblViewSchema.Text = Global.GetString("C&reator:");
                if (IsAlter)
                {
                    ckbxRegenerate.Visible = true;
                }
                else
                {
                    grpAdditional.Visible = false;
                    grpAdditional.Dock = DockStyle.None;
                    grpCheckOption.Dock = DockStyle.Fill;
                }
            }
            else
            {
                ckbxRowMovement.Visible = true;
                ckbxRowMovement.Width = grpAdditional.Width - 6;
                ckbxRowMovement.Left = ckbxRegenerate.Left;
            }

            if (isZOS)
            {
                btnTuneQuery.Image = Global.ImageList.Images[0x37e];
            }
            else
            {
                btnTuneQuery.Image = Global.ImageList.Images[0x79];
            }
            btnFormatQuery.Image = Global.ImageList.Images[200];
            btnValidateQuery.Image = Global.ImageList.Images[425];
            btnQueryBuilder.Image = Global.ImageList.Images[264];
            btnQueryBuilder.Enabled = !MapValidation.IsValidFreeware(Connection);
            
            viewEditorControl.Connection = Connection;

            findShortcut = Global.MainForm.FindShortcut;
            findNextShortcut = Global.MainForm.FindNextShortcut;
            printShortcut = Global.MainForm.PrintShortcut;

            viewEditorControl.Editor.KeyDown += viewEditorControl_KeyDown;

            columnsGridControl.DataSource = columns;

            base.Initialize();
        }

        protected override bool HandleType(ITrl trl)
        {
            return trl is ViewTrl && trl.Connection == Connection;
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo si = new ScriptInfo();
            if (IsNullOrWhiteSpace(schemaListControl.SchemaName))
            {
                string strMsg, strTitle;
                if (isZOS)
                {
                    strMsg = Global.GetString("Please specify View Creator");
                    strTitle = Global.GetString("Missing View Creator");
                }
                else
                {
                    strMsg = Global.GetString("Please specify View Schema");
                    strTitle = Global.GetString("Missing View Schema");
                }
                si.Errors.Add(new ScriptError(strTitle, strMsg, pageProperties, schemaListControl));
            }
            if (IsNullOrWhiteSpace(edtViewName.Text))
            {
                si.Errors.Add(new ScriptError(Global.GetString("Missing View Name"),
                                              Global.GetString("Please specify View name"), pageProperties, edtViewName));
            }
            if (IsNullOrWhiteSpace(viewEditorControl.Editor.Text))
            {
                si.Errors.Add(new ScriptError(Global.GetString("Missing SQL Statement"),
                                              Global.GetString("Please specify SQL Statement"), pageProperties, viewEditorControl));
            }

            string newFullSelect;
            DialogResult result = isFullSelectCorrect(viewEditorControl.Editor.Text, out newFullSelect);
            if (result == DialogResult.Yes)
            {
                viewEditorControl.Editor.Text = newFullSelect;
                if (!IsAlter)
                {
                    Controller.GetOriginalNode<CNS2View>().Body = viewEditorControl.Editor.Text;
                }
            }
            else if (result == DialogResult.Cancel)
            {
                si.Errors.Add(new ScriptError(Global.GetString("Possible statement terminator in SQL Statement"),
                                              Global.GetString("Please edit SQL Statement"), pageProperties, viewEditorControl));
            }

            if (Columns.Any(col => string.IsNullOrWhiteSpace(col.ColumnName)))
            {
                si.Errors.Add(new ScriptError(Global.GetString("Missing column name"),
                                              Global.GetString("Please specify names for all columns."), pageColumns, columnsGridControl));
            }

            int colCount = GetViewTextSelectColumnCount();
            if (colCount == 0)
            {
                si.Errors.Add(new ScriptError(Global.GetString("Invalid view query"),
                                              Global.GetString("Please correct view query."), pageProperties, viewEditorControl));
            }
            else if (Columns.Count != 0 && Columns.Count != colCount)
            {
                si.Errors.Add(new ScriptError(Global.GetString("Wrong count of columns"),
                                              Global.GetString("The number of columns defined for the view is different from the number of columns used in its SELECT clause."), pageProperties, ckbxRowMovement));
            }
            
            if (!isZOS)
            {
                if (ckbxRowMovement.Checked)
                {
                    string checkRM = viewEditorControl.Editor.Text.ToUpperInvariant();
                    if (!checkRM.Contains("UNION ALL"))
                    {
                        si.Errors.Add(new ScriptError(Global.GetString("Invalid option"),
                                                 Global.GetString("WITH ROW MOVEMENT not valid when view text does not contain UNION ALL"), pageProperties, ckbxRowMovement));
                    }
                }
            }

            if (si.Errors.Count == 0)
            {
                var sqlCode = GenerateScript();

                NotificationInfo info;
                if (!IsAlter)
                {
                    var creator = new TrlParser(Connection.TypeTrl);
                    creator.Type = "VIEW";
                    creator.Schema = NameToModel(schemaListControl.SchemaName);
                    creator.DatabaseObject = NameToModel(edtViewName.Text);
                    info = new NotificationInfo(ObjectActivity.OpenCreate, new ViewTrl(creator.Trl, Connection));
                }
                else
                {
                    info = new NotificationInfo(ObjectActivity.OpenEditor, Trl);
                    if (isZOS)
                    {
                        if (ckbxRegenerate.Checked)
                        {
                            if (sqlCode != string.Empty) sqlCode += Environment.NewLine;
                            sqlCode += GenerateRegenerateStatement(Controller.GetOriginalNode<CNS2View>().FullID) + Environment.NewLine;
                            sqlCode += "COMMIT" + DB2Settings.Instance.StatementTerminator;
                        }
                    }
                }
                info.Append(sqlCode);

                si.NotificationInfo.Add(info);
            }
            return si;
        }

        public static void CreateFromSql(object sender, ITrl trl, string sql)
        {
            ViewEditorForm form = new ViewEditorForm();
            form.Connection = (Quest.Toad.Db.Connection)trl.Connection;
            if (form.HandleType(trl))
            {
                form.Trl = trl;
                form.Sql = sql;
                form.IsCreate = true;
                form.Show();
                form = null;
            }
        }

        private DialogResult isFullSelectCorrect(string fullSelect, out string newFullSelect)
        {
            DialogResult result = DialogResult.Yes;
            newFullSelect = fullSelect;
            if (!fullSelect.Trim().EndsWith(";") &&
                !fullSelect.Trim().EndsWith(DB2Settings.Instance.StatementTerminator))
            {
                return result;
            }
            string trimmed = fullSelect.TrimEnd();
            string terminator = trimmed.EndsWith(";") ? ";" : DB2Settings.Instance.StatementTerminator;
            newFullSelect = trimmed.Remove(trimmed.Length - terminator.Length);
            result = ConfirmationForm.Show(Confirmations.cfmOk, ConfirmationButtons.YesNoCancel,
                                                           SystemIcons.Information, Global.GetString("View Editor"),
                                                           Global.GetString("Possible statement terminator detected. Press Yes to rewrite SELECT statement, No to proceed as is or Cancel to return to the editor."),
                                                           null, string.Format("original SELECT statement:\r\n{0}\r\n\r\nSuggested SELECT statement:\r\n{1}", fullSelect, newFullSelect), "", "");
            if (result != DialogResult.Yes)
            {
                newFullSelect = fullSelect;
            }
            return result;
        }

        private int ValidateQuery()
        {
            if (viewEditorControl.Editor.Text.Length == 0)
            {
                ConfirmationForm.Show(Confirmations.cfmOk, ConfirmationButtons.Ok, Global.ApplicationTitle, Global.GetString("Please enter a valid SQL statement"));
                return -1;
            }

            string stmt = viewEditorControl.Editor.Text.Trim();
            IDbConnection conn = Connection.DbWithoutTransaction();
            try
            {
                string schemaName = string.Empty;
                if (!string.IsNullOrEmpty(qualifierControl.SchemaName))
                {
                    schemaName = NameToModel(qualifierControl.SchemaName);
                }
                else
                {
                    schemaName = Connection.DefaultSchema;
                }
                if (!string.IsNullOrEmpty(schemaName) && conn != null)
                {
                    Connection.ChangeSchema(conn, schemaName);
                }

                short stmtCount = 0;
                using (new Busy())
                {
                    try
                    {
                        var IP = (DB2ToadConnection)Connection;
                        foreach (IParserChunk chunk in IP.Parser.Chunks(stmt))
                        {
                            if (chunk.ChunkType != ChunkTypes.FullSelect &&
                                chunk.ChunkType != ChunkTypes.Comment && chunk.ChunkType != ChunkTypes.Whitespace)
                            {
                                string msgText = Global.GetString("The query is not a valid SELECT statement");
                                ConfirmationForm.Show(Confirmations.cfmErrorDisplay, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle, msgText);
                                return 0;
                            }
                            if (chunk.ChunkType == ChunkTypes.FullSelect)
                            {
                                stmtCount++;
                            }
                            if (stmtCount > 1)
                            {
                                string msgText = Global.GetString("Only a single statement can be specified in the query");
                                ConfirmationForm.Show(Confirmations.cfmErrorDisplay, ConfirmationButtons.Ok, SystemIcons.Information,
                                                    Global.ApplicationTitle, msgText);
                                return -1;
                            }
                        }
                        Connection.RollbackConnection(conn);
                        DB2Command cmd = new DB2Command(stmt, (DB2Connection)conn);
                        DB2DataReader rdr = null;
                        try
                        {
                            rdr = cmd.ExecuteReader();
                        }
                        finally
                        {
                            if (rdr != null) rdr.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (!ex.Message.Contains("SQL0540N"))
                        {
                            string errorMessage = Global.GetString("{0}", ex.Message);
                            ConfirmationForm.Show(Confirmations.cfmErrorDisplay, ConfirmationButtons.Ok, SystemIcons.Information,
                                    Global.ApplicationTitle, errorMessage);
                            return -1;
                        }
                    }

                    ConfirmationForm.Show(Confirmations.cfmOk, ConfirmationButtons.Ok, Global.ApplicationTitle, Global.GetString("Query validated successfully"));
                }
            }
            finally
            {
                Connection.Release(conn);
            }
            return 0;
        }

        private void FormatQuery()
        {
            if (viewEditorControl.Editor.Text.Length == 0)
            {
                ConfirmationForm.Show(Confirmations.cfmOk, ConfirmationButtons.Ok, Global.ApplicationTitle,
                                    Global.GetString("Statement not available."));
                return;
            }
            var formatted = SqlFormatter.FormatText(Connection.Parser, viewEditorControl.Editor.Text);
            formatted = DB2.DB.DBUtil.RemoveTagLines(formatted);
            viewEditorControl.Editor.Text = formatted.Trim();
        }

        private void TuneQuery()
        {
            if (viewEditorControl.Editor.Text.Length == 0)
            {
                ConfirmationForm.Show(Confirmations.cfmOk, ConfirmationButtons.Ok, Global.ApplicationTitle,
                                    Global.GetString("Statement not available."));
                return;
            }

            if (Connection.Type == "DB2")
            {
                if (!string.IsNullOrEmpty(qualifierControl.SchemaName))
                {
                    SQLOptimizer.SQLOptimizer.LaunchDB2UDBOptimizerWStmt(viewEditorControl.Editor.Text,
                                                            NameToModel(qualifierControl.SchemaName));
                }
                else
                {
                    SQLOptimizer.SQLOptimizer.LaunchDB2UDBOptimizerWStmt(viewEditorControl.Editor.Text, "");
                }
            }
            else if (Connection.Type == "DB2ZOS")
            {
                if (!string.IsNullOrEmpty(qualifierControl.SchemaName))
                {
                    SQLOptimizer.SQLOptimizer.LaunchDB2ZOSOptimizerWStmt(viewEditorControl.Editor.Text,
                                                            NameToModel(qualifierControl.SchemaName));
                }
                else
                {
                    SQLOptimizer.SQLOptimizer.LaunchDB2ZOSOptimizerWStmt(viewEditorControl.Editor.Text, "");
                }
            }
        }

        private void AutoAddColumns()
        {
            if (viewEditorControl.Editor.Text.Length == 0)
            {
                ConfirmationForm.Show(Confirmations.cfmOk, ConfirmationButtons.Ok, Global.ApplicationTitle,
                                    Global.GetString("Statement not available."));
                return;
            }

            short stmtCount = 0;
            string stmt = string.Empty;
            string fullSelect = viewEditorControl.Editor.Text;
            var IP = (DB2ToadConnection)Connection;
            foreach (IParserChunk chunk in IP.Parser.Chunks(fullSelect))
            {
                if (chunk.ChunkType != ChunkTypes.FullSelect &&
                    chunk.ChunkType != ChunkTypes.Comment && chunk.ChunkType != ChunkTypes.Whitespace)
                {
                    string msgText = Global.GetString("The query is not a valid SELECT statement");
                    ConfirmationForm.Show(Confirmations.cfmErrorDisplay, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle,
                                                   msgText);
                    return;
                }
                if (chunk.ChunkType == ChunkTypes.FullSelect)
                {
                    stmt += chunk.Text.Trim();
                    stmtCount++;
                }
                if (stmtCount > 1)
                {
                    string msgText = Global.GetString("Only a single statement can be specified in the query");
                    ConfirmationForm.Show(Confirmations.cfmErrorDisplay, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle,
                                                    msgText);
                    return;
                }
            }

            CommandResult commandResult = null;
            IDbConnection conn = Connection.Db(ConnectionType.ParsingOnly);
            string schemaName = Connection.DefaultSchema;
            if (!string.IsNullOrEmpty(qualifierControl.SchemaName))
            {
                schemaName = NameToModel(qualifierControl.SchemaName);
            }
            else
            {
                schemaName = Connection.DefaultSchema;
            }
            if (!string.IsNullOrEmpty(schemaName) && conn != null)
            {
                Connection.ChangeSchema(conn, schemaName);
            }

            try
            {
                ScriptEngine se = new ScriptEngine(Connection, conn);
                commandResult = se.ExecuteStatement(stmt);
                if (commandResult.Exception != null)
                {
                    throw commandResult.Exception; // the generated exception has sensible message
                }
                Connection.CommitConnection(conn);
            }
            catch
            {
                Connection.RollbackConnection(conn);
                throw;
            }
            finally
            {
                Connection.Release(conn);
            }

            if (Columns.Count > 0)
            {
                if (ConfirmationForm.Show(Confirmations.cfmOk, ConfirmationButtons.YesNo, SystemIcons.Warning,
                                    Global.ApplicationTitle, Global.GetString("Remove existing columns ?")) == DialogResult.Yes)
                {
                    Columns.Clear();
                }
            }
            FastTable resultTable = (FastTable)commandResult.Result;
            foreach (FastColumn resultColumn in resultTable.Columns)
            {
                string columnName = resultColumn.Caption;
                if (!DBUtil.IsStandardName(columnName))
                {
                    columnName = DB2TrlParser.DoubleQuote(columnName);
                }
                Columns.Add(new DBViewColumn(columnName, string.Empty, null, true));
            }
        }

        private void ClearColumns()
        {
            if (Columns.Count > 0)
            {
                if (ConfirmationForm.Show(Confirmations.cfmOk, ConfirmationButtons.YesNo, SystemIcons.Warning,
                                    Global.ApplicationTitle, Global.GetString("Remove existing columns ?")) == DialogResult.Yes)
                {
                    Columns.Clear();
                }
            }
        }

        private void AddColumn()
        {
            columns.AddNew();
        }

        private void DeleteColumn()
        {
            GridView view = columnsGridControl.MainView as GridView;
            if (view != null)
            {
                view.CloseEditor();
                view.UpdateCurrentRow();
                for (int i = view.SelectedRowsCount; i > 0; i--)
                {
                    int rowIndex = view.GetSelectedRows()[0];
                    columns.RemoveAt(view.GetDataSourceRowIndex(rowIndex));
                }
            }
        }

        private void CheckStatementExists()
        {
            btnValidateQuery.Enabled = viewEditorControl.Editor.Text.Length > 0;
            btnFormatQuery.Enabled = viewEditorControl.Editor.Text.Length > 0;
        }

        private int GetViewTextSelectColumnCount()
        {
            int count = 0;
            if (viewEditorControl.Editor.Text.Length == 0)
            {
                return count;
            }
            string stmt = viewEditorControl.Editor.Text;
            IDbConnection conn = Connection.DbWithoutTransaction();
            try
            {
                string schemaName = Connection.DefaultSchema;
                if (!string.IsNullOrEmpty(qualifierControl.SchemaName))
                {
                    schemaName = NameToModel(qualifierControl.SchemaName);
                }
                else
                {
                    schemaName = Connection.DefaultSchema;
                }
                if (!string.IsNullOrEmpty(schemaName) && conn != null)
                {
                    Connection.ChangeSchema(conn, schemaName);
                }

                using (new Busy())
                {
                    try
                    {
                        Connection.RollbackConnection(conn);
                        DB2Command cmd = new DB2Command(stmt, (DB2Connection)conn);
                        DB2DataReader rdr = null;
                        try
                        {
                            rdr = cmd.ExecuteReader();
                            count = rdr.FieldCount;
                        }
                        finally
                        {
                            if (rdr != null) rdr.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = Global.GetString("{0}", ex.Message);
                        ConfirmationForm.Show(Confirmations.cfmErrorDisplay, ConfirmationButtons.Ok, SystemIcons.Information,
                                Global.ApplicationTitle, errorMessage);
                        count = 0;
                    }
                }
            }
            finally
            {
                Connection.Release(conn);
            }
            return count;
        }

        private void SetUpHelp()
        {
            helpTopicProvider.SetHelpFile(SqlPageControl, "Toad.chm");
            helpTopicProvider.SetHelpTopic(SqlPageControl, "1010");

            helpTopicProvider.SetHelpFile(pageProperties, "TS90.chm");
            helpTopicProvider.SetHelpFile(pageColumns, "TS90.chm");
            if (isZOS)
            {
                helpTopicProvider.SetHelpTopic(pageProperties, "148");
                helpTopicProvider.SetHelpTopic(pageColumns, "148");
            }
            else
            {
                helpTopicProvider.SetHelpTopic(pageProperties, "148");
                helpTopicProvider.SetHelpTopic(pageColumns, "148");
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            if (!hevent.Handled)
            {
                string topic = helpTopicProvider.GetHelpTopic(ActivePage);
                string file = helpTopicProvider.GetHelpFile(ActivePage);

                if (topic != null && topic.Length > 0)
                {
                    if (file != null && file.Length > 0)
                        HelpSystem.ShowTopic(topic, file, true);
                    else
                        HelpSystem.ShowTopic(topic, true);
                    hevent.Handled = true;
                }
            }

            if (!hevent.Handled)
            {
                base.OnHelpRequested(hevent);
            }
        }

        #region Event Handlers

        private void btnAutoAdd_Click(object sender, EventArgs e)
        {
            AutoAddColumns();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddColumn();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteColumn();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearColumns();
        }

        private void btnValidateQuery_Click(object sender, EventArgs e)
        {
            ValidateQuery();
        }

        private void btnFormatQuery_Click(object sender, EventArgs e)
        {
            FormatQuery();
        }

        private void btnTuneQuery_Click(object sender, EventArgs e)
        {
            TuneQuery();
        }

        private void btnQueryBuilder_Click(object sender, EventArgs e)
        {
            ObjectPaletteControl palette = Global.MainForm.FindOpenedToolWin(typeof(ObjectPaletteControl)) as ObjectPaletteControl;
            if (palette == null)
            {
                palette = Global.MainForm.GetToolWin(typeof(ObjectPaletteControl), true) as ObjectPaletteControl;
                if (palette == null)
                    return;
            }
            if (!string.IsNullOrEmpty(qualifierControl.SchemaName))
            {
                palette.CurrentSchema = NameToModel(qualifierControl.SchemaName);
            }
            else if (!string.IsNullOrEmpty(schemaListControl.SchemaName))
            {
                palette.CurrentSchema = schemaListControl.SchemaName;
            }

            QueryBuilder.QueryBuilder builder = new QueryBuilder.QueryBuilder();
            Global.MainForm.AddDocument(builder);
            builder.ReceiveSql(viewEditorControl, InvokingAction.ImageIndex);
            builder.Show();
        }

        private void viewEditorControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (findShortcut != null && findShortcut.CheckKey(Scope.EditorForm, e))
            {
                viewEditorControl.DoFind();
            }
            else if (findNextShortcut != null && findNextShortcut.CheckKey(Scope.EditorForm, e))
            {
                viewEditorControl.DoFindNext();
            }
            else if ((printShortcut != null && printShortcut.CheckKey(Scope.EditorForm, e))
                || (ViewSQLPrintShortcut.CheckKey(Scope.EditorForm, e)))
            {
                PrintDocument doc = viewEditorControl.GetPrintDocument();
                if (doc != null && PrintServices.InvokePrintDialog(doc) == DialogResult.OK)
                {
                    doc.Print();
                }
            }
        }

        #endregion

        #region Map Ui

        internal override void MapOriginalCnsObjectToControls()
        {
            var view = Controller.GetOriginalNode<CNS2View>();

            edtViewName.Text = NameToUI(view.FullID.Name);
            schemaListControl.SchemaName = view.FullID.SchemaName;

            if (!string.IsNullOrEmpty(view.Body) || isZOS)
            {
                viewEditorControl.Editor.Text = view.Body;
            }
            else
            {
                viewEditorControl.Editor.Text = ParseBodyFromView(view.Text);
            }

            switch (view.CheckOption)
            {
                case CNS2View.CheckOptionInd.CASCADED:
                    rbCascade.Checked = true;
                    break;
                case CNS2View.CheckOptionInd.LOCAL:
                    rbLocal.Checked = true;
                    break;
                default:
                    rbNone.Checked = true;
                    break;
            }

            if (!string.IsNullOrEmpty(view.Qualifier))
            {
                qualifierControl.SchemaName = view.Qualifier;
            }

            edtComment.Text = view.Comments;

            if (!isZOS)
            {
                ckbxRowMovement.Checked = (((CNS2View_UDB)view).RowMovement);
            }

            LoadViewColumns(view);


        }

        private string ParseBodyFromView(string viewText)
        {
            string bodySql = string.Empty;
            if (string.IsNullOrEmpty(viewText))
            {
                return bodySql;
            }

            var IP = (DB2ToadConnection)Connection;
            foreach (IParserChunk chunk in IP.Parser.Chunks(viewText))
            {
                if (chunk.ChunkType == ChunkTypes.CreateView)
                {
                    System.Xml.XmlDocument xdoc = chunk.ParseInfo(ParseInfoFlag.StructuredParseTrees);

                    int bodyOffset = -1;
                    int bodyLength = -1;

                    System.Xml.XmlNode offsetNode = xdoc.SelectSingleNode("//PARSEINFO/CHUNK/CREATE/VIEW/CREATE_AS/EXPR/@offset");
                    if (offsetNode != null)
                        bodyOffset = int.Parse(offsetNode.Value);

                    System.Xml.XmlNode sizeNode = xdoc.SelectSingleNode("//PARSEINFO/CHUNK/CREATE/VIEW/CREATE_AS/EXPR/@size");
                    if (sizeNode != null)
                        bodyLength = int.Parse(sizeNode.Value);

                    bodySql = chunk.Text.Substring(bodyOffset, bodyLength);
                    break;
                }
            }
            return bodySql;
        }

        private void LoadViewColumns(CNS2View view)
        {
            if (!view.ColumnsSpecifiedExplisitly) return;

            foreach (CNS2Column col in view.Columns)
            {
                DBViewColumn viewCol = new DBViewColumn(NameToUI(col.Name), col.Comments, col.Datatype, !IsAlter);
                columns.Add(viewCol);
            }
        }

        private string GenerateRegenerateStatement(NodeId viewId)
        {
            return string.Format("ALTER VIEW {0}.{1}{2}  REGENERATE{3}{2}",
            NameToUI(viewId.SchemaName),
            NameToUI(viewId.Name),
            Environment.NewLine,
            DB2Settings.Instance.StatementTerminator);
        }

        internal override void MapControlsToTargetCnsObject()
        {
            CNS2View view = Controller.CreateAddTargetNode<CNS2View>(NodeId.Create(NameToModel(schemaListControl.SchemaName), SQLObject.Schema, NameToModel(edtViewName.Text), SQLObject.View, null)); ;

            view.Body = viewEditorControl.Editor.Text;
            if (!view.ColumnsSpecifiedExplisitly && columns.Count > 0)
            {
                view.ColumnsSpecifiedExplisitly = true;
            }
            if (view.ColumnsSpecifiedExplisitly)
            {
                List<CNS2Column> oldCols = new List<CNS2Column>(view.Columns.Cast<CNS2Column>());
                view.Columns.Clear();

                foreach (DBViewColumn column in columns)
                {
                    CNS2Column newCol = (CNS2Column)view.CreateColumn(NameToModel(column.ColumnName), columns.IndexOf(column));

                    if (!string.IsNullOrEmpty(column.Comment))
                    {
                        newCol.Comments = column.Comment;
                    }
                    if (column.Datatype != null)
                    {
                        newCol.Datatype = column.Datatype;
                    }
                }
            }
            if (rbLocal.Checked)
            {
                view.CheckOption = CNS2View.CheckOptionInd.LOCAL;
            }
            else if (rbCascade.Checked)
            {
                view.CheckOption = CNS2View.CheckOptionInd.CASCADED;
            }
            else
            {
                view.CheckOption = CNS2View.CheckOptionInd.None;
            }

            if (!isZOS)
            {
                ((CNS2View_UDB)view).RowMovement = (ckbxRowMovement.Checked);
            }

            view.Comments = edtComment.Text.TrimEnd();
            if (!string.IsNullOrEmpty(qualifierControl.SchemaName))
            {
                view.Qualifier = NameToModel(qualifierControl.SchemaName);
            }
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewEditorForm));
            this.pageProperties = new Quest.Toad.Doe.Base.DoePageControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.viewEditorControl = new Quest.Toad.Editor.EditorControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnQueryBuilder = new DevExpress.XtraEditors.SimpleButton();
            this.btnTuneQuery = new DevExpress.XtraEditors.SimpleButton();
            this.lblQualifier = new System.Windows.Forms.Label();
            this.qualifierControl = new SchemaListControl();
            this.btnFormatQuery = new DevExpress.XtraEditors.SimpleButton();
            this.btnValidateQuery = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpAdditional = new DevExpress.XtraEditors.GroupControl();
            this.ckbxRowMovement = new DevExpress.XtraEditors.CheckEdit();
            this.ckbxRegenerate = new DevExpress.XtraEditors.CheckEdit();
            this.grpCheckOption = new DevExpress.XtraEditors.GroupControl();
            this.rbCascade = new DevExpress.XtraEditors.CheckEdit();
            this.rbLocal = new DevExpress.XtraEditors.CheckEdit();
            this.rbNone = new DevExpress.XtraEditors.CheckEdit();
            this.grpComment = new DevExpress.XtraEditors.GroupControl();
            this.edtComment = new DevExpress.XtraEditors.TextEdit();
            this.panelTop = new System.Windows.Forms.Panel();
            this.edtViewName = new DevExpress.XtraEditors.TextEdit();
            this.lblViewSchema = new System.Windows.Forms.Label();
            this.lblViewName = new System.Windows.Forms.Label();
            this.schemaListControl = new SchemaListControl();
            this.pageColumns = new Quest.Toad.Doe.Base.DoePageControl();
            this.columnsGridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnAutoAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.pageProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpAdditional)).BeginInit();
            this.grpAdditional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckbxRowMovement.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckbxRegenerate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCheckOption)).BeginInit();
            this.grpCheckOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbCascade.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbLocal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbNone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpComment)).BeginInit();
            this.grpComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtViewName.Properties)).BeginInit();
            this.pageColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // pageProperties
            // 
            this.pageProperties.Controls.Add(this.groupControl1);
            this.pageProperties.Controls.Add(this.panel1);
            this.pageProperties.Controls.Add(this.panelTop);
            resources.ApplyResources(this.pageProperties, "pageProperties");
            this.helpTopicProvider.SetHelpFile(this.pageProperties, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this.pageProperties, "Views\\Defining_View_Properties.htm");
            this.pageProperties.ImageIndex = 44;
            this.pageProperties.Name = "pageProperties";
            this.pageProperties.ShowLabel = false;
            this.pageProperties.ShowPage = true;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.viewEditorControl);
            this.groupControl1.Controls.Add(this.panel2);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Name = "groupControl1";
            // 
            // viewEditorControl
            // 
            this.viewEditorControl.AllowDrop = true;
            this.viewEditorControl.AutoList = true;
            resources.ApplyResources(this.viewEditorControl, "viewEditorControl");
            this.viewEditorControl.EditorForm = null;
            this.viewEditorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.viewEditorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.viewEditorControl, "");
            this.viewEditorControl.HighlightDateRangeLabels = false;
            this.viewEditorControl.HighPerformanceMode = false;
            this.viewEditorControl.Name = "viewEditorControl";
            this.viewEditorControl.ReadOnly = false;
            this.viewEditorControl.ReplaceContentOnFileDrop = false;
            this.viewEditorControl.UseGlobalSettings = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labelControl1);
            this.panel2.Controls.Add(this.btnQueryBuilder);
            this.panel2.Controls.Add(this.btnTuneQuery);
            this.panel2.Controls.Add(this.lblQualifier);
            this.panel2.Controls.Add(this.qualifierControl);
            this.panel2.Controls.Add(this.btnFormatQuery);
            this.panel2.Controls.Add(this.btnValidateQuery);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.LineVisible = true;
            this.labelControl1.Name = "labelControl1";
            // 
            // btnQueryBuilder
            // 
            this.globalImageListManager.SetGlobalImages(this.btnQueryBuilder, null);
            this.helpTopicProvider.SetHelpFile(this.btnQueryBuilder, "");
            this.helpTopicProvider.SetHelpTopic(this.btnQueryBuilder, "");
            resources.ApplyResources(this.btnQueryBuilder, "btnQueryBuilder");
            this.btnQueryBuilder.Name = "btnQueryBuilder";
            this.btnQueryBuilder.Click += new System.EventHandler(this.btnQueryBuilder_Click);
            // 
            // btnTuneQuery
            // 
            this.globalImageListManager.SetGlobalImages(this.btnTuneQuery, null);
            this.helpTopicProvider.SetHelpFile(this.btnTuneQuery, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTuneQuery, "");
            resources.ApplyResources(this.btnTuneQuery, "btnTuneQuery");
            this.btnTuneQuery.Name = "btnTuneQuery";
            this.btnTuneQuery.Click += new System.EventHandler(this.btnTuneQuery_Click);
            // 
            // lblQualifier
            // 
            resources.ApplyResources(this.lblQualifier, "lblQualifier");
            this.helpTopicProvider.SetHelpFile(this.lblQualifier, "");
            this.helpTopicProvider.SetHelpTopic(this.lblQualifier, "");
            this.lblQualifier.Name = "lblQualifier";
            this.lblQualifier.TabStop = true;
            // 
            // qualifierControl
            // 
            resources.ApplyResources(this.qualifierControl, "qualifierControl");
            this.qualifierControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.qualifierControl, "");
            this.helpTopicProvider.SetHelpTopic(this.qualifierControl, "");
            this.qualifierControl.Name = "qualifierControl";
            this.qualifierControl.SchemaName = "";
            // 
            // btnFormatQuery
            // 
            this.globalImageListManager.SetGlobalImages(this.btnFormatQuery, null);
            this.helpTopicProvider.SetHelpFile(this.btnFormatQuery, "");
            this.helpTopicProvider.SetHelpTopic(this.btnFormatQuery, "");
            resources.ApplyResources(this.btnFormatQuery, "btnFormatQuery");
            this.btnFormatQuery.Name = "btnFormatQuery";
            this.btnFormatQuery.Click += new System.EventHandler(this.btnFormatQuery_Click);
            // 
            // btnValidateQuery
            // 
            this.globalImageListManager.SetGlobalImages(this.btnValidateQuery, null);
            this.helpTopicProvider.SetHelpFile(this.btnValidateQuery, "");
            this.helpTopicProvider.SetHelpTopic(this.btnValidateQuery, "");
            resources.ApplyResources(this.btnValidateQuery, "btnValidateQuery");
            this.btnValidateQuery.Name = "btnValidateQuery";
            this.btnValidateQuery.Click += new System.EventHandler(this.btnValidateQuery_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpAdditional);
            this.panel1.Controls.Add(this.grpCheckOption);
            this.panel1.Controls.Add(this.grpComment);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            this.panel1.TabStop = true;
            // 
            // grpAdditional
            // 
            this.grpAdditional.Controls.Add(this.ckbxRowMovement);
            this.grpAdditional.Controls.Add(this.ckbxRegenerate);
            resources.ApplyResources(this.grpAdditional, "grpAdditional");
            this.helpTopicProvider.SetHelpFile(this.grpAdditional, "");
            this.helpTopicProvider.SetHelpTopic(this.grpAdditional, "");
            this.grpAdditional.Name = "grpAdditional";
            this.grpAdditional.TabStop = true;
            // 
            // ckbxRowMovement
            // 
            this.helpTopicProvider.SetHelpFile(this.ckbxRowMovement, "");
            this.helpTopicProvider.SetHelpTopic(this.ckbxRowMovement, "");
            resources.ApplyResources(this.ckbxRowMovement, "ckbxRowMovement");
            this.ckbxRowMovement.Name = "ckbxRowMovement";
            this.ckbxRowMovement.Properties.Caption = resources.GetString("ckbxRowMovement.Properties.Caption");
            // 
            // ckbxRegenerate
            // 
            this.helpTopicProvider.SetHelpFile(this.ckbxRegenerate, "");
            this.helpTopicProvider.SetHelpTopic(this.ckbxRegenerate, "");
            resources.ApplyResources(this.ckbxRegenerate, "ckbxRegenerate");
            this.ckbxRegenerate.Name = "ckbxRegenerate";
            this.ckbxRegenerate.Properties.Caption = resources.GetString("ckbxRegenerate.Properties.Caption");
            // 
            // grpCheckOption
            // 
            this.grpCheckOption.Controls.Add(this.rbCascade);
            this.grpCheckOption.Controls.Add(this.rbLocal);
            this.grpCheckOption.Controls.Add(this.rbNone);
            resources.ApplyResources(this.grpCheckOption, "grpCheckOption");
            this.helpTopicProvider.SetHelpFile(this.grpCheckOption, "");
            this.helpTopicProvider.SetHelpTopic(this.grpCheckOption, "");
            this.grpCheckOption.Name = "grpCheckOption";
            this.grpCheckOption.TabStop = true;
            // 
            // rbCascade
            // 
            this.helpTopicProvider.SetHelpFile(this.rbCascade, "");
            this.helpTopicProvider.SetHelpTopic(this.rbCascade, "");
            resources.ApplyResources(this.rbCascade, "rbCascade");
            this.rbCascade.Name = "rbCascade";
            this.rbCascade.Properties.Caption = resources.GetString("rbCascade.Properties.Caption");
            this.rbCascade.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbCascade.Properties.RadioGroupIndex = 1;
            this.rbCascade.TabStop = false;
            // 
            // rbLocal
            // 
            this.helpTopicProvider.SetHelpFile(this.rbLocal, "");
            this.helpTopicProvider.SetHelpTopic(this.rbLocal, "");
            resources.ApplyResources(this.rbLocal, "rbLocal");
            this.rbLocal.Name = "rbLocal";
            this.rbLocal.Properties.Caption = resources.GetString("rbLocal.Properties.Caption");
            this.rbLocal.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbLocal.Properties.RadioGroupIndex = 1;
            this.rbLocal.TabStop = false;
            // 
            // rbNone
            // 
            resources.ApplyResources(this.rbNone, "rbNone");
            this.helpTopicProvider.SetHelpFile(this.rbNone, "");
            this.helpTopicProvider.SetHelpTopic(this.rbNone, "");
            this.rbNone.Name = "rbNone";
            this.rbNone.Properties.Caption = resources.GetString("rbNone.Properties.Caption");
            this.rbNone.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbNone.Properties.RadioGroupIndex = 1;
            // 
            // grpComment
            // 
            this.grpComment.Controls.Add(this.edtComment);
            resources.ApplyResources(this.grpComment, "grpComment");
            this.helpTopicProvider.SetHelpFile(this.grpComment, "");
            this.helpTopicProvider.SetHelpTopic(this.grpComment, "");
            this.grpComment.Name = "grpComment";
            this.grpComment.TabStop = true;
            // 
            // edtComment
            // 
            resources.ApplyResources(this.edtComment, "edtComment");
            this.helpTopicProvider.SetHelpFile(this.edtComment, "");
            this.helpTopicProvider.SetHelpTopic(this.edtComment, "");
            this.edtComment.Name = "edtComment";
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.edtViewName);
            this.panelTop.Controls.Add(this.lblViewSchema);
            this.panelTop.Controls.Add(this.lblViewName);
            this.panelTop.Controls.Add(this.schemaListControl);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.helpTopicProvider.SetHelpFile(this.panelTop, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
            this.panelTop.Name = "panelTop";
            this.panelTop.TabStop = true;
            // 
            // edtViewName
            // 
            resources.ApplyResources(this.edtViewName, "edtViewName");
            this.helpTopicProvider.SetHelpFile(this.edtViewName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtViewName, "");
            this.edtViewName.Name = "edtViewName";
            // 
            // lblViewSchema
            // 
            resources.ApplyResources(this.lblViewSchema, "lblViewSchema");
            this.helpTopicProvider.SetHelpFile(this.lblViewSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblViewSchema, "");
            this.lblViewSchema.Name = "lblViewSchema";
            this.lblViewSchema.TabStop = true;
            // 
            // lblViewName
            // 
            resources.ApplyResources(this.lblViewName, "lblViewName");
            this.helpTopicProvider.SetHelpFile(this.lblViewName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblViewName, "");
            this.lblViewName.Name = "lblViewName";
            this.lblViewName.TabStop = true;
            // 
            // schemaListControl
            // 
            resources.ApplyResources(this.schemaListControl, "schemaListControl");
            this.schemaListControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
            this.schemaListControl.Name = "schemaListControl";
            this.schemaListControl.SchemaName = "";
            // 
            // pageColumns
            // 
            this.pageColumns.Controls.Add(this.columnsGridControl);
            this.pageColumns.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.pageColumns, "pageColumns");
            this.helpTopicProvider.SetHelpFile(this.pageColumns, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this.pageColumns, "Views\\Adding_View_Columns.htm");
            this.pageColumns.ImageIndex = 44;
            this.pageColumns.Name = "pageColumns";
            this.pageColumns.ShowLabel = false;
            this.pageColumns.ShowPage = true;
            // 
            // columnsGridControl
            // 
            resources.ApplyResources(this.columnsGridControl, "columnsGridControl");
            this.helpTopicProvider.SetHelpFile(this.columnsGridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.columnsGridControl, "");
            this.columnsGridControl.MainView = this.gridView;
            this.columnsGridControl.Name = "columnsGridControl";
            this.columnsGridControl.TabStop = false;
            this.columnsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colComment});
            this.globalImageListManager.SetGlobalImages(this.gridView, null);
            this.gridView.GridControl = this.columnsGridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsView.ShowGroupPanel = false;
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "ColumnName";
            this.colName.Name = "colName";
            // 
            // colComment
            // 
            resources.ApplyResources(this.colComment, "colComment");
            this.colComment.FieldName = "Comment";
            this.colComment.Name = "colComment";
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btnAutoAdd);
            this.panelControl1.Controls.Add(this.btnAdd);
            this.panelControl1.Controls.Add(this.btnClear);
            this.panelControl1.Controls.Add(this.btnDelete);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnAutoAdd
            // 
            this.globalImageListManager.SetGlobalImages(this.btnAutoAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnAutoAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAutoAdd, "");
            resources.ApplyResources(this.btnAutoAdd, "btnAutoAdd");
            this.btnAutoAdd.Name = "btnAutoAdd";
            this.btnAutoAdd.TabStop = false;
            this.btnAutoAdd.Click += new System.EventHandler(this.btnAutoAdd_Click);
            // 
            // btnAdd
            // 
            this.globalImageListManager.SetGlobalImages(this.btnAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAdd, "");
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.TabStop = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnClear
            // 
            this.globalImageListManager.SetGlobalImages(this.btnClear, null);
            this.helpTopicProvider.SetHelpFile(this.btnClear, "");
            this.helpTopicProvider.SetHelpTopic(this.btnClear, "");
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.TabStop = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnDelete
            // 
            this.globalImageListManager.SetGlobalImages(this.btnDelete, null);
            this.helpTopicProvider.SetHelpFile(this.btnDelete, "");
            this.helpTopicProvider.SetHelpTopic(this.btnDelete, "");
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.TabStop = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // ViewEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pageColumns);
            this.Controls.Add(this.pageProperties);
            this.DatabaseObject = "";
            this.helpTopicProvider.SetHelpFile(this, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Views\\Defining_View_Properties.htm");
            this.KeepMarqueeBar = true;
            this.Name = "ViewEditorForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pageProperties,
            this.pageColumns});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.pageProperties, 0);
            this.Controls.SetChildIndex(this.pageColumns, 0);
            this.pageProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpAdditional)).EndInit();
            this.grpAdditional.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckbxRowMovement.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckbxRegenerate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCheckOption)).EndInit();
            this.grpCheckOption.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbCascade.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbLocal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbNone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpComment)).EndInit();
            this.grpComment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtViewName.Properties)).EndInit();
            this.pageColumns.ResumeLayout(false);
            this.pageColumns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
