using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.User {
	partial class UserEditPermissionControl {
		private System.ComponentModel.IContainer components = null;
		private GroupControl groupControl_user;
		private TextEdit textEdit_userName;
		private LabelControl labelControl1;
		private PermissionPickerControl permissionPickerControl_table;
		private XtraTabControl xtraTabControl1;
		private XtraTabPage xtraTabPage_user;
		private XtraTabPage xtraTabPage_tablePermission;
		private XtraTabPage xtraTabPage_viewPermission;
		private XtraTabPage xtraTabPage_proAndFunPermission;
		private XtraTabPage xtraTabPage_dbSpace;
		private PermissionPickerControl permissionPickerControl_view;
		private PermissionPickerControl permissionPickerControl_proNfuns;
		private PermissionPickerControl permissionPickerControl_dbspace;
		private XtraTabPage xtraTabPage_authority;
		private GridControl gridAuthorities;
		private GridView gridView1;
		private RepositoryItemCheckEdit riceSelect;
		private LabelControl labelControl2;
		private ComboBoxEdit cobObjectType;
		private PermissionPickerControl permissionPickerControl_dbspace1;
		private PermissionPickerControl permissionPickerControl_proNfuns1;
		private PermissionPickerControl permissionPickerControl_view1;

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			groupControl_user = new GroupControl();
			textEdit_userName = new TextEdit();
			labelControl1 = new LabelControl();
			permissionPickerControl_table = new PermissionPickerControl();
			xtraTabControl1 = new XtraTabControl();
			xtraTabPage_user = new XtraTabPage();
			xtraTabPage_tablePermission = new XtraTabPage();
			permissionPickerControl_dbspace1 = new PermissionPickerControl();
			permissionPickerControl_proNfuns1 = new PermissionPickerControl();
			permissionPickerControl_view1 = new PermissionPickerControl();
			labelControl2 = new LabelControl();
			cobObjectType = new ComboBoxEdit();
			xtraTabPage_viewPermission = new XtraTabPage();
			permissionPickerControl_view = new PermissionPickerControl();
			xtraTabPage_proAndFunPermission = new XtraTabPage();
			permissionPickerControl_proNfuns = new PermissionPickerControl();
			xtraTabPage_dbSpace = new XtraTabPage();
			permissionPickerControl_dbspace = new PermissionPickerControl();
			xtraTabPage_authority = new XtraTabPage();
			gridAuthorities = new GridControl();
			gridView1 = new GridView();
			riceSelect = new RepositoryItemCheckEdit();
			((System.ComponentModel.ISupportInitialize)groupControl_user).BeginInit();
			groupControl_user.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)textEdit_userName.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
			xtraTabControl1.SuspendLayout();
			xtraTabPage_user.SuspendLayout();
			xtraTabPage_tablePermission.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)cobObjectType.Properties).BeginInit();
			xtraTabPage_viewPermission.SuspendLayout();
			xtraTabPage_proAndFunPermission.SuspendLayout();
			xtraTabPage_dbSpace.SuspendLayout();
			xtraTabPage_authority.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridAuthorities).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
			((System.ComponentModel.ISupportInitialize)riceSelect).BeginInit();
			SuspendLayout();
			// 
			// groupControl_user
			// 
			groupControl_user.Controls.Add(textEdit_userName);
			groupControl_user.Controls.Add(labelControl1);
			groupControl_user.Dock = DockStyle.Top;
			helpTopicProvider.SetHelpFile(groupControl_user, "");
			helpTopicProvider.SetHelpTopic(groupControl_user, "");
			groupControl_user.Location = new Point(0, 0);
			groupControl_user.Name = "groupControl_user";
			groupControl_user.Size = new Size(547, 48);
			groupControl_user.TabIndex = 2;
			groupControl_user.Text = "User";
			// 
			// textEdit_userName
			// 
			textEdit_userName.Enabled = false;
			helpTopicProvider.SetHelpFile(textEdit_userName, "");
			helpTopicProvider.SetHelpTopic(textEdit_userName, "");
			textEdit_userName.Location = new Point(64, 25);
			textEdit_userName.Name = "textEdit_userName";
			textEdit_userName.Size = new Size(421, 20);
			textEdit_userName.TabIndex = 1;
			// 
			// labelControl1
			// 
			helpTopicProvider.SetHelpFile(labelControl1, "");
			helpTopicProvider.SetHelpTopic(labelControl1, "");
			labelControl1.Location = new Point(5, 30);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new Size(55, 13);
			labelControl1.TabIndex = 0;
			labelControl1.Text = "User name:";
			// 
			// permissionPickerControl_table
			// 
			permissionPickerControl_table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			helpTopicProvider.SetHelpFile(permissionPickerControl_table, "");
			helpTopicProvider.SetHelpTopic(permissionPickerControl_table, "");
			permissionPickerControl_table.Location = new Point(0, 34);
			permissionPickerControl_table.Name = "permissionPickerControl_table";
			permissionPickerControl_table.Size = new Size(547, 290);
			permissionPickerControl_table.SqlFetchGridControlPermissionFastTable = null;
			permissionPickerControl_table.TabIndex = 3;
			permissionPickerControl_table.SqlFetchGridControlNavigatorFocusedChanged += new FocusedRowChangedEventHandler(userPermissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// xtraTabControl1
			// 
			xtraTabControl1.Dock = DockStyle.Fill;
			helpTopicProvider.SetHelpFile(xtraTabControl1, "");
			helpTopicProvider.SetHelpTopic(xtraTabControl1, "");
			xtraTabControl1.Location = new Point(0, 0);
			xtraTabControl1.Name = "xtraTabControl1";
			xtraTabControl1.SelectedTabPage = xtraTabPage_user;
			xtraTabControl1.Size = new Size(553, 353);
			xtraTabControl1.TabIndex = 4;
			xtraTabControl1.TabPages.AddRange(new XtraTabPage[] {
				xtraTabPage_user,
				xtraTabPage_tablePermission,
				xtraTabPage_viewPermission,
				xtraTabPage_proAndFunPermission,
				xtraTabPage_dbSpace,
				xtraTabPage_authority});
			// 
			// xtraTabPage_user
			// 
			xtraTabPage_user.Controls.Add(groupControl_user);
			helpTopicProvider.SetHelpFile(xtraTabPage_user, "");
			helpTopicProvider.SetHelpTopic(xtraTabPage_user, "");
			xtraTabPage_user.Name = "xtraTabPage_user";
			xtraTabPage_user.PageVisible = false;
			xtraTabPage_user.Size = new Size(547, 325);
			xtraTabPage_user.Text = "User";
			// 
			// xtraTabPage_tablePermission
			// 
			xtraTabPage_tablePermission.Controls.Add(permissionPickerControl_dbspace1);
			xtraTabPage_tablePermission.Controls.Add(permissionPickerControl_proNfuns1);
			xtraTabPage_tablePermission.Controls.Add(permissionPickerControl_view1);
			xtraTabPage_tablePermission.Controls.Add(labelControl2);
			xtraTabPage_tablePermission.Controls.Add(cobObjectType);
			xtraTabPage_tablePermission.Controls.Add(permissionPickerControl_table);
			helpTopicProvider.SetHelpFile(xtraTabPage_tablePermission, "");
			helpTopicProvider.SetHelpTopic(xtraTabPage_tablePermission, "");
			xtraTabPage_tablePermission.Name = "xtraTabPage_tablePermission";
			xtraTabPage_tablePermission.Size = new Size(547, 325);
			xtraTabPage_tablePermission.Text = "Database Objects";
			// 
			// permissionPickerControl_dbspace1
			// 
			permissionPickerControl_dbspace1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			helpTopicProvider.SetHelpFile(permissionPickerControl_dbspace1, "");
			helpTopicProvider.SetHelpTopic(permissionPickerControl_dbspace1, "");
			permissionPickerControl_dbspace1.Location = new Point(0, 34);
			permissionPickerControl_dbspace1.Name = "permissionPickerControl_dbspace1";
			permissionPickerControl_dbspace1.Size = new Size(547, 290);
			permissionPickerControl_dbspace1.SqlFetchGridControlPermissionFastTable = null;
			permissionPickerControl_dbspace1.TabIndex = 8;
			permissionPickerControl_dbspace1.SqlFetchGridControlNavigatorFocusedChanged += new FocusedRowChangedEventHandler(permissionPickerControl_dbspace_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// permissionPickerControl_proNfuns1
			// 
			permissionPickerControl_proNfuns1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			helpTopicProvider.SetHelpFile(permissionPickerControl_proNfuns1, "");
			helpTopicProvider.SetHelpTopic(permissionPickerControl_proNfuns1, "");
			permissionPickerControl_proNfuns1.Location = new Point(0, 34);
			permissionPickerControl_proNfuns1.Name = "permissionPickerControl_proNfuns1";
			permissionPickerControl_proNfuns1.Size = new Size(547, 290);
			permissionPickerControl_proNfuns1.SqlFetchGridControlPermissionFastTable = null;
			permissionPickerControl_proNfuns1.TabIndex = 7;
			permissionPickerControl_proNfuns1.SqlFetchGridControlNavigatorFocusedChanged += new FocusedRowChangedEventHandler(permissionPickerControl_proNfuns_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// permissionPickerControl_view1
			// 
			permissionPickerControl_view1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			helpTopicProvider.SetHelpFile(permissionPickerControl_view1, "");
			helpTopicProvider.SetHelpTopic(permissionPickerControl_view1, "");
			permissionPickerControl_view1.Location = new Point(0, 34);
			permissionPickerControl_view1.Name = "permissionPickerControl_view1";
			permissionPickerControl_view1.Size = new Size(547, 290);
			permissionPickerControl_view1.SqlFetchGridControlPermissionFastTable = null;
			permissionPickerControl_view1.TabIndex = 6;
			permissionPickerControl_view1.SqlFetchGridControlNavigatorFocusedChanged += new FocusedRowChangedEventHandler(permissionPickerControl_view_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// labelControl2
			// 
			helpTopicProvider.SetHelpFile(labelControl2, "");
			helpTopicProvider.SetHelpTopic(labelControl2, "");
			labelControl2.Location = new Point(44, 11);
			labelControl2.Name = "labelControl2";
			labelControl2.Size = new Size(63, 13);
			labelControl2.TabIndex = 5;
			labelControl2.Text = "Object Type:";
			// 
			// cobObjectType
			// 
			helpTopicProvider.SetHelpFile(cobObjectType, "");
			helpTopicProvider.SetHelpTopic(cobObjectType, "");
			cobObjectType.Location = new Point(113, 8);
			cobObjectType.Name = "cobObjectType";
			cobObjectType.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			cobObjectType.Size = new Size(213, 20);
			cobObjectType.TabIndex = 4;
			cobObjectType.SelectedIndexChanged += new System.EventHandler(cobObjectType_SelectedIndexChanged);
			// 
			// xtraTabPage_viewPermission
			// 
			xtraTabPage_viewPermission.Controls.Add(permissionPickerControl_view);
			helpTopicProvider.SetHelpFile(xtraTabPage_viewPermission, "");
			helpTopicProvider.SetHelpTopic(xtraTabPage_viewPermission, "");
			xtraTabPage_viewPermission.Name = "xtraTabPage_viewPermission";
			xtraTabPage_viewPermission.PageVisible = false;
			xtraTabPage_viewPermission.Size = new Size(547, 325);
			xtraTabPage_viewPermission.Text = "View Permission";
			// 
			// permissionPickerControl_view
			// 
			permissionPickerControl_view.Dock = DockStyle.Fill;
			helpTopicProvider.SetHelpFile(permissionPickerControl_view, "");
			helpTopicProvider.SetHelpTopic(permissionPickerControl_view, "");
			permissionPickerControl_view.Location = new Point(0, 0);
			permissionPickerControl_view.Name = "permissionPickerControl_view";
			permissionPickerControl_view.Size = new Size(547, 325);
			permissionPickerControl_view.SqlFetchGridControlPermissionFastTable = null;
			permissionPickerControl_view.TabIndex = 4;
			permissionPickerControl_view.SqlFetchGridControlNavigatorFocusedChanged += new FocusedRowChangedEventHandler(permissionPickerControl_view_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// xtraTabPage_proAndFunPermission
			// 
			xtraTabPage_proAndFunPermission.Controls.Add(permissionPickerControl_proNfuns);
			helpTopicProvider.SetHelpFile(xtraTabPage_proAndFunPermission, "");
			helpTopicProvider.SetHelpTopic(xtraTabPage_proAndFunPermission, "");
			xtraTabPage_proAndFunPermission.Name = "xtraTabPage_proAndFunPermission";
			xtraTabPage_proAndFunPermission.PageVisible = false;
			xtraTabPage_proAndFunPermission.Size = new Size(547, 325);
			xtraTabPage_proAndFunPermission.Text = "Procedure & Function Permission";
			// 
			// permissionPickerControl_proNfuns
			// 
			permissionPickerControl_proNfuns.Dock = DockStyle.Fill;
			helpTopicProvider.SetHelpFile(permissionPickerControl_proNfuns, "");
			helpTopicProvider.SetHelpTopic(permissionPickerControl_proNfuns, "");
			permissionPickerControl_proNfuns.Location = new Point(0, 0);
			permissionPickerControl_proNfuns.Name = "permissionPickerControl_proNfuns";
			permissionPickerControl_proNfuns.Size = new Size(547, 325);
			permissionPickerControl_proNfuns.SqlFetchGridControlPermissionFastTable = null;
			permissionPickerControl_proNfuns.TabIndex = 5;
			permissionPickerControl_proNfuns.SqlFetchGridControlNavigatorFocusedChanged += new FocusedRowChangedEventHandler(permissionPickerControl_proNfuns_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// xtraTabPage_dbSpace
			// 
			xtraTabPage_dbSpace.Controls.Add(permissionPickerControl_dbspace);
			helpTopicProvider.SetHelpFile(xtraTabPage_dbSpace, "");
			helpTopicProvider.SetHelpTopic(xtraTabPage_dbSpace, "");
			xtraTabPage_dbSpace.Name = "xtraTabPage_dbSpace";
			xtraTabPage_dbSpace.PageVisible = false;
			xtraTabPage_dbSpace.Size = new Size(547, 325);
			xtraTabPage_dbSpace.Text = "DBSpace Permission";
			// 
			// permissionPickerControl_dbspace
			// 
			permissionPickerControl_dbspace.Dock = DockStyle.Fill;
			helpTopicProvider.SetHelpFile(permissionPickerControl_dbspace, "");
			helpTopicProvider.SetHelpTopic(permissionPickerControl_dbspace, "");
			permissionPickerControl_dbspace.Location = new Point(0, 0);
			permissionPickerControl_dbspace.Name = "permissionPickerControl_dbspace";
			permissionPickerControl_dbspace.Size = new Size(547, 325);
			permissionPickerControl_dbspace.SqlFetchGridControlPermissionFastTable = null;
			permissionPickerControl_dbspace.TabIndex = 5;
			permissionPickerControl_dbspace.SqlFetchGridControlNavigatorFocusedChanged += new FocusedRowChangedEventHandler(permissionPickerControl_dbspace_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// xtraTabPage_authority
			// 
			xtraTabPage_authority.Controls.Add(gridAuthorities);
			helpTopicProvider.SetHelpFile(xtraTabPage_authority, "");
			helpTopicProvider.SetHelpTopic(xtraTabPage_authority, "");
			xtraTabPage_authority.Name = "xtraTabPage_authority";
			xtraTabPage_authority.PageVisible = false;
			xtraTabPage_authority.Size = new Size(547, 325);
			xtraTabPage_authority.Text = "Authorities";
			// 
			// gridAuthorities
			// 
			gridAuthorities.Dock = DockStyle.Fill;
			helpTopicProvider.SetHelpFile(gridAuthorities, "");
			helpTopicProvider.SetHelpTopic(gridAuthorities, "");
			gridAuthorities.Location = new Point(0, 0);
			gridAuthorities.MainView = gridView1;
			gridAuthorities.Name = "gridAuthorities";
			gridAuthorities.RepositoryItems.AddRange(new RepositoryItem[] {
				riceSelect});
			gridAuthorities.Size = new Size(547, 325);
			gridAuthorities.TabIndex = 0;
			gridAuthorities.ViewCollection.AddRange(new BaseView[] {
				gridView1});
			// 
			// gridView1
			// 
			gridView1.GridControl = gridAuthorities;
			gridView1.Name = "gridView1";
			// 
			// riceSelect
			// 
			riceSelect.AutoHeight = false;
			riceSelect.Name = "riceSelect";
			// 
			// UserEditPermissionControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(xtraTabControl1);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "UserEditPermissionControl";
			Size = new Size(553, 353);
			((System.ComponentModel.ISupportInitialize)groupControl_user).EndInit();
			groupControl_user.ResumeLayout(false);
			groupControl_user.PerformLayout();
			((System.ComponentModel.ISupportInitialize)textEdit_userName.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
			xtraTabControl1.ResumeLayout(false);
			xtraTabPage_user.ResumeLayout(false);
			xtraTabPage_tablePermission.ResumeLayout(false);
			xtraTabPage_tablePermission.PerformLayout();
			((System.ComponentModel.ISupportInitialize)cobObjectType.Properties).EndInit();
			xtraTabPage_viewPermission.ResumeLayout(false);
			xtraTabPage_proAndFunPermission.ResumeLayout(false);
			xtraTabPage_dbSpace.ResumeLayout(false);
			xtraTabPage_authority.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridAuthorities).EndInit();
			((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
			((System.ComponentModel.ISupportInitialize)riceSelect).EndInit();
			ResumeLayout(false);
		}
	}
}
