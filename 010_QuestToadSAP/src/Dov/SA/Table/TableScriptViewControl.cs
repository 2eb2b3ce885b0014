/*
 * Builds and shows a read-only SQL script for one table: an optional header, an optional
 * conditional drop, the create statement taken from the table's stored source, optional comment
 * statements, and optional grants read from permission rows. CreateTrl wraps a show Trl in a
 * SybaseShowTrl whose control factory is CreateControl, which reuses an existing control when it
 * can. Every checkbox change or splitter toggle calls DataUpdated, which rebuilds the whole text
 * and replaces the editor contents. LoadOptions and SaveOptions copy the checkbox and splitter
 * state to and from _scriptSettings. The editor's context menu gains an "Open in Editor" item that
 * copies the script into a new editor document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Editor;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Grid;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Trl;
using System.Linq;
using Quest.Toad.Export;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.FastData;
using Quest.Toad.SAP.Trl.SA.Column;

namespace Quest.Toad.SAP.Dov.SA.Table
{
	public class TableScriptViewControl : BaseScriptViewControl
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.GroupControl scriptOptionsGroup;
        private DevExpress.XtraEditors.CheckEdit ceGrants;
        private DevExpress.XtraEditors.CheckEdit ceDrop;
        private DevExpress.XtraEditors.CheckEdit ceHeader;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private EditorControl _editorControl;
        private DevExpress.XtraEditors.CheckEdit ceComments;
        /// <summary>
        /// Hands the designer-created editor to the base class, which works through this property
        /// rather than the field.
        /// </summary>
        protected override EditorControl EditorControl => _editorControl;

        /// <summary>
        /// Runs on the first popup query only, because the handler unsubscribes itself at the end.
        /// In freeware mode it unsubscribes without adding anything, so the item is never added
        /// there.
        /// </summary>
        private void BarManager_QueryShowPopupMenu(object sender, DevExpress.XtraBars.QueryShowPopupMenuEventArgs e)
        {
            if (!Map.MapValidation.IsSAPFreeware())
            {
                DevExpress.XtraBars.BarButtonItem itemSend = new DevExpress.XtraBars.BarButtonItem(_editorControl.BarManager
                                                                                                   , Global.GetString("Open in Editor"), 278);
                itemSend.ItemClick        += itemSend_ItemClick;
                itemSend.PaintStyle       =  DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                itemSend.Category         =  _editorControl.BarManager.Categories["Edit"];
                itemSend.Visibility       =  DevExpress.XtraBars.BarItemVisibility.OnlyInRuntime;

                DevExpress.XtraBars.BarItemLink linkSend
                    = _editorControl.PopupMenu.AddItem(itemSend);
                // Starts a new group, so a separator is drawn above the item in the popup menu.
                linkSend.BeginGroup
                    = true;
            }

            _editorControl.BarManager.QueryShowPopupMenu -= BarManager_QueryShowPopupMenu;
        }


        /// <summary>
        /// Rebuilds the script from nothing on every call, in a fixed order: header, blank line,
        /// drop, create, comments, grants. Nothing from the previous text is kept, because
        /// LoadString at the end replaces it.
        /// </summary>
        protected override void DataUpdated(object sender, EventArgs args)
		{
			base.DataUpdated (sender, args);

            StringBuilder sb = new StringBuilder();

            if (ceHeader.Checked)
            {
                AppendHeaderScript(sb);
            }

            sb.AppendLine();

            // waitTable joins the raw names and appears only inside the banner comments. dropTable
            // quotes each part separately, and only when the connection's scheme says that name
            // needs quoting in SQL.
            var waitTable = $"{this.Trl.Parser.Extra[0]}.{this.Trl.Parser.DatabaseObject}";
            var dropTable = $"{(this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, this.Trl.Parser.Extra[0]) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, this.Trl.Parser.Extra[0], true) : this.Trl.Parser.Extra[0])}.{
                    (this.Trl.Connection.Scheme.NeedsQuoteInSql(this.Trl.Connection, this.Trl.Parser.DatabaseObject) ? this.Trl.Connection.Scheme.Quote(this.Trl.Connection, this.Trl.Parser.DatabaseObject, true) : this.Trl.Parser.DatabaseObject)}";
            if (ceDrop.Checked)
            {
                sb.AppendFormat("/***** drop table {0} if exists *****/\n", waitTable);
                // Single quotes are doubled so a name with an apostrophe stays a valid string
                // literal: O'Brien becomes 'O''Brien'. The drop runs only when systab has a row
                // whose table name and creator's user name match these two values.
                sb.AppendFormat(
                        "if exists (select * from systab where table_name = '{0}' and user_name(creator) = '{1}')\nbegin\n\t"
                      , this.Trl.Parser.DatabaseObject?.Replace("'", "''")
                      , this.Trl.Parser.Extra[0]?.Replace("'", "''"));
                sb.AppendFormat("\tdrop table {0}\n", dropTable);
                // The batch terminator after "end" ends the conditional drop as its own batch,
                // before the create statement.
                sb.AppendFormat("end\n{0}\n\n", this.Trl.Connection.BatchTerminator);
            }

            sb.AppendFormat("/***** create table {0} *****/\n", waitTable);
            // Both casts assume Trl is a SybaseShowTrl wrapping a TableTrl. Any other object
            // throws InvalidCastException here.
            var showTrl = (TableTrl) ((SybaseShowTrl) this.Trl).InternalTrl;
            sb.Append(showTrl.Source);
            if(ceComments.Checked)
            {
                sb.AppendLine();
                sb.AppendLine("/***** Comments *****/");
                SybaseTrlParser sybaseTable = new SybaseTrlParser(showTrl);

                // A table comment statement is written only when the stored comment is non-empty,
                // with its quotes doubled the same way as above.
                TableData tableDatas = sybaseTable.ExtraData<TableData>();
                if (!string.IsNullOrEmpty(tableDatas.Comments))
                {
                    sb.AppendLine($"comment on table {showTrl.Parser.Extra[0]}.{showTrl.Name} is '{tableDatas.Comments.Replace("'", "''")}'");
                }

                // Each column is parsed separately for its own ColumnData. Columns with no comment
                // produce no line.
                var columns = showTrl.GetColumnTrls();
                foreach (ColumnTrl columnTrl in columns)
                {
                SybaseTrlParser sybase = new SybaseTrlParser(columnTrl);
                ColumnData columnData = sybase.ExtraData<ColumnData>();
                if (!string.IsNullOrEmpty(columnData.Comments))
                {
                    sb.AppendLine($"comment on column {showTrl.Parser.Extra[0]}.{showTrl.Name}.{columnTrl.Name} is '{columnData.Comments.Replace("'", "''")}'");
                }
                }
            }
            if (ceGrants.Checked)
            {
                sb.AppendLine();
                sb.AppendLine("/***** Grants *****/");
                // The match on "TABLE" is exact and case-sensitive. For any other type only the
                // Grants heading is written.
                if(this.Trl.Parser.Type.Equals("TABLE"))
                {
                    SybaseShowTrl target = null;
                    target = ((TableTrl) ((SybaseShowTrl) this.Trl).InternalTrl).TableUserPermissions;
                    // Each name is the column to read in the permissions row and also the
                    // privilege keyword written into the grant, except "reference", which is
                    // written as "references".
                    List<String> permissions = new List<string> { "select", "insert", "delete", "update", "alter", "reference" };
                    // Each permissions row is one grantee and column scope, and can produce zero
                    // to six grant statements.
                    FastTable fastTable = target.FastTable;
                    foreach (FastRow fastRow in fastTable.Rows)
                    {                       
                        sb.Append(GetTableGrantScriptForSA(permissions, fastRow, true));
                    }   
                }
                
            }
            _editorControl.LoadString(sb.ToString());
		}

        /// <summary>
        /// Stores the current UI state so the next LoadOptions can restore it. The splitter being
        /// not collapsed is saved as expanded.
        /// </summary>
        protected override void SaveOptions()
        {
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = ceHeader.Checked;
            _scriptSettings.IncludeDrop = ceDrop.Checked;
            _scriptSettings.IncludeGrants = ceGrants.Checked;
            _scriptSettings.IncludeComments = ceComments.Checked;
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

            // The handlers are detached while the saved values are assigned; otherwise each
            // assignment that changes a box would rebuild the script, up to four times. They are
            // reattached afterwards so user clicks regenerate again.
            ceHeader.CheckedChanged -= scriptOptionsUpdate;
            ceDrop.CheckedChanged -= scriptOptionsUpdate;
            ceGrants.CheckedChanged -= scriptOptionsUpdate;
            ceComments.CheckedChanged -= scriptOptionsUpdate;

            ceHeader.Checked = _scriptSettings.IncludeHeader;
            ceDrop.Checked = _scriptSettings.IncludeDrop;
            ceGrants.Checked = _scriptSettings.IncludeGrants;
            ceComments.Checked = _scriptSettings.IncludeComments;

            ceHeader.CheckedChanged += scriptOptionsUpdate;
            ceDrop.CheckedChanged += scriptOptionsUpdate;
            ceGrants.CheckedChanged += scriptOptionsUpdate;
            ceComments.CheckedChanged += scriptOptionsUpdate;
        }

        /// <summary>
        /// For each permission name, the value "1" gives a plain grant, "2" gives a grant with
        /// grant option, and any other value gives nothing. A column_name of "all" in any case
        /// makes a table-level grant; any other value becomes a column list in parentheses. When
        /// hasOwner is false nothing is emitted. Example: select=2, column_name=ALL, grantee=u
        /// gives grant select on "owner"."t" to "u" with grant option, followed by the terminator
        /// line.
        /// </summary>
        private string GetTableGrantScriptForSA(List<String> tablePermissionNames, FastRow row, bool hasOwner)
        {
            StringBuilder script = new StringBuilder();

            foreach (String tablePermissionName in tablePermissionNames)
            {
                // The permission name is still used to read the row, so only the written keyword
                // changes.
                string privilegeKeyword = tablePermissionName == "reference" ? "references" : tablePermissionName;
                if (row[tablePermissionName].ToString().Equals("1"))
                {
                    if (hasOwner == true)
                    {
                        if (row["column_name"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            script.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" \n{4}\n"
                                , privilegeKeyword
                                , this.Trl.Parser.Extra[0]
                                , this.Trl.Parser.DatabaseObject
                                , row["grantee"].ToString(), this.Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            script.AppendFormat("grant {0}({4}) on \"{1}\".\"{2}\" to \"{3}\" \n{5}\n"
                                , privilegeKeyword
                                , this.Trl.Parser.Extra[0]
                                , this.Trl.Parser.DatabaseObject
                                , row["grantee"].ToString()
                                , row["column_name"].ToString(), this.Trl.Connection.BatchTerminator);
                        }
                    }

                }
                else if (row[tablePermissionName].ToString().Equals("2"))
                {
                    if(hasOwner == true)
                    {
                        if (row["column_name"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            script.AppendFormat("grant {0} on \"{1}\".\"{2}\" to \"{3}\" with grant option\n{4}\n"
                                , privilegeKeyword
                                , this.Trl.Parser.Extra[0]
                                , this.Trl.Parser.DatabaseObject
                                , row["grantee"].ToString(), this.Trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            script.AppendFormat("grant {0}({4}) on \"{1}\".\"{2}\" to \"{3}\" with grant option\n{5}\n"
                                , privilegeKeyword
                                , this.Trl.Parser.Extra[0]
                                , this.Trl.Parser.DatabaseObject
                                , row["grantee"].ToString()
                                , row["column_name"].ToString(), this.Trl.Connection.BatchTerminator);
                        }
                    }
                }
            }
            return script.ToString();
        }

        /// <summary>
        /// Opens a new editor document with the current script text and the same connection as this
        /// view.
        /// </summary>
        private void itemSend_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditorForm frm = new EditorForm();
            frm.ReceiveSql(_editorControl.Editor.Text);
            frm.Connection = _trl.Connection;
            Global.MainForm.AddDocument(frm);
        }

        /// <summary>
        /// Reuses oldControl when it is already a TableScriptViewControl, so the same control can
        /// be pointed at a different object. Otherwise a new control is created. Either way the Trl
        /// is replaced.
        /// </summary>
        public static Control CreateControl(ITrl trl, Control oldControl)
		{
			TableScriptViewControl ctl = oldControl as TableScriptViewControl ?? new TableScriptViewControl();
			ctl.Trl = trl;

			return ctl;
		}


		public static ITrl CreateTrl(ITrl showTrl, IConnection conn)
		{
			// The wrapper is tagged "SCRIPT" and gets the localized name "Script". CreateControl
			// is passed in so the wrapper can build or reuse this view.
			ITrl trl = new SybaseShowTrl(showTrl, conn, CreateControl, "SCRIPT"){Name = Global.GetString("Script")};
			return trl;
		}

		public TableScriptViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The script is for viewing only. Edits happen after "Open in Editor" copies the text
			// into a separate editor.
			_editorControl.Editor.Document.ReadOnly = true;
            _editorControl.BarManager.QueryShowPopupMenu += BarManager_QueryShowPopupMenu;
		}

        /// <summary>
        /// Every option checkbox routes here, so any toggle rebuilds the full script.
        /// </summary>
        private void scriptOptionsUpdate(object sender, System.EventArgs e)
        {
            DataUpdated(null, null);
        }

        /// <summary>
        /// Collapsing or expanding the options panel also rebuilds the script.
        /// </summary>
        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are disposed here. The child controls are released by
			// base.Dispose.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.scriptOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.ceGrants = new DevExpress.XtraEditors.CheckEdit();
            this.ceDrop = new DevExpress.XtraEditors.CheckEdit();
            this.ceHeader = new DevExpress.XtraEditors.CheckEdit();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this._editorControl = new Quest.Toad.Editor.EditorControl();
            this.ceComments = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceGrants.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceComments.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.AutoSize = true;
            this.panelControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.scriptOptionsGroup);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(632, 56);
            this.panelControl1.TabIndex = 3;
            // 
            // scriptOptionsGroup
            // 
            this.scriptOptionsGroup.Controls.Add(this.ceComments);
            this.scriptOptionsGroup.Controls.Add(this.ceGrants);
            this.scriptOptionsGroup.Controls.Add(this.ceDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.scriptOptionsGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Location = new System.Drawing.Point(0, 0);
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            this.scriptOptionsGroup.Size = new System.Drawing.Size(632, 56);
            this.scriptOptionsGroup.TabIndex = 0;
            this.scriptOptionsGroup.Text = "Script Options";
            // 
            // ceGrants
            // 
            this.helpTopicProvider.SetHelpFile(this.ceGrants, "");
            this.helpTopicProvider.SetHelpTopic(this.ceGrants, "");
            this.ceGrants.Location = new System.Drawing.Point(139, 24);
            this.ceGrants.Name = "ceGrants";
            this.ceGrants.Properties.Caption = "Grants";
            this.ceGrants.Size = new System.Drawing.Size(62, 19);
            this.ceGrants.TabIndex = 4;
            this.ceGrants.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceDrop
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDrop, "");
            this.ceDrop.Location = new System.Drawing.Point(77, 25);
            this.ceDrop.Name = "ceDrop";
            this.ceDrop.Properties.Caption = "Drop";
            this.ceDrop.Size = new System.Drawing.Size(56, 19);
            this.ceDrop.TabIndex = 1;
            this.ceDrop.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceHeader
            // 
            this.ceHeader.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
            this.ceHeader.Location = new System.Drawing.Point(5, 25);
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = "Header";
            this.ceHeader.Size = new System.Drawing.Size(66, 19);
            this.ceHeader.TabIndex = 0;
            this.ceHeader.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.panelControl1;
            this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 56);
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabIndex = 4;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.NET;
            this.collapsibleSplitter1.SplitterStateToggled += new System.EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
            // 
            // _editorControl
            // 
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            this._editorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Location = new System.Drawing.Point(0, 65);
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            this._editorControl.Size = new System.Drawing.Size(632, 328);
            this._editorControl.TabIndex = 5;
            // 
            // ceComments
            // 
            this.helpTopicProvider.SetHelpFile(this.ceComments, "");
            this.helpTopicProvider.SetHelpTopic(this.ceComments, "");
            this.ceComments.Location = new System.Drawing.Point(207, 25);
            this.ceComments.Name = "ceComments";
            this.ceComments.Properties.Caption = "Comments";
            this.ceComments.Size = new System.Drawing.Size(79, 19);
            this.ceComments.TabIndex = 5;
            this.ceComments.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // TableScriptViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableScriptViewControl";
            this.Size = new System.Drawing.Size(632, 393);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceGrants.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceComments.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}

	
}
