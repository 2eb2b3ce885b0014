/*
 * Edits a Sybase ASE group on two pages: the group name, and a grid of users with a tick box for
 * membership. Initialize fills the grid. In alter mode it first loads the group's current members
 * into _currentMembers and ticks those rows. GetScript checks the name, then builds the SQL. On
 * create it makes the group and adds each ticked user. On alter it compares the ticks with
 * _currentMembers, so Initialize must run before GetScript.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Group;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Group
{
	public class GroupEditForm : SybaseBaseDoeForm
	{
		private IContainer components;

		private TextEdit groupEdit;

		private ToadLabel toadLabel1;

		private DoePageControl doeMembership;

		/// <summary>
		/// Names of the users who were in the group when the form opened in alter mode; these are
		/// the baseline for the alter comparison.
		/// </summary>
		private ArrayList _currentMembers = new ArrayList();

		private BaseGridControl userGrid;

		private LabelControl labelControl1;

		private DoePageControl doeGeneral;

		public GroupEditForm()
		{
			InitializeComponent();
			base.DatabaseType = Global.GetString("Group");
			// Hooked here so that GridView_ShowingEditor keeps every column except the tick box
			// read-only.
			userGrid.GridView.ShowingEditor += GridView_ShowingEditor;
		}

		private void CheckForErrors(ScriptInfo script)
		{
			if (string.IsNullOrEmpty(((Control)groupEdit).Text))
			{
				// The error points at the General page and the name box, so picking it in the
				// error list leads the user to the field.
				ScriptError error = new ScriptError(Global.GetString("Missing Group Name"), Global.GetString("You need to enter a group name"), doeGeneral, (Control)groupEdit, null);
				script.Errors.Add(error);
			}
		}

		protected override void Initialize()
		{
			if (IsAlter)
			{
				((Control)groupEdit).Text = Trl.Name;
				((Control)groupEdit).Enabled = false;
				// The first column of the members table holds the member's name, read as text.
				FastTable members = ((SybaseShowTrl)GroupMembersTab.CreateTrl((GroupTrl)(object)Trl, base.Connection)).FastTable;
				foreach (FastRow row in members.Rows)
				{
					_currentMembers.Add(((object)row[0]).ToString());
				}
			}
			else
			{
				((Control)groupEdit).Enabled = true;
			}
			// Column 0 is the tick box; it is added with an empty name and then renamed. GetScript
			// reads the tick from column 0 and the user name from column 1.
			FastTable users = new FastTable();
			users.Columns.Add("", typeof(bool));
			users.Columns[0].ColumnName = "select";
			users.Columns.Add("Name", typeof(string));
			users.Columns.Add("Type", typeof(string));
			UserListTrl userListTrl = new UserListTrl(Trl.Parser.Schema, Trl.Connection);
			foreach (ITrl userTrl in userListTrl.GetTrls())
			{
				// With no current members, every row ends up unticked either way.
				if (IsAlter && _currentMembers.Count > 0)
				{
					users.AddRowAccepted(_currentMembers.Contains(userTrl.Name), userTrl.Name, Global.GetString("User"));
				}
				else
				{
					users.AddRowAccepted(false, userTrl.Name, Global.GetString("User"));
				}
			}
			userGrid.DataSource = users;
			userGrid.GridView.BestFitColumns();
			userGrid.Editable = true;
		}

		protected override bool HandleType(ITrl trl)
		{
			return trl is GroupTrl;
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = new ScriptInfo();
			CheckForErrors(scriptInfo);
			NotificationInfo notificationInfo;
			if (IsAlter)
			{
				notificationInfo = new NotificationInfo(ObjectActivity.Alter, Trl);
			}
			else
			{
				notificationInfo = new NotificationInfo(ObjectActivity.Create, Trl);
			}
			// When validation fails, only the error comments are returned and no SQL is built.
			if (scriptInfo.Errors.Count > 0)
			{
				notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
				notificationInfo.Append("\n");
				notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
				scriptInfo.NotificationInfo.Add(notificationInfo);
				return scriptInfo;
			}
			AseSqlBuilder aseSqlBuilder = new AseSqlBuilder(Trl.Connection);
			aseSqlBuilder.Batch = true;
			aseSqlBuilder.Use(Trl.Parser.Schema);
			if (IsCreate)
			{
				aseSqlBuilder.CreateGroup(((Control)groupEdit).Text);
				FastTable users = (FastTable)userGrid.DataSource;
				foreach (FastRow row in users.Rows)
				{
					// A cell that does not parse as a bool leaves ticked false, so that row is
					// skipped.
					bool.TryParse(((object)row[0]).ToString(), out bool ticked);
					if (ticked)
					{
						aseSqlBuilder.ChangeGroup(((Control)groupEdit).Text, ((object)row[1]).ToString());
					}
				}
			}
			else if (IsAlter)
			{
				FastTable users = (FastTable)userGrid.DataSource;
				// The changes go into a separate builder so that "no changes" can be told apart
				// from a script that holds only the Use prefix.
				AseSqlBuilder membershipBuilder = new AseSqlBuilder(Trl.Connection);
				membershipBuilder.Batch = true;
				foreach (FastRow row in users.Rows)
				{
					bool.TryParse(((object)row[0]).ToString(), out bool ticked);
					// Example: members {a, b} and ticked {b, c} give c moved into this group and a
					// moved to "public"; b is left unchanged.
					if (ticked && !_currentMembers.Contains(((object)row[1]).ToString()))
					{
						membershipBuilder.ChangeGroup(((Control)groupEdit).Text, ((object)row[1]).ToString());
					}
					if (!ticked && _currentMembers.Contains(((object)row[1]).ToString()))
					{
						membershipBuilder.ChangeGroup("public", ((object)row[1]).ToString());
					}
				}
				if (string.IsNullOrEmpty(membershipBuilder.ToString()))
				{
					notificationInfo.Append(Global.GetString("-- No changes detected"));
					scriptInfo.NotificationInfo.Add(notificationInfo);
					return scriptInfo;
				}
				aseSqlBuilder.Append(membershipBuilder.ToString());
			}
			notificationInfo.Append(aseSqlBuilder.ToString());
			scriptInfo.NotificationInfo.Add(notificationInfo);
			return scriptInfo;
		}

		private void GridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			// AbsoluteIndex 0 is the tick box, so the editor is cancelled on every other column.
			e.Cancel = userGrid.GridView.FocusedColumn.AbsoluteIndex > 0;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupEditForm));
			this.groupEdit = new DevExpress.XtraEditors.TextEdit();
			this.toadLabel1 = new Quest.Toad.Controls.ToadLabel();
			this.doeMembership = new Quest.Toad.Doe.Base.DoePageControl();
			this.userGrid = new Quest.Toad.SAP.Controls.BaseGridControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			((System.ComponentModel.ISupportInitialize)this.groupEdit.Properties).BeginInit();
			this.doeMembership.SuspendLayout();
			this.doeGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			this.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			resources.ApplyResources(this.groupEdit, "groupEdit");
			this.helpTopicProvider.SetHelpFile(this.groupEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.groupEdit, "");
			this.groupEdit.Name = "groupEdit";
			resources.ApplyResources(this.toadLabel1, "toadLabel1");
			this.globalImageListManager.SetGlobalImages(this.toadLabel1, null);
			this.helpTopicProvider.SetHelpFile(this.toadLabel1, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel1, "");
			this.toadLabel1.Name = "toadLabel1";
			this.doeMembership.Controls.Add(this.userGrid);
			this.doeMembership.Controls.Add(this.labelControl1);
			this.doeMembership.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doeMembership, "");
			this.helpTopicProvider.SetHelpTopic(this.doeMembership, "");
			this.doeMembership.ImageIndex = 44;
			resources.ApplyResources(this.doeMembership, "doeMembership");
			this.doeMembership.Name = "doeMembership";
			this.doeMembership.ShowLabel = false;
			this.doeMembership.ShowPage = true;
			this.userGrid.AllowCardView = false;
			this.userGrid.AllowDataHistogram = false;
			this.userGrid.AllowDeleteRow = false;
			this.userGrid.AllowInsertRow = false;
			this.userGrid.AllowSendToVisualization = true;
			resources.ApplyResources(this.userGrid, "userGrid");
			this.userGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.userGrid.ConfirmationRowDeletion = false;
			this.userGrid.Connection = null;
			this.userGrid.Editable = false;
			this.helpTopicProvider.SetHelpFile(this.userGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.userGrid, "");
			this.userGrid.Name = "userGrid";
			this.userGrid.ResetPropertyEditableOnThis = null;
			this.userGrid.ShowContextMenu = false;
			this.userGrid.ShowNavigatorPanelEditButtons = true;
			this.userGrid.UseEmbeddedNavigator = false;
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			this.doeGeneral.Controls.Add(this.toadLabel1);
			this.doeGeneral.Controls.Add(this.groupEdit);
			this.doeGeneral.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
			this.doeGeneral.ImageIndex = 44;
			resources.ApplyResources(this.doeGeneral, "doeGeneral");
			this.doeGeneral.Name = "doeGeneral";
			this.doeGeneral.ShowLabel = false;
			this.doeGeneral.ShowPage = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doeGeneral);
			this.Controls.Add(this.doeMembership);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "GroupEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] { this.doeGeneral, this.doeMembership });
			this.ShowSqlPage = true;
			this.Controls.SetChildIndex(this.doeMembership, 0);
			this.Controls.SetChildIndex(this.doeGeneral, 0);
			((System.ComponentModel.ISupportInitialize)this.groupEdit.Properties).EndInit();
			this.doeMembership.ResumeLayout(false);
			this.doeMembership.PerformLayout();
			this.doeGeneral.ResumeLayout(false);
			this.doeGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			this.ResumeLayout(false);
		}
	}
}
