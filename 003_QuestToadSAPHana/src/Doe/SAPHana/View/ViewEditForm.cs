/*
 * Drives a SAP HANA view editor that creates, alters or creates-like a view. Initialize fills the
 * name, column list and formatted body from Trl and keeps copies of the loaded columns and SQL.
 * GetScript validates the fields and compares the edited text with those copies to report "no
 * changes". Otherwise it builds the statement with SAPHanaSqlBuilder, choosing drop-and-create or
 * alter by server version. AlterInEditor is a separate static handler that opens a
 * drop-and-recreate script in a new editor document.
 */
using DevExpress.XtraEditors;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.SAPHana.Doe.SAPHana.Procedure;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.SAPHana.View
{
    /// <summary>
    /// This interface is for users to be able to enter arguments to what they
    /// need to create a view.
    /// </summary>
    public sealed class ViewEditForm : SAPHanaBaseDoeForm
    {
        /// <summary>
        /// Formatted, trimmed view body as loaded by Initialize; it stays null for a brand-new
        /// view, so the no-change check in GetScript can never succeed then.
        /// </summary>
        private string _originalSQL;
        /// <summary>
        /// Comma-joined column names loaded by Initialize, e.g. "ID,NAME"; compared with the
        /// columns box in GetScript.
        /// </summary>
        private string _originalColumns;
        /// <summary>
        /// Backs the Options property grid; its getViewData result is passed to CreateView.
        /// </summary>
        private OptionViewProperties optionProperties;

        private IContainer components;
        private DoePageControl generalPage;
        private EditorControl viewEditControl;
        private ToadLabel queryLabel;
        private NameSchemaTypeControl nameControl;
        private TextEdit teColumns;
        private LabelControl labelControl1;
        private LivePropertyGrid propertyOptions;
        private DoePageControl pageOptions;

        #region Constructors

        /// <summary>
        /// Default constructor for designer support.
        /// </summary>
        public ViewEditForm()
        {
            this.InitializeComponent();
            this.DatabaseType = Global.GetString("View");
            // Starting empty lets Initialize append names directly, and a view with no columns
            // leaves it empty.
            _originalColumns = string.Empty;
        }


        #endregion

        /// <summary>
        /// Sets the view source script.
        /// </summary>
        /// <param name="viewSourceScript">Script of the view taken from GetViewSource.</param>
        public void SetViewSourceScript(string viewSourceScript)
        {
            viewEditControl.Editor.Text = viewSourceScript;
        }

        /// <summary>
        /// When the user selects to alter a view this method must be called.
        /// This happens in the ActionEditor.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        public static void AlterInEditor(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // A null entry means the clicked item has no registered action, and the handler does
            // nothing.
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);

            if (entry != null)
            {
                ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();

                foreach (ITrl trl in trls)
                {
                    // Only trls that expose source text are handled, and each one opens its own
                    // editor document.
                    if (trl is ITrlSource)
                    {
                        ITrlSource trlSource = trl as ITrlSource;

                        SAPHanaSqlBuilder sqlBuilder = new SAPHanaSqlBuilder(trl.Connection);
                        sqlBuilder.Batch = true;
                        // The batch switches to the trl's schema, drops the view, replays its
                        // stored source, and ends with a go separator.
                        sqlBuilder.Use(trl.Parser.Schema).DropView(trl).AppendLine(trlSource.Source.Trim()).AppendLine("go");

                        EditorForm form = new EditorForm();
                        form.ReceiveSql(sqlBuilder.ToString());
                        // The event's connection replaces the form's own only when one can be
                        // resolved.
                        IConnection connection = ActionsRenderer.ResolveConnection(e);
                        if (connection != null)
                        {
                            form.Connection = connection;
                        }
                        Global.MainForm.AddDocument(form);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the user fields for errors.
        /// </summary>
        /// <param name="script">Script to return to the editor with SQL to be executed for this create like step.</param>
        private void CheckForErrors(ScriptInfo script)
        {
            // Both checks run independently, so a missing name and a missing query are reported
            // together, each linked to its page and control.
            if (string.IsNullOrEmpty(nameControl.ObjectName))
            {
                ScriptError noName = new ScriptError(Global.GetString("Missing View Name"), Global.GetString("You need to enter a view name"), generalPage, nameControl.NameControl, null);
                script.Errors.Add(noName);
            }

            if (string.IsNullOrEmpty(viewEditControl.Editor.Text))
            {
                ScriptError noQuery = new ScriptError(Global.GetString("Missing Select Statement"), Global.GetString("You need to enter a select statement"), generalPage, viewEditControl, null);
                script.Errors.Add(noQuery);
            }
        }

        protected override void Initialize()
        {
            nameControl.Trl = this.Trl;

            viewEditControl.Connection = this.Trl.Connection;
            viewEditControl.SelectedDatabase = this.Trl.Parser.Schema;
            optionProperties = new OptionViewProperties(Trl);
            propertyOptions.SelectedObject = optionProperties;

            // If this is an alter or create like
            if (IsAlter || IsCreateLike)
            {
                // Alter keeps the existing name, while create-like clears it so the user must
                // enter a new one, which CheckForErrors enforces.
                if (IsAlter)
                {
                    nameControl.ObjectName = Trl.Name;
                }
                else
                {
                    nameControl.ObjectName = string.Empty;
                }

                /*Load columns*/
                foreach (ITrl trlColumn in Trl.GetColumnTrls())
                {
                    _originalColumns += trlColumn.Name + ",";
                }
                // This strips the trailing comma: columns ID and NAME build "ID,NAME," and become
                // "ID,NAME". When there are no columns, the string stays empty.
                if (_originalColumns.IndexOf(",") != -1)
                {
                    _originalColumns = _originalColumns.Remove(_originalColumns.Length - 1);
                }

                teColumns.Text = _originalColumns;
                // Formatting with the connection's parser before storing means GetScript compares
                // against exactly what the editor first showed.
                _originalSQL = viewEditControl.Editor.Text = SqlFormatter.FormatText(Connection.Parser, ((ViewTrl)Trl).ViewData.ViewBody).Trim();
            }

            if (IsAlter)
            {
                // The name and schema cannot change during an alter.
                nameControl.Enabled = false;
            }
        }

        protected override bool HandleType(ITrl trl)
        {
            // This accepts only VIEW trls that have an object name and belong to this form's
            // connection.
            if (trl.Connection == Connection && trl.Parser.Type == "VIEW" && !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Called to handle the script generation when user presses OK.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            this.CheckForErrors(script);

            NotificationInfo notify = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.View, Trl);
            // On errors, only the notification text is returned and no SQL is generated.
            if (script.Errors.Count > 0)
            {
                notify.Append(Global.GetString("-- Errors encountered generating script"));
                notify.Append("\n");
                notify.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notify);
                return script;
            }

            // Only spaces and "\n" are removed, so "SELECT a\nFROM t" becomes "SELECTaFROMt". Tabs
            // and "\r" remain, and the comparison is case-sensitive.
            string _viewDefinitionSql = viewEditControl.Editor.Text.Replace(" ", "").Replace("\n", "").Trim();
            string _viewColumnsPost = teColumns.Text.Replace(" ", "").Replace("\n", "").Trim();
            // "No changes" requires a non-create-like edit where both the SQL and the columns are
            // non-empty and equal to the loaded values. Any difference falls through to script
            // generation.
            if (!IsCreateLike && !string.IsNullOrEmpty(_originalSQL) && !string.IsNullOrEmpty(_viewDefinitionSql) && string.Compare(_originalSQL.Replace(" ", "").Replace("\n", "").Trim(), _viewDefinitionSql, false) == 0
                && !string.IsNullOrEmpty(_originalColumns) && !string.IsNullOrEmpty(_viewColumnsPost) && string.Compare(_originalColumns, _viewColumnsPost, false) == 0)
            {

                notify.Append(Global.GetString("-- No changes detected"));
                script.NotificationInfo.Add(notify);
                return script;
            }

            SAPHanaSqlBuilder sql = new SAPHanaSqlBuilder(Connection);
            sql.Batch = false;

            if (this.Trl.Parser.Schema != this.Connection.DefaultSchema)
            {
                // Embedded quotes are doubled inside the quoted identifier, so schema my"s becomes
                // "my""s".
                sql.AppendLine($"SET SCHEMA \"{(this.Trl.Parser.Schema ?? string.Empty).Replace("\"", "\"\"")}\";");
            }

            sql.AppendLine("");

            if (IsAlter && Connection.Version <= new DatabaseVersion("1.0.110.0"))
                sql.DropView(Trl).Append(";");

            sql.CreateView(nameControl.ObjectSchema, nameControl.ObjectName, viewEditControl.Editor.Text, teColumns.Text, optionProperties.getViewData(), IsAlter, Connection.Version);

            if (IsAlter && Connection.Version > new DatabaseVersion("1.0.110.0"))
                sql.AlterView();

            // This adds a single terminating semicolon only when the built text lacks one.
            if (!sql.ToString().Trim().EndsWith(";"))
                sql.Append(";");

            notify.Append(sql.ToString());
            script.NotificationInfo.Add(notify);

            return script;
        }

        /// <summary>
        /// This keeps the editor's SelectedDatabase in step with the schema typed in the name
        /// control, just as Initialize seeds it from Trl.
        /// </summary>
        private void nameControl_SchemaChanged(object sender, EventArgs e)
        {
            viewEditControl.SelectedDatabase = nameControl.SchemaControl.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ViewEditForm));
            this.generalPage = new DoePageControl();
            this.teColumns = new TextEdit();
            this.queryLabel = new ToadLabel();
            this.labelControl1 = new LabelControl();
            this.nameControl = new NameSchemaTypeControl();
            this.viewEditControl = new EditorControl();
            this.pageOptions = new DoePageControl();
            this.propertyOptions = new LivePropertyGrid();
            this.generalPage.SuspendLayout();
            ((ISupportInitialize)(this.teColumns.Properties)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // generalPage
            // 
            this.generalPage.Controls.Add(this.teColumns);
            this.generalPage.Controls.Add(this.queryLabel);
            this.generalPage.Controls.Add(this.labelControl1);
            this.generalPage.Controls.Add(this.nameControl);
            this.generalPage.Controls.Add(this.viewEditControl);
            resources.ApplyResources(this.generalPage, "generalPage");
            this.helpTopicProvider.SetHelpFile(this.generalPage, "");
            this.helpTopicProvider.SetHelpTopic(this.generalPage, "");
            this.generalPage.ImageIndex = 44;
            this.generalPage.Name = "generalPage";
            this.generalPage.ShowLabel = false;
            this.generalPage.ShowPage = true;
            // 
            // teColumns
            // 
            resources.ApplyResources(this.teColumns, "teColumns");
            this.helpTopicProvider.SetHelpFile(this.teColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.teColumns, "");
            this.teColumns.Name = "teColumns";
            // 
            // queryLabel
            // 
            resources.ApplyResources(this.queryLabel, "queryLabel");
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.Name = "queryLabel";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // nameControl
            // 
            this.nameControl.CommentLabel = "Comment:";
            resources.ApplyResources(this.nameControl, "nameControl");
            this.helpTopicProvider.SetHelpFile(this.nameControl, "");
            this.helpTopicProvider.SetHelpTopic(this.nameControl, "");
            this.nameControl.Name = "nameControl";
            this.nameControl.NameLabel = "Name:";
            this.nameControl.ObjectComment = "";
            this.nameControl.ObjectName = "";
            this.nameControl.ObjectSchema = "";
            this.nameControl.ObjectTemporary = "Row TEMPORARY";
            this.nameControl.ObjectType = "Row";
            this.nameControl.SchemaLabel = "Schema:";
            this.nameControl.ShowComment = false;
            this.nameControl.ShowName = true;
            this.nameControl.ShowSchema = true;
            this.nameControl.ShowTemporary = true;
            this.nameControl.ShowType = false;
            this.nameControl.TemporaryLabel = "Temporary:";
            this.nameControl.TypeLabel = "Type:";
            this.nameControl.SchemaChanged += new EventHandler(this.nameControl_SchemaChanged);
            // 
            // viewEditControl
            // 
            this.viewEditControl.AllowDrop = true;
            resources.ApplyResources(this.viewEditControl, "viewEditControl");
            this.viewEditControl.AutoList = true;
            this.viewEditControl.EditorForm = null;
            this.viewEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.viewEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.viewEditControl, "");
            this.viewEditControl.HighlightDateRangeLabels = false;
            this.viewEditControl.HighPerformanceMode = false;
            this.viewEditControl.Name = "viewEditControl";
            this.viewEditControl.ReadOnly = false;
            this.viewEditControl.ReplaceContentOnFileDrop = false;
            this.viewEditControl.UseGlobalSettings = false;
            // 
            // pageOptions
            // 
            this.pageOptions.Controls.Add(this.propertyOptions);
            this.pageOptions.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.pageOptions, "");
            this.pageOptions.ImageIndex = 44;
            this.pageOptions.Location = new Point(144, 31);
            this.pageOptions.Name = "pageOptions";
            this.pageOptions.ShowLabel = false;
            this.pageOptions.ShowPage = true;
            this.pageOptions.Size = new Size(480, 365);
            this.pageOptions.TabIndex = 6;
            this.pageOptions.Text = "Options";
            // 
            // propertyOptions
            // 
            this.propertyOptions.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.propertyOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyOptions, "");
            this.propertyOptions.HelpVisible = true;
            this.propertyOptions.Location = new Point(0, 0);
            this.propertyOptions.Name = "propertyOptions";
            this.propertyOptions.PropertySort = PropertySort.Categorized;
            this.propertyOptions.Size = new Size(480, 365);
            this.propertyOptions.TabIndex = 0;
            // 
            // ViewEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.generalPage);
            this.Controls.Add(this.pageOptions);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "ViewEditForm";
            this.Pages.AddRange(new DoePageControl[] { this.generalPage, this.pageOptions });
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.generalPage, 0);
            this.Controls.SetChildIndex(this.pageOptions, 0);
            this.pageOptions.ResumeLayout(false);
            this.generalPage.ResumeLayout(false);
            this.generalPage.PerformLayout();
            ((ISupportInitialize)(this.teColumns.Properties)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
