/*
 * Builds a read-only SQL script for one server role from the current Trl and shows it in an
 * embedded editor. DataUpdated assembles the text in fixed sections (header, drop, create,
 * members, permissions) and reads the option check boxes to decide which sections appear. Any
 * check box change or splitter toggle calls DataUpdated again, so the script is rebuilt from
 * scratch each time. SaveOptions and LoadOptions copy part of the check box state to and from
 * _scriptSettings. CreateTrl and CreateControl plug the view into the object browser, reusing an
 * existing control when one is passed in.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Map;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using IConnection = Quest.Toad.Db.IConnection;
using DevExpress.XtraBars;
using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.Dov.ASE.ServerRole
{
    public partial class ServerRoleScriptViewControl : BaseScriptViewControl
    {

    	/// <summary>
    	/// Hands the designer-created editor to the base class, which works through this property
    	/// rather than the private field.
    	/// </summary>
    	protected override EditorControl EditorControl 
        {
			get {return _editorControl;}	
		}

        /// <summary>
        /// Runs when the editor's context menu is about to open and adds an "Open in Editor" item
        /// unless the freeware check passes.
        /// </summary>
        private void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            // add a menu item that opens the generated script in the code editor
            if (!MapValidation.IsSAPFreeware())
            {
                var sendInEditor = new BarButtonItem(_editorControl.BarManager, Global.GetString("Open in Editor"), 278);
                sendInEditor.ItemClick += itemSend_ItemClick;
                sendInEditor.PaintStyle = BarItemPaintStyle.CaptionInMenu;
                sendInEditor.Category = _editorControl.BarManager.Categories["Edit"];
                sendInEditor.Visibility = BarItemVisibility.Always;

                var l = _editorControl.PopupMenu.AddItem(sendInEditor);
                l.BeginGroup = true;
            }

            // Detaches itself after the first call, so the item is added once per control and not
            // on every popup; in freeware mode this also means no later popup adds it.
            _editorControl.BarManager.QueryShowPopupMenu -= BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// Writes a one-line banner with the object's type, name and the current time, so the time
        /// changes on every rebuild.
        /// </summary>
        protected void AppendHeaderScript(StringBuilder sb)
        {
            sb.AppendFormat("/****** Object: {0} [{1}] - Script Date: {2} ******/\n", Trl.Parser.Type, Trl.Parser.Schema, DateTime.Now);
        }

        /// <summary>
        /// Rebuilds the whole script into a StringBuilder and replaces the editor text at the end;
        /// when a needed connection is null the method returns before LoadString, so the editor
        /// keeps its earlier text.
        /// </summary>
        protected override void DataUpdated(object sender, EventArgs args)
        {
            base.DataUpdated(sender, args);
            
            this.cePrint.Enabled = this.ceCheckExists.Enabled = this.ceDrop.Enabled = true;

            var sb = new StringBuilder();

            #region  Header

            if (ceHeader.Checked)
            {
                AppendHeaderScript(sb);
            }
            #endregion

            #region Drop script

            // The switch to master and its batch terminator are written whether or not the drop
            // section is chosen, because the role statements that follow run in master.
            sb.AppendFormat("use master \n{0}\n", Trl.Connection.BatchTerminator);
            if (ceDrop.Checked)
            {
                if (this.Trl.Parser.Schema != null && this.Trl.Parser.Schema.Length > 0)
                {
                    sb.AppendFormat("/***** drop role {0} if exists *****/\n", Trl.Parser.Schema);
                    // The role name goes straight into the quoted literal here; only the member
                    // and permission queries further down use the escaped form.
                    sb.AppendFormat("if exists (select * from syssrvroles where name = '{0}')\nbegin\n\t", Trl.Parser.Schema);
                    sb.Append(Drop(_trl));
                }
                sb.AppendFormat("end\n{0}\n", Trl.Connection.BatchTerminator);
            }

            // The verify-drop block is emitted even when the drop box is unchecked, as long as
            // print statements are on.
            if (cePrint.Checked)
            {
                sb.AppendFormat("/***** verify drop role {0} *****/\n", Trl.Parser.Schema);
                sb.AppendFormat("if exists (select * from syssrvroles where name = '{0}') \n\t\tprint '*** FAILED DROPPING {1} {0} ***' \nelse \n\t\tprint '*** DROPPED {1} {0}***' \n{2}\n\n", Trl.Parser.Schema, Trl.Parser.Type, Trl.Connection.BatchTerminator);
            }
            #endregion

            #region Create script

            sb.AppendFormat("/***** create role {0} *****/\n", Trl.Parser.Schema);
            // With check-exists on, the create statement is wrapped in an if not exists ...
            // begin/end pair; the matching end is written after the optional password lines.
            if (ceCheckExists.Checked)
            {
                sb.AppendFormat("if not exists (select * from syssrvroles where name = '{0}')\nbegin\n\t", Trl.Parser.Schema);
            }
            sb.AppendLine(Source(_trl));
            if (cePassword.Checked)
            {
                // Adds placeholder clauses after the source text, with literal stars and "n" that
                // the user is expected to replace before running the script.
                sb.AppendLine($"     with passwd '{"******"}' /*Your Password*/");
                sb.AppendLine($"     ,passwd expiration {"n"} /*The number of days*/");
                sb.AppendLine($"     ,min passwd length {"n"} /*min passwd length*/");
                sb.AppendLine($"     ,max failed_logins {"n"} /*max failed_logins*/");
            }
            if (ceCheckExists.Checked)
            {
                sb.Append("end");
            }
            sb.AppendFormat("\n{0}\n\n", Trl.Connection.BatchTerminator);

            if (cePrint.Checked)
            {
                sb.AppendFormat("/***** verify create role {0} *****/\n", Trl.Parser.Schema);
                sb.AppendFormat("if exists (select * from syssrvroles where name = '{0}') \n\t\tprint '*** CREATED {1} {0} ***' \nelse \n\t\tprint '*** FAILED CREATING {1} {0} ***' \n{2}\n\n", Trl.Parser.Schema, this.Trl.Parser.Type, this.Trl.Connection.BatchTerminator);
            }
            #endregion

            // Doubles single quotes so the role name can sit inside a SQL string literal; for
            // example a'b becomes a''b.
            string quotedRoleName = (Trl.Parser.Schema ?? string.Empty).Replace("'", "''");

            #region ceMembers member
            if (ceMembers.Checked)
            {
                sb.AppendFormat("/***** Members of the role {0} *****/\n", Trl.Parser.Schema);

                IConnection conn = this.Trl.Connection;
                if (conn == null) return;

                FastTable members = new FastTable();
                string memberSql = @"select R.srid, R.name as RoleName, R.status as RoleStatus
,L.suid, L.status as LoginStatus, L.dbname, L.name as LoginName, L.fullname, L.srvname, so.crdate
from syssrvroles R inner join sysloginroles LR
on LR.srid = R.srid Inner join syslogins L
On L.suid = LR.suid left join master.dbo.sysobjects so on R.srid = so.id";

                // Switches the live connection to master before querying the system role and login
                // tables, since the joined tables live there.
                conn.Execute(string.Format($"use {"master"} "));
                // Fills members with one row per login holding the role, filtered by the escaped
                // role name; each row yields one grant role line.
                conn.Adapter(string.Format(memberSql + " where R.name = '{0}'", quotedRoleName)).Fill(members);

                if (members != null && members.Rows.Count > 0)
                {
                    for (int m = 0; m < members.Rows.Count; m++)
                    {
                        sb.AppendFormat("grant role {0} to {1}  \n", Trl.Parser.Schema, members.Rows[m]["LoginName"].ToString());
                    }
                    // The batch terminator is written only when at least one member was found, so
                    // an empty result leaves just the section banner.
                    sb.AppendFormat("{0}\n\n", Trl.Connection.BatchTerminator);
                }
            }
            #endregion

            #region CePermissions permissions
            if (cePermissions.Checked)
            {
                sb.AppendFormat("/***** Permissions of the role {0} *****/\n", Trl.Parser.Schema);

                IConnection conn = this.Trl.Connection;
                if (conn == null) return;

                FastTable databases = new FastTable();
                // Lists every database on the server; sp_helprotect is then run in each one
                // because it only reports protections in the current database.
                conn.Adapter(GlobalSql.SqlListAllDatabase.Version(conn, false).Sql.ToString()).Fill(databases);

                if (databases != null && databases.Rows.Count > 0)
                {
                    for (int d = 0; d < databases.Rows.Count; d++)
                    {
                        FastTable owners = new FastTable();
                    	// Changes the connection's current database, so after the loop it is left
                    	// in the last database listed.
                    	conn.Execute($"use {QuotedUtil.Quote(conn, databases.Rows[d]["name"].ToString(), true)}");
                        conn.Adapter($"exec sp_helprotect '{quotedRoleName}'").Fill(owners);

                        if (owners != null && owners.Rows.Count > 0)
                        {
							// A use line is emitted only for databases where the role has
							// protections, keeping databases without rows out of the script.
							sb.AppendFormat("use {0} \n{1}\n", QuotedUtil.Quote(conn, databases.Rows[d]["name"].ToString(), true), Trl.Connection.BatchTerminator);

                            for (int o = 0; o < owners.Rows.Count; o++)
                            {
                                // Rebuilds each protection row as text; for type Grant, action
                                // Select, object t1, column All and grantee r the line becomes
                                // "Grant Select  On t1  to r ".
                                sb.AppendFormat("{0} {1} ", owners.Rows[o]["type"].ToString(), owners.Rows[o]["action"].ToString());
                                if (owners.Rows[o]["object"].ToString().Trim().Length > 0)
                                {
                                    sb.AppendFormat(" On {0} ", owners.Rows[o]["object"].ToString());
                                }
                                // A column list is added only when the column value is not exactly
                                // "All"; an empty object skips the On clause.
                                if (owners.Rows[o]["column"].ToString().Trim() != "All")
                                {
                                    sb.AppendFormat(" ({0}) ", owners.Rows[o]["column"].ToString());
                                }
                                sb.AppendFormat(" to {0} ", owners.Rows[o]["grantee"].ToString());
                                sb.Append("\n");
                            }
                            sb.Append(Trl.Connection.BatchTerminator).AppendLine();
                        }
                    }
                }
            }
            #endregion

            _editorControl.LoadString(sb.ToString());
        }

        /// <summary>
        /// Persists the splitter state and five of the check boxes; the check-exists box is stored
        /// in IncludeGrants and the password box in IncludeExecutionMode, and LoadOptions reads the
        /// same pairs back, so both methods must change together.
        /// </summary>
        protected override void SaveOptions()
        {
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = ceHeader.Checked;
            _scriptSettings.IncludeDrop = ceDrop.Checked;
            _scriptSettings.IncludePrintStatements = cePrint.Checked;
            _scriptSettings.IncludeGrants = ceCheckExists.Checked;
            _scriptSettings.IncludeExecutionMode = cePassword.Checked;
        }

        protected override void LoadOptions()
        {
            if (_scriptSettings.OptionsExpanded)
            {
                collapsibleSplitter1.Expand();
            }
            else
            {
                collapsibleSplitter1.Collapse();
            }

            // Handlers are detached while the saved values are applied, so setting Checked does
            // not trigger a rebuild for each box.
            ceHeader.CheckedChanged -= scriptOptionsUpdate;
            ceDrop.CheckedChanged -= scriptOptionsUpdate;
            cePrint.CheckedChanged -= scriptOptionsUpdate;
            ceCheckExists.CheckedChanged -= scriptOptionsUpdate;
            cePassword.CheckedChanged -= scriptOptionsUpdate;

            ceHeader.Checked = _scriptSettings.IncludeHeader;
            ceDrop.Checked = _scriptSettings.IncludeDrop;
            cePrint.Checked = _scriptSettings.IncludePrintStatements;
            ceCheckExists.Checked = _scriptSettings.IncludeGrants;
            cePassword.Checked = _scriptSettings.IncludeExecutionMode;

            ceHeader.CheckedChanged += scriptOptionsUpdate;
            ceDrop.CheckedChanged += scriptOptionsUpdate;
            cePrint.CheckedChanged += scriptOptionsUpdate;
            ceCheckExists.CheckedChanged += scriptOptionsUpdate;
            cePassword.CheckedChanged += scriptOptionsUpdate;
        }

        /// <summary>
        /// Opens a new editor document holding the current script text and bound to the same
        /// connection as this view.
        /// </summary>
        private void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditorForm f = new EditorForm();
            f.ReceiveSql(_editorControl.Editor.Text);
            f.Connection = _trl.Connection;
            Global.MainForm.AddDocument(f);
        }

        /// <summary>
        /// Reuses oldControl when it is already this type, otherwise creates a new one; either way
        /// the Trl is reassigned.
        /// </summary>
        public static Control CreateControl(ITrl trl, Control oldControl)
        {
            ServerRoleScriptViewControl sc = oldControl as ServerRoleScriptViewControl;
            if (sc == null)
            {
                sc = new ServerRoleScriptViewControl();
            }

            sc.Trl = trl;

            return sc;
        }

        public static ITrl CreateTrl(ITrl showTrl, IConnection conn)
        {
            // Wraps the show Trl so that the browser can build this view through CreateControl.
            SybaseShowTrl st = new SybaseShowTrl(showTrl, conn, CreateControl, "SCRIPT");
            st.Name = Global.GetString("Script");
            return st;
        }

        public ServerRoleScriptViewControl()
        {
            InitializeComponent();
            // The document is made read-only as well as the control, so the generated script
            // cannot be edited in place.
            _editorControl.Editor.Document.ReadOnly = true;

            _editorControl.BarManager.QueryShowPopupMenu += BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// Any option change regenerates the full script with null event arguments.
        /// </summary>
        private void scriptOptionsUpdate(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

    }
}
