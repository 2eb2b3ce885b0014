/*
 * Serves as the ASE object editor dialog for views. Initialize fills a name/database/owner control
 * and a SQL editor from Trl, cutting the stored source down to its select part and keeping a copy
 * with spaces and line feeds removed. GetScript validates the input, compares the edited text with
 * that copy to report "no changes", and otherwise builds a use/create-view batch through
 * AseSqlBuilder. For alters, GrantStatement rebuilds grant statements from the view's permission
 * rows using GetGrantScript and GetPermission. The static AlterInEditor handler instead opens a
 * drop-and-recreate script in a new SQL editor document.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Runtime.Remoting;
using System.Windows.Forms;

using System.ComponentModel;
using System.Collections.Generic;

using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Gui;
using Quest.Toad.Formatting;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Notification;
using Quest.Toad.Editor;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE;
using Quest.Toad.SAP.Trl.ASE.View;
using System.CodeDom.Compiler;
using Quest.Toad.Enums;
using Quest.Toad.Connect;

using Quest.Toad.SAP.Trl.ASE.Cache;
namespace Quest.Toad.SAP.Doe.ASE.View
{
    /// <summary>
    /// Dialog for editing view objects.
    /// </summary>
    public sealed class ViewEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// The components
        /// </summary>
        System.ComponentModel.IContainer components;
        /// <summary>
        /// The form's general page holding the label, name control and editor; CheckForErrors names
        /// it as the page to show for each error.
        /// </summary>
        private DoePageControl generalPage;
        /// <summary>
        /// The view source edit
        /// </summary>
        private EditorControl viewEditControl;
        /// <summary>
        /// The query label
        /// </summary>
        private Quest.Toad.Controls.ToadLabel queryLabel;
        /// <summary>
        /// Supplies the view's name, owner and database; it is disabled in alter mode.
        /// </summary>
        private Quest.Toad.SAP.Doe.ASE.Controls.NameDatabaseOwnerControl nameControl;
        /// <summary>
        /// Formatted view text with every space and line feed removed, captured in Initialize for
        /// alter and create-like. GetScript strips the edited text the same way and compares the
        /// two. It stays null for a plain create, which skips that comparison.
        /// </summary>
        string _originalSQL;
        /// <summary>
        /// Sets DatabaseType to the localized "View" string.
        /// </summary>
        public ViewEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("View");
        }

        /// <summary>
        /// Replaces the editor text as given, without formatting it and without touching
        /// _originalSQL, so GetScript still compares against the text captured in Initialize.
        /// </summary>
        public void SetViewSourceScript(string viewSourceScript)
        {
            viewEditControl.Editor.Text = viewSourceScript;
        }

        /// <summary>
        /// Menu handler: for each object behind the clicked action that implements ITrlSource,
        /// builds a batch that drops the view and re-runs its stored source, then opens it in a new
        /// editor document. Objects without source are skipped, one editor opens per qualifying
        /// object, and nothing happens when the item has no action entry.
        /// </summary>
        public static void AlterInEditor(object sender, ItemClickEventArgs e)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null)
            {
                ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
                foreach (ITrl trl in trls)
                {
                    if (trl is ITrlSource)
                    {
                        string source = ((ITrlSource)trl).Source;
                        AseSqlBuilder sql = new AseSqlBuilder(trl.Connection);
                        sql.Batch = true;
                        // The use statement comes first so the drop and the re-create both run in
                        // the view's own database. The trimmed source is followed by the batch
                        // terminator line.
                        sql.Use(trl.Parser.Schema).DropView(trl).AppendLine(source.Trim()).AppendLine(trl.Connection.BatchTerminator);
                        EditorForm form = new Quest.Toad.Editor.EditorForm();
                        form.ReceiveSql(sql.ToString());
                        // When no connection can be resolved from the event, the editor keeps
                        // whatever connection it already has.
                        IConnection parentConnection = ActionsRenderer.ResolveConnection(e);
                        if (parentConnection != null)
                        {
                            form.Connection = parentConnection;
                        }
                        Quest.Toad.Util.Global.MainForm.AddDocument(form);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one ScriptError per problem, each pointing at the page and control to focus, and
        /// never stops early. GetScript decides what to do from the error count.
        /// </summary>
        void CheckForErrors(Quest.Toad.Doe.ScriptInfo script)
        {
            if (string.IsNullOrEmpty(this.nameControl.ObjectName))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing View Name"), Global.GetString("You need to enter a view name"), generalPage, nameControl.NameControl, null);
                script.Errors.Add(error);
            }
            if (string.IsNullOrEmpty(this.viewEditControl.Editor.Text))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Select Statement"), Global.GetString("You need to enter a select statement"), generalPage, viewEditControl, null);
                script.Errors.Add(error);
            }

            // A create-like copy must differ in at least one of name, database (Parser.Schema) or
            // owner (Parser.Extra[0]). For example, copying dbo.v1 in db1 back to v1, owner dbo,
            // database db1 adds this error. Initialize blanks the name for create-like, so this
            // fires only if the same name is typed again.
            if (IsCreateLike && Trl.Name.Equals(this.nameControl.ObjectName) && Trl.Parser.Schema.Equals(this.nameControl.ObjectSchema)
                && Trl.Parser.Extra[0].Equals(this.nameControl.ObjectOwner))
            {
                ScriptError error = new ScriptError(Global.GetString("Change object name"), Global.GetString("Create like requires a change to the object name, owner name or database."), generalPage, nameControl.NameControl, null);
                script.Errors.Add(error);
            }
        }

        /// <summary>
        /// Initializes the editor from the current object.
        /// </summary>
        protected override void Initialize()
        {
            // The name control gets Trl before its fields are set below.
            nameControl.Trl = Trl;

            viewEditControl.Connection = Trl.Connection;
            // The editor works against the object's database from the start;
            // nameControl_DatabaseChanged updates it later.
            viewEditControl.SelectedDatabase = Trl.Parser.Schema;
            if (IsAlter || IsCreateLike)
            {
                nameControl.ObjectName = Trl.Name;
                // The owner is read from the first entry of Parser.Extra.
                nameControl.ObjectOwner = Trl.Parser.Extra[0];

                if (Trl is ITrlSource)
                {
                    string _sourceSQL = ((ITrlSource)Trl).Source;
                    // Keeps the source from the first case-insensitive "select" onward, so "create
                    // view v as select a from t" becomes "select a from t". If no "select" is
                    // found, the whole source is kept.
                    int pos = _sourceSQL.IndexOf("select", StringComparison.InvariantCultureIgnoreCase);
                    if (pos >= 0)
                    {
                        _sourceSQL = _sourceSQL.Substring(pos, _sourceSQL.Length - pos);
                    }
                    // The text is formatted with the connection's parser and trimmed before
                    // display, so the baseline below is taken from formatted editor text.
                    viewEditControl.Editor.Text = SqlFormatter.FormatText(((Quest.Toad.Db.Connection)Connection).Parser, _sourceSQL).Trim();
                    if (!string.IsNullOrEmpty(viewEditControl.Editor.Text))
                    {
                        // Only spaces and line feeds are removed, so a plain re-wrap of the same
                        // text is not reported as a change.
                        _originalSQL = viewEditControl.Editor.Text.Replace(" ", "").Replace("\n", "").Trim();
                    }
                }
            }
            if (IsAlter)
            {
                // The name, owner and database cannot be edited when altering an existing view.
                nameControl.Enabled = false;
            }
            if (IsCreateLike)
            {
                // For create-like, the name is cleared after the owner and source have been
                // copied, so the user must enter a new name.
                nameControl.ObjectName = string.Empty;
            }
            // The base initialization runs only after the controls hold the object's values.
            base.Initialize();
        }


        /// <summary>
        /// Accepts only views on this form's own connection instance (a reference comparison) that
        /// have a non-empty object name.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            if (trl.Connection == Connection && trl.Parser.Type == "VIEW" && !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the data base script.
        /// </summary>
        /// <returns>
        /// script info
        /// </returns>
        public override Quest.Toad.Doe.ScriptInfo GetScript()
        {
            // Always returns a ScriptInfo with exactly one notification. That notification holds
            // either error comments, a "no changes" comment, or the generated SQL.
            ScriptInfo scriptInfo = new ScriptInfo();
            CheckForErrors(scriptInfo);
            NotificationInfo notification;
            // A new view does not exist yet, so its notification target is a Trl built from the
            // control values. Alter and create-like use the current Trl.
            if (IsCreate)
            {
                TrlParser parser = new TrlParser(Connection.TypeTrl);
                parser.Type = "VIEW";
                parser.Schema = nameControl.ObjectSchema;
                parser.Extra = new string[] { nameControl.ObjectOwner };
                // A dotted name is read as owner.name and overrides the owner control, so "sa.v1"
                // gives owner "sa" and object "v1". With more dots, only the first two parts are
                // used.
                string[] name = nameControl.ObjectName.Split('.');
                if (name.Length > 1)
                {
                    parser.Extra = new string[] { name[0] };
                    parser.DatabaseObject = name[1];
                }
                else
                {
                    parser.DatabaseObject = nameControl.ObjectName;
                }
                ITrl trl = TrlScheme.CreateTrl(parser.Trl, Connection);
                notification = new NotificationInfo(ObjectActivity.Added, trl);
            }
            else
            {
                notification = new NotificationInfo(ObjectActivity.Added, Trl);
            }
            // When there are errors, the script contains only comment lines and no SQL.
            if (scriptInfo.Errors.Count > 0)
            {
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                scriptInfo.NotificationInfo.Add(notification);
                return scriptInfo;
            }

            string newSQL = viewEditControl.Editor.Text.Replace(" ", "").Replace("\n", "").Trim();
            // The no-change check is skipped for create-like and when either text is empty. The
            // comparison is case-sensitive, so changing only letter case still produces a script.
            if (!IsCreateLike && !string.IsNullOrEmpty(_originalSQL) && !string.IsNullOrEmpty(newSQL) && string.Compare(_originalSQL, newSQL, false) == 0)
            {
                notification.Append(Global.GetString("-- No changes detected"));
                scriptInfo.NotificationInfo.Add(notification);
                return scriptInfo;
            }

            AseSqlBuilder sql = new AseSqlBuilder(Connection);
            sql.Batch = true;
            // Only SybaseProvider connections get a use line for the database picked in the name
            // control.
            if (Connection.Provider is SybaseProvider)
            {
                sql.Use(nameControl.SchemaControl.Text);
            }
            // The full editor text goes to the builder, not the stripped copy, along with the
            // IsAlter flag.
            sql.CreateView(nameControl.ObjectOwner, nameControl.ObjectName, viewEditControl.Editor.Text, IsAlter);
            if (IsAlter)
            {
                // Grants are appended only when altering, after the view statement.
                sql.Append(GrantStatement(Trl));
            }
            notification.Append(sql.ToString());
            scriptInfo.NotificationInfo.Add(notification);
            return scriptInfo;
        }

        /// <summary>
        /// For a ViewTrl, reads the permission rows from ViewPermissions and tests each row against
        /// five permission names. The result starts with a "Grants" header line, or is empty when
        /// no grant was produced or trl is not a ViewTrl.
        /// </summary>
        public string GrantStatement(ITrl trl)
        {
            StringBuilder allGrantScript = new StringBuilder();
            if (trl is ViewTrl)
            {
                ITrl _viewPermission = ((ViewTrl)trl).ViewPermissions;
                // This cast requires ViewPermissions to be a SybaseShowTrlNoCache; any other type
                // throws InvalidCastException.
                FastTable dataTable = (((SybaseShowTrlNoCache)_viewPermission).FastTable);
                foreach (FastRow r in dataTable.Rows)
                {
                    // Every row is tried against all five names, and only names matching the row's
                    // action add text.
                    allGrantScript.Append(GetGrantScript("Select", 193, r));
                    allGrantScript.Append(GetGrantScript("Insert", 195, r));
                    allGrantScript.Append(GetGrantScript("Delete", 196, r));
                    allGrantScript.Append(GetGrantScript("Update", 197, r));
                    allGrantScript.Append(GetGrantScript("Decrypt", 353, r));
                    
                }
            }
            StringBuilder sql = new StringBuilder();
            if (!string.IsNullOrEmpty(allGrantScript.ToString()))
            {
                sql.AppendLine("/***** Grants *****/");
                sql.Append(allGrantScript.ToString());
            }
            return sql.ToString();
        }

        /// <summary>
        /// A row matches when its action parses to permissionID or equals permissionName ignoring
        /// case; a failed parse leaves actionID at 0. protecttype "0" or "with grant" adds "with
        /// grant option", "1" or "grant" gives a plain grant, and anything else gives nothing. When
        /// Trl is not a USER, the object comes from Trl and the grantee from the row's name. For a
        /// USER, owner, object, grantee and column all come from the row.
        /// </summary>
        private string GetGrantScript(string permissionName, int permissionID, FastRow row)
        {
            int actionID;
            int.TryParse(row["action"].ToString(), out actionID);
            StringBuilder grantScript = new StringBuilder();
            if (permissionID.Equals(actionID) || permissionName.Equals(row["action"].ToString(),StringComparison.InvariantCultureIgnoreCase))
            {
                if (row["protecttype"].ToString().Equals("0") || row["protecttype"].ToString().Equals("with grant"))
                {
                    if (!Trl.Parser.Type.Equals("USER"))
                    {

                        string _owner = Trl.Parser.Extra[0];
                        string _dbObject = Trl.Parser.DatabaseObject;
                        // Owner and object are quoted only when the connection's scheme says they
                        // need it.
                        _owner = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, _owner) ? Trl.Connection.Scheme.Quote(Trl.Connection, _owner, true) : _owner;
                        _dbObject = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, _dbObject) ? Trl.Connection.Scheme.Quote(Trl.Connection, _dbObject, true) : _dbObject;

                        // Placeholder {4} puts GetPermission's column list between the object and
                        // "to", e.g. "grant Select on dbo.v1 (a,b )  to joe with grant option",
                        // followed by a batch terminator line.
                        grantScript.AppendFormat("grant {0} on {1}.{2} {4} to {3} with grant option\n{5}\n", permissionName, 
                            _owner, _dbObject,
                            row["name"].ToString(), GetPermission(permissionName,row["name"].ToString()),Connection.BatchTerminator);
                    }
                    else
                    {
                        string _owner = row["owner"].ToString();
                        string _objectName = row["object_name"].ToString();
                        _owner = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, _owner) ? Trl.Connection.Scheme.Quote(Trl.Connection, _owner, true) : _owner;
                        _objectName = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, _objectName) ? Trl.Connection.Scheme.Quote(Trl.Connection, _objectName, true) : _objectName;
                        // A whole-object grant is written when the row has no column field or its
                        // column is "all" in any case. Otherwise the column goes in parentheses
                        // after the object.
                        if (!row.Table.Columns.Contains("column") || row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            grantScript.AppendFormat("grant {0} on {1}.{2} to {3} with grant option\n{4}\n", permissionName, _owner, _objectName,
                                row["grantee"].ToString(), Connection.BatchTerminator);
                        }
                        else
                        {
                            grantScript.AppendFormat("grant {0} on {1}.{2}({4}) to {3} with grant option\n{5}\n", permissionName, _owner, _objectName,
                                row["grantee"].ToString(), row["column"], Connection.BatchTerminator);
                        }
                    }

                }
                else if (row["protecttype"].ToString().Equals("1") || row["protecttype"].ToString().Equals("grant"))
                {
                    if (!Trl.Parser.Type.Equals("USER"))
                    {
                        string _owner = Trl.Parser.Extra[0];
                        string _dbObject = Trl.Parser.DatabaseObject;
                        _owner = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, _owner) ? Trl.Connection.Scheme.Quote(Trl.Connection, _owner, true) : _owner;
                        _dbObject = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, _dbObject) ? Trl.Connection.Scheme.Quote(Trl.Connection, _dbObject, true) : _dbObject;

                        grantScript.AppendFormat("grant {0} on {1}.{2} {4} to {3} \n{5}\n", permissionName, 
                            _owner, _dbObject,
                            row["name"].ToString(), GetPermission(permissionName, row["name"].ToString()), Connection.BatchTerminator);
                    }
                    else
                    {
                        string _owner = row["owner"].ToString();
                        string _objectName = row["object_name"].ToString();
                        _owner = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, _owner) ? Trl.Connection.Scheme.Quote(Trl.Connection, _owner, true) : _owner;
                        _objectName = Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, _objectName) ? Trl.Connection.Scheme.Quote(Trl.Connection, _objectName, true) : _objectName;
                        if (!row.Table.Columns.Contains("column") || (row.Table.Columns.Contains("column") && row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            grantScript.AppendFormat("grant {0} on {1}.{2} to {3}\n{4}\n", permissionName, _owner, _objectName,
                                row["grantee"].ToString(), Connection.BatchTerminator);
                        }
                        else
                        {
                            grantScript.AppendFormat("grant {0} on {1}.{2}({4}) to {3}\n{5}\n", permissionName, _owner, _objectName,
                                row["grantee"].ToString(), row["column"], Connection.BatchTerminator);
                        }
                    }

                }
            }
            return grantScript.ToString();
        }
        /// <summary>
        /// Only Select, Update, References and Decrypt (Decrypt ignoring case) are looked up. The
        /// permission query runs freshly for this object and user and collects each column whose
        /// action equals type exactly and whose column is not "All". The result has the form "(a,b
        /// ) ", or "" when nothing matches.
        /// </summary>
        public string GetPermission(string type, string user)
        {
            if (type == "Select" || type == "Update" || type == "References" || "Decrypt".Equals(type,StringComparison.InvariantCultureIgnoreCase))
            {
                SqlTrl trlTrigger = new SqlTrl(Trl.Location + "/PERMISSIONS", Trl.Connection);
                trlTrigger.Name = "Permissions";
                trlTrigger.Sql = InitSql.PermissionInfoForUserSql;
                // The owner-qualified name is passed only when Extra has more than one entry and
                // the first is non-empty; otherwise the bare view name is used.
                if (this.Trl.Parser.Extra != null && this.Trl.Parser.Extra.Length>1 && !string.IsNullOrEmpty(this.Trl.Parser.Extra[0]))
                {
                    trlTrigger.Parameters = new object[] { string.Format("{0}.{1}",Trl.Parser.Extra[0],Trl.Name), user };
                }
                else
                {
                    trlTrigger.Parameters = new object[] { Trl.Name, user };
                }
                
                // Invalidating the cache makes the Data read below run the query again instead of
                // reusing earlier rows.
                trlTrigger.InvalidateCache();
                StringBuilder colList = new StringBuilder();
                FastTable dataTable = trlTrigger.Data as FastTable;
                if (dataTable.Rows.Count == 0) return "";

                foreach (FastRow r in dataTable.Rows)
                {
                    if (!r["column"].ToString().Equals("All") && r["action"].ToString().Equals(type))
                    {
                        colList.Append(r["column"].ToString());
                        colList.Append(",");
                    }
                }
                string cols = colList.ToString();
                StringBuilder sql = new StringBuilder();
                if (!string.IsNullOrEmpty(cols))
                {
                    // The trailing comma is dropped, so columns a and b give "a,b," and then "(a,b
                    // ) ".
                    return sql.Append("(" + cols.Substring(0, cols.Length - 1) + " ) ").ToString();
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Keeps the editor's database in step with the database chosen in the name control.
        /// </summary>
        private void nameControl_DatabaseChanged(object sender, EventArgs e)
        {
            this.viewEditControl.SelectedDatabase = nameControl.SchemaControl.Text;
        }

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, wires the DatabaseChanged handler, adds generalPage to Pages and
        /// turns on the SQL page.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewEditForm));
            this.generalPage = new Quest.Toad.Doe.Base.DoePageControl();
            this.queryLabel = new Quest.Toad.Controls.ToadLabel();
            this.nameControl = new Quest.Toad.SAP.Doe.ASE.Controls.NameDatabaseOwnerControl();
            this.viewEditControl = new Quest.Toad.Editor.EditorControl();
            this.generalPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // generalPage
            // 
            this.globalImageListManager.SetGlobalImages(this.generalPage, null);
            this.generalPage.Controls.Add(this.queryLabel);
            this.generalPage.Controls.Add(this.nameControl);
            this.generalPage.Controls.Add(this.viewEditControl);
            this.generalPage.Description = null;
            this.helpTopicProvider.SetHelpFile(this.generalPage, "");
            this.helpTopicProvider.SetHelpTopic(this.generalPage, "");
            this.generalPage.ImageIndex = 44;

            resources.ApplyResources(this.generalPage, "generalPage");
            this.generalPage.Name = "generalPage";
            this.generalPage.ShowLabel = false;
            this.generalPage.ShowPage = true;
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
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
