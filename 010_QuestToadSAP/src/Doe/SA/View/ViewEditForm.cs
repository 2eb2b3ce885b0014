/*
 * Object editor form for creating or altering a view, or creating one like an existing view, using
 * a name, database and owner control, a column list box and a SQL editor. Initialize fills these
 * from the selected object's source when altering or copying, and records the original SELECT text
 * and column list. GetScript validates the input, compares it with those originals and builds
 * CREATE or ALTER text. The static AlterInEditor handler, and Alter for materialized views,
 * instead write drop statements followed by the stored source into a new SQL editor document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Base.Toad.Extension;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Parser;
using Quest.Toad.Util;

using Quest.Toad.SAP.Trl.SA.View;
using Quest.Toad.Trl;
using Quest.Toad.Doe.Base;
using System.Linq;
using System.ComponentModel;
using Quest.QP5;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Doe.SA.View
{
    public sealed class ViewEditForm : SybaseBaseDoeForm
    {
        #region Private Members
        private IContainer components;
        private DoePageControl generalPage;
        private EditorControl viewEditControl;
        private Quest.Toad.Controls.ToadLabel queryLabel;
        private Quest.Toad.SAP.Doe.SA.Controls.NameDatabaseOwnerControl nameControl;
        private DevExpress.XtraEditors.TextEdit teColumns;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        /// <summary>
        /// Originals captured in Initialize for the no-change check in GetScript; the SQL is kept
        /// with spaces and newlines removed.
        /// </summary>
        private string _originalSQL;
        private string _originalColumns;
        #endregion
        
        #region -- UI Events --
        /// <summary>
        /// For each selected object that exposes source, builds a batch that switches to its
        /// schema, drops the view and re-runs the trimmed source. It then opens the batch in a new
        /// editor tab, bound to the connection resolved from the click when one is found.
        /// </summary>
        public static void AlterInEditor(object sender, ItemClickEventArgs e)
        {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);

            if (actionEntry != null)
            {
                var infotrls = actionEntry.UIInvocationPoint.GetDataTrls();
                foreach (var t in infotrls)
                {
                    if (t is ITrlSource)
                    {
                        ITrlSource trlsource = (ITrlSource)t;
                        AseSqlBuilder s = new AseSqlBuilder(t.Connection) { Batch = true };
                        s.Use(t.Parser.Schema).DropView(t).AppendLine(trlsource.Source.Trim()).AppendLine(t.Connection.BatchTerminator);
                        EditorForm editor = new EditorForm();
                        editor.ReceiveSql(s.ToString());
                        IConnection currentConnection = ActionsRenderer.ResolveConnection(e);
                        if (currentConnection != null)
                            editor.Connection = currentConnection;
                        Global.MainForm.AddDocument(editor);
                    }
                }
            }
        }
        #endregion
        
        public ViewEditForm()
        {
            InitializeComponent();

            DatabaseType = Global.GetString("View");
        }

        #region -- Error Checking --
        /// <summary>
        /// Adds one ScriptError per failed check, each pointing at the general page and the control
        /// to focus; GetScript stops when any were added.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            // Check name
            if (string.IsNullOrEmpty(nameControl.ObjectName))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing View Name"), Global.GetString("You need to enter a view name"), generalPage, nameControl.NameControl);
                script.Errors.Add(error);
            }

            // Check SQL statement
            if (string.IsNullOrEmpty(viewEditControl.Editor.Text))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Select Statement"), Global.GetString("You need to enter a select statement"), generalPage, viewEditControl);
                script.Errors.Add(error);
            }

            // Check to see that the name/owner was changed for createlike
            if (IsCreateLike && Trl.Name.Equals(nameControl.ObjectName) && Trl.Parser.Schema.Equals(nameControl.ObjectSchema) && Trl.Parser.Extra[0].Equals(nameControl.ObjectOwner))
            {
                // Create-like must differ from the source object in name, database or owner; all
                // three being equal is rejected.
                ScriptError error = new ScriptError(Global.GetString("Change object name"), Global.GetString("Create like requires a change to the object name, owner name or database."), generalPage, nameControl.NameControl);
                script.Errors.Add(error);
            }
        }
        #endregion

        #region -- Script Creation --
        public static void Alter(object sender, ItemClickEventArgs e)
        {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);

            ITrl[] trls = null;

            if (actionEntry != null)
            {
                trls = actionEntry.UIInvocationPoint.GetDataTrls();
            }

            // The first selected object decides the path: a materialized view gets a combined
            // script in the editor, anything else goes to the generic form-based alter.
            if (trls != null && trls.Length > 0 && ((ViewTrl)trls[0]).ViewData.IsMaterializedView)
            {
                var s = new AseSqlBuilder(Global.CurrentConnection) { Batch = true };

                s.AppendLine("/** Alter Materialized View Script **/");
                s.AppendLine("");

                // Only ViewTrl entries are scripted, each as a drop, its source and a batch
                // terminator followed by a blank line.
                foreach (ITrl t in trls)
                {
                    if (t is ViewTrl)
                    {
                        s.DropMaterializedView(t);
                        s.AppendLine(((ITrlSource)t).Source.Trim());
                        s.AppendLine(t.Connection.BatchTerminator).AppendLine("");
                    }
                }

                var editor = new EditorForm();
                editor.ReceiveSql(s.ToString().Trim());

                // When invoked from the object palette, the editor starts in the palette's current
                // database.
                if (sender != null && sender is ObjectPaletteControl)
                {
                    var dbName = ((ObjectPaletteControl)sender).CurrentTypeTrl.Parser.Schema;
                    if (!string.IsNullOrEmpty(dbName))
                    {
                        editor.SelectedDatabase = dbName;
                    }
                }
                Global.MainForm.AddDocument(editor);
            }
            else if (trls != null && trls.Length > 0)
            {
                BaseDoeForm.Alter(sender, actionEntry, trls, null);
            }
        }

        /// <summary>
        /// Binds the name control and editor to the object's connection and database. For alter or
        /// create-like, it then loads the name, owner, column list and SELECT text from the
        /// object's source.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            nameControl.Trl = Trl;
            
            viewEditControl.Connection = Trl.Connection;
            viewEditControl.SelectedDatabase = Trl.Parser.Schema;

            if (IsAlter || IsCreateLike)
            {
                nameControl.ObjectName = Trl.Name;
                nameControl.ObjectOwner = Trl.Parser.Extra[0];

                if (this.Trl is ITrlSource)
                {
                    string source = ((ITrlSource)this.Trl).Source;
                    int select = -1;
                    int open = -1;
                    int close = -1;
                    IParser p = ((SybaseConnection)Trl.Connection).Parser;
                    foreach (IParserChunk chunk in p.Chunks(source))
                    {
                        // Within each parsed chunk, tokens are scanned until the first select;
                        // open and close keep the offsets of the last parentheses seen before it,
                        // which bracket the view's column list.
                        var parsedChunk = chunk.XParseInfo(ParseInfoFlag.ValidateSyntax);

                        var pairs = parsedChunk.Descendants("TOKEN").Select(item => new KeyValuePair<string, string>(item.Attribute("value").Value, item.Attribute("offset").Value));
                        foreach (KeyValuePair<string, string> item in pairs)
                        {
                            if (item.Key.Equals("("))
                                open = int.Parse(item.Value);
                            if (item.Key.Equals(")"))
                                close = int.Parse(item.Value);
                            if (item.Key.Equals("select", StringComparison.InvariantCultureIgnoreCase))
                            {
                                select = int.Parse(item.Value);
                                break;
                            }
                        }
                    }
                    // For example, with create view v (a, b) as select a, b from t, the text
                    // between the parentheses gives a, b as the columns. The source is then cut
                    // from select onward before formatting.
                    if (open > 0 && close > open && !string.IsNullOrEmpty(source))
                        _originalColumns = teColumns.Text = source.Substring(open, close - open).TrimStart('(').TrimEnd(')').Trim();
                    if (select >= 0)
                        source = source.Substring(select, source.Length - select);
                    viewEditControl.Editor.Text = SqlFormatter.FormatText(((Connection)Connection).Parser, source).Trim();

                    // Stored without spaces or newlines so GetScript can ignore pure layout
                    // differences.
                    if (!string.IsNullOrEmpty(viewEditControl.Editor.Text))
                        _originalSQL = viewEditControl.Editor.Text.Replace(" ", "").Replace("\n", "").Trim();
                }
            }

            // Altering keeps the view's identity fixed, so the name control is disabled.
            if (IsAlter)
            {
                nameControl.Enabled = false;
            }

            // The name is cleared so the user must enter a new one, which CheckForErrors also
            // enforces.
            if (IsCreateLike)
            {
                nameControl.ObjectName = string.Empty;
            }
        }
        protected override bool HandleType(ITrl trl)
        {
            // Accepts only views on this form's connection that name a database object.
            if (trl.Connection == Connection && trl.Parser.Type == "VIEW" && !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
                return true;

            return false;
        }

        /// <summary>
        /// Returns errors, a no-change notice or the generated script, each as text on one
        /// NotificationInfo.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            var script = new ScriptInfo();

            CheckForErrors(script);
            NotificationInfo infoObject = new NotificationInfo(ObjectActivity.Modify, Trl);
            if (script.Errors.Count > 0)
            {
                infoObject.Append(Global.GetString("-- Errors encountered generating script"));
                infoObject.Append("\n");
                infoObject.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(infoObject);
                return script;
            }

            string curr = viewEditControl.Editor.Text;
            string rawcurr = curr.Replace(" ", "").Replace( "\n", "").Trim();
            // Outside create-like, the script is skipped when the SQL matches the original
            // ignoring spaces, newlines and case, and the column text matches case-insensitively.
            // For example, select a\nfrom t and SELECT a FROM t both reduce to selectafromt. A new
            // view has no original SQL, so this check never applies to it.
            if (!IsCreateLike)
            {
                if (!string.IsNullOrEmpty(_originalSQL) && !string.IsNullOrEmpty(rawcurr) &&
                    string.Compare(_originalSQL, rawcurr, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                    string.Compare(_originalColumns, teColumns.Text, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    infoObject.Append(Global.GetString("-- No changes detected"));
                    script.NotificationInfo.Add(infoObject);
                    return script;
                }
            }

            var builder = new SASqlBuilder(Connection) { Batch = true };

            // Alter text is built for an existing view; otherwise create text is built, including
            // for create-like, from the owner, name, SELECT text and column list.
            if (IsAlter)
            {
                builder.AlterView(nameControl.ObjectOwner, nameControl.ObjectName, viewEditControl.Editor.Text, teColumns.Text);
            }
            else
            {
                builder.CreateView(nameControl.ObjectOwner, nameControl.ObjectName, viewEditControl.Editor.Text, teColumns.Text);
            }

            infoObject.Append(builder.ToString());
            script.NotificationInfo.Add(infoObject);
            return script;
        }
        #endregion

        #region -- Control Events --
        /// <summary>
        /// Keeps the SQL editor's selected database in step with the database chosen in the name
        /// control.
        /// </summary>
        private void nameControl_DatabaseChanged(object sender, EventArgs e)
        {
            viewEditControl.SelectedDatabase = nameControl.SchemaControl.Text;
        }
        #endregion
        #region -- Dispose --
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
        #region -- InitializeComponent --
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewEditForm));
            this.generalPage = new Quest.Toad.Doe.Base.DoePageControl();
            this.teColumns = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.queryLabel = new Quest.Toad.Controls.ToadLabel();
            this.nameControl = new Quest.Toad.SAP.Doe.SA.Controls.NameDatabaseOwnerControl();
            this.viewEditControl = new Quest.Toad.Editor.EditorControl();
            this.generalPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // generalPage
            // 
            this.generalPage.Controls.Add(this.teColumns);
            this.generalPage.Controls.Add(this.labelControl1);
            this.generalPage.Controls.Add(this.queryLabel);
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
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // queryLabel
            // 
            resources.ApplyResources(this.queryLabel, "queryLabel");
            this.globalImageListManager.SetGlobalImages(this.queryLabel, null);
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.Name = "queryLabel";
            // 
            // nameControl
            // 
            resources.ApplyResources(this.nameControl, "nameControl");
            this.helpTopicProvider.SetHelpFile(this.nameControl, "");
            this.helpTopicProvider.SetHelpTopic(this.nameControl, "");
            this.nameControl.Name = "nameControl";
            this.nameControl.NameLabel = "Name:";
            this.nameControl.ObjectName = "";
            this.nameControl.ObjectOwner = "";
            this.nameControl.ObjectSchema = "";
            this.nameControl.OwnerLabel = "Owner:";
            this.nameControl.SchemaLabel = "Database:";
            this.nameControl.ShowDatabase = true;
            this.nameControl.ShowName = true;
            this.nameControl.ShowOwner = true;
            this.nameControl.DatabaseChanged += new System.EventHandler(this.nameControl_DatabaseChanged);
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
            // ViewEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.generalPage);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "ViewEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.generalPage});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.generalPage, 0);
            this.generalPage.ResumeLayout(false);
            this.generalPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teColumns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

          #endregion
    }
}
