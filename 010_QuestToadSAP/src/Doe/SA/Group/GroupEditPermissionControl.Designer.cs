using Quest.Toad.SAP.Doe.Base.Controls;
namespace Quest.Toad.SAP.Doe.SA.Group {
	partial class GroupEditPermissionControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupControl_user = new DevExpress.XtraEditors.GroupControl();
			this.teName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.permissionPickerControl_table = new Quest.Toad.SAP.Doe.Base.Controls.PermissionPickerControl();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage_user = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPage_tablePermission = new DevExpress.XtraTab.XtraTabPage();
			this.permissionPickerControl_dbspace1 = new PermissionPickerControl();
			this.permissionPickerControl_proNfuns1 = new PermissionPickerControl();
			this.permissionPickerControl_view1 = new PermissionPickerControl();
			this.cmbObjectsType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.xtraTabPage_viewPermission = new DevExpress.XtraTab.XtraTabPage();
			this.permissionPickerControl_view = new Quest.Toad.SAP.Doe.Base.Controls.PermissionPickerControl();
			this.xtraTabPage_proAndFunPermission = new DevExpress.XtraTab.XtraTabPage();
			this.permissionPickerControl_proNfuns = new Quest.Toad.SAP.Doe.Base.Controls.PermissionPickerControl();
			this.xtraTabPage_dbSpace = new DevExpress.XtraTab.XtraTabPage();
			this.permissionPickerControl_dbspace = new Quest.Toad.SAP.Doe.Base.Controls.PermissionPickerControl();
			((System.ComponentModel.ISupportInitialize)(this.groupControl_user)).BeginInit();
			this.groupControl_user.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.xtraTabPage_user.SuspendLayout();
			this.xtraTabPage_tablePermission.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbObjectsType.Properties)).BeginInit();
			this.xtraTabPage_viewPermission.SuspendLayout();
			this.xtraTabPage_proAndFunPermission.SuspendLayout();
			this.xtraTabPage_dbSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupControl_user
			// 
			this.groupControl_user.Controls.Add(this.teName);
			this.groupControl_user.Controls.Add(this.labelControl1);
			this.groupControl_user.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.groupControl_user, "");
			this.helpTopicProvider.SetHelpTopic(this.groupControl_user, "");
			this.groupControl_user.Location = new System.Drawing.Point(0, 0);
			this.groupControl_user.Name = "groupControl_user";
			this.groupControl_user.Size = new System.Drawing.Size(547, 48);
			this.groupControl_user.TabIndex = 2;
			this.groupControl_user.Text = "Group";
			// 
			// teName
			// 
			this.teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.teName.Enabled = false;
			this.helpTopicProvider.SetHelpFile(this.teName, "");
			this.helpTopicProvider.SetHelpTopic(this.teName, "");
			this.teName.Location = new System.Drawing.Point(42, 25);
			this.teName.Name = "teName";
			this.teName.Size = new System.Drawing.Size(502, 20);
			this.teName.TabIndex = 1;
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			this.labelControl1.Location = new System.Drawing.Point(5, 30);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(31, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Name:";
			// 
			// permissionPickerControl_table
			// 
			this.permissionPickerControl_table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.permissionPickerControl_table, "");
			this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl_table, "");
			this.permissionPickerControl_table.Location = new System.Drawing.Point(0, 34);
			this.permissionPickerControl_table.Name = "permissionPickerControl_table";
			this.permissionPickerControl_table.Size = new System.Drawing.Size(547, 290);
			this.permissionPickerControl_table.SqlFetchGridControlPermissionFastTable = null;
			this.permissionPickerControl_table.TabIndex = 3;
			this.permissionPickerControl_table.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.userPermissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
			this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.xtraTabPage_user;
			this.xtraTabControl1.Size = new System.Drawing.Size(553, 353);
			this.xtraTabControl1.TabIndex = 4;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage_user,
            this.xtraTabPage_tablePermission,
            this.xtraTabPage_viewPermission,
            this.xtraTabPage_proAndFunPermission,
            this.xtraTabPage_dbSpace});
			// 
			// xtraTabPage_user
			// 
			this.xtraTabPage_user.Controls.Add(this.groupControl_user);
			this.helpTopicProvider.SetHelpFile(this.xtraTabPage_user, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_user, "");
			this.xtraTabPage_user.Name = "xtraTabPage_user";
			this.xtraTabPage_user.PageVisible = false;
			this.xtraTabPage_user.Size = new System.Drawing.Size(547, 325);
			this.xtraTabPage_user.Text = "User";
			// 
			// xtraTabPage_tablePermission
			// 
			this.xtraTabPage_tablePermission.Controls.Add(this.permissionPickerControl_dbspace1);
			this.xtraTabPage_tablePermission.Controls.Add(this.permissionPickerControl_proNfuns1);
			this.xtraTabPage_tablePermission.Controls.Add(this.permissionPickerControl_view1);
			this.xtraTabPage_tablePermission.Controls.Add(this.cmbObjectsType);
			this.xtraTabPage_tablePermission.Controls.Add(this.labelControl2);
			this.xtraTabPage_tablePermission.Controls.Add(this.permissionPickerControl_table);
			this.helpTopicProvider.SetHelpFile(this.xtraTabPage_tablePermission, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_tablePermission, "");
			this.xtraTabPage_tablePermission.Name = "xtraTabPage_tablePermission";
			this.xtraTabPage_tablePermission.Size = new System.Drawing.Size(547, 325);
			this.xtraTabPage_tablePermission.Text = "Database Objects";
			// 
			// permissionPickerControl_dbspace1
			// 
			this.permissionPickerControl_dbspace1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.permissionPickerControl_dbspace1, "");
			this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl_dbspace1, "");
			this.permissionPickerControl_dbspace1.Location = new System.Drawing.Point(0, 34);
			this.permissionPickerControl_dbspace1.Name = "permissionPickerControl_dbspace1";
			this.permissionPickerControl_dbspace1.Size = new System.Drawing.Size(547, 290);
			this.permissionPickerControl_dbspace1.SqlFetchGridControlPermissionFastTable = null;
			this.permissionPickerControl_dbspace1.TabIndex = 8;
			this.permissionPickerControl_dbspace1.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.permissionPickerControl_dbspace_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// permissionPickerControl_proNfuns1
			// 
			this.permissionPickerControl_proNfuns1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.permissionPickerControl_proNfuns1, "");
			this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl_proNfuns1, "");
			this.permissionPickerControl_proNfuns1.Location = new System.Drawing.Point(0, 34);
			this.permissionPickerControl_proNfuns1.Name = "permissionPickerControl_proNfuns1";
			this.permissionPickerControl_proNfuns1.Size = new System.Drawing.Size(547, 290);
			this.permissionPickerControl_proNfuns1.SqlFetchGridControlPermissionFastTable = null;
			this.permissionPickerControl_proNfuns1.TabIndex = 7;
			this.permissionPickerControl_proNfuns1.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.permissionPickerControl_proNfuns_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// permissionPickerControl_view1
			// 
			this.permissionPickerControl_view1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.permissionPickerControl_view1, "");
			this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl_view1, "");
			this.permissionPickerControl_view1.Location = new System.Drawing.Point(0, 34);
			this.permissionPickerControl_view1.Name = "permissionPickerControl_view1";
			this.permissionPickerControl_view1.Size = new System.Drawing.Size(547, 290);
			this.permissionPickerControl_view1.SqlFetchGridControlPermissionFastTable = null;
			this.permissionPickerControl_view1.TabIndex = 6;
			this.permissionPickerControl_view1.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.permissionPickerControl_view_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// cmbObjectsType
			// 
			this.helpTopicProvider.SetHelpFile(this.cmbObjectsType, "");
			this.helpTopicProvider.SetHelpTopic(this.cmbObjectsType, "");
			this.cmbObjectsType.Location = new System.Drawing.Point(161, 8);
			this.cmbObjectsType.Name = "cmbObjectsType";
			this.cmbObjectsType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbObjectsType.Size = new System.Drawing.Size(211, 20);
			this.cmbObjectsType.TabIndex = 5;
			this.cmbObjectsType.SelectedIndexChanged += new System.EventHandler(this.cmbObjectsType_SelectedIndexChanged);
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			this.labelControl2.Location = new System.Drawing.Point(87, 11);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(68, 13);
			this.labelControl2.TabIndex = 4;
			this.labelControl2.Text = "Objects Type:";
			// 
			// xtraTabPage_viewPermission
			// 
			this.xtraTabPage_viewPermission.Controls.Add(this.permissionPickerControl_view);
			this.helpTopicProvider.SetHelpFile(this.xtraTabPage_viewPermission, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_viewPermission, "");
			this.xtraTabPage_viewPermission.Name = "xtraTabPage_viewPermission";
			this.xtraTabPage_viewPermission.PageVisible = false;
			this.xtraTabPage_viewPermission.Size = new System.Drawing.Size(547, 325);
			this.xtraTabPage_viewPermission.Text = "View Permission";
			// 
			// permissionPickerControl_view
			// 
			this.permissionPickerControl_view.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.permissionPickerControl_view, "");
			this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl_view, "");
			this.permissionPickerControl_view.Location = new System.Drawing.Point(0, 0);
			this.permissionPickerControl_view.Name = "permissionPickerControl_view";
			this.permissionPickerControl_view.Size = new System.Drawing.Size(547, 325);
			this.permissionPickerControl_view.SqlFetchGridControlPermissionFastTable = null;
			this.permissionPickerControl_view.TabIndex = 4;
			this.permissionPickerControl_view.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.permissionPickerControl_view_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// xtraTabPage_proAndFunPermission
			// 
			this.xtraTabPage_proAndFunPermission.Controls.Add(this.permissionPickerControl_proNfuns);
			this.helpTopicProvider.SetHelpFile(this.xtraTabPage_proAndFunPermission, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_proAndFunPermission, "");
			this.xtraTabPage_proAndFunPermission.Name = "xtraTabPage_proAndFunPermission";
			this.xtraTabPage_proAndFunPermission.PageVisible = false;
			this.xtraTabPage_proAndFunPermission.Size = new System.Drawing.Size(547, 325);
			this.xtraTabPage_proAndFunPermission.Text = "Procedure & Function Permission";
			// 
			// permissionPickerControl_proNfuns
			// 
			this.permissionPickerControl_proNfuns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.permissionPickerControl_proNfuns, "");
			this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl_proNfuns, "");
			this.permissionPickerControl_proNfuns.Location = new System.Drawing.Point(0, 0);
			this.permissionPickerControl_proNfuns.Name = "permissionPickerControl_proNfuns";
			this.permissionPickerControl_proNfuns.Size = new System.Drawing.Size(547, 325);
			this.permissionPickerControl_proNfuns.SqlFetchGridControlPermissionFastTable = null;
			this.permissionPickerControl_proNfuns.TabIndex = 5;
			this.permissionPickerControl_proNfuns.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.permissionPickerControl_proNfuns_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// xtraTabPage_dbSpace
			// 
			this.xtraTabPage_dbSpace.Controls.Add(this.permissionPickerControl_dbspace);
			this.helpTopicProvider.SetHelpFile(this.xtraTabPage_dbSpace, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_dbSpace, "");
			this.xtraTabPage_dbSpace.Name = "xtraTabPage_dbSpace";
			this.xtraTabPage_dbSpace.PageVisible = false;
			this.xtraTabPage_dbSpace.Size = new System.Drawing.Size(547, 325);
			this.xtraTabPage_dbSpace.Text = "DBSpace Permission";
			// 
			// permissionPickerControl_dbspace
			// 
			this.permissionPickerControl_dbspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.permissionPickerControl_dbspace, "");
			this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl_dbspace, "");
			this.permissionPickerControl_dbspace.Location = new System.Drawing.Point(0, 0);
			this.permissionPickerControl_dbspace.Name = "permissionPickerControl_dbspace";
			this.permissionPickerControl_dbspace.Size = new System.Drawing.Size(547, 325);
			this.permissionPickerControl_dbspace.SqlFetchGridControlPermissionFastTable = null;
			this.permissionPickerControl_dbspace.TabIndex = 5;
			this.permissionPickerControl_dbspace.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.permissionPickerControl_dbspace_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// GroupEditPermissionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.xtraTabControl1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "GroupEditPermissionControl";
			this.Size = new System.Drawing.Size(553, 353);
			((System.ComponentModel.ISupportInitialize)(this.groupControl_user)).EndInit();
			this.groupControl_user.ResumeLayout(false);
			this.groupControl_user.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.xtraTabPage_user.ResumeLayout(false);
			this.xtraTabPage_tablePermission.ResumeLayout(false);
			this.xtraTabPage_tablePermission.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbObjectsType.Properties)).EndInit();
			this.xtraTabPage_viewPermission.ResumeLayout(false);
			this.xtraTabPage_proAndFunPermission.ResumeLayout(false);
			this.xtraTabPage_dbSpace.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.GroupControl groupControl_user;
		private DevExpress.XtraEditors.TextEdit teName;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private PermissionPickerControl permissionPickerControl_table;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage_user;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage_tablePermission;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage_viewPermission;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage_proAndFunPermission;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage_dbSpace;
		private Toad.SAP.Doe.Base.Controls.PermissionPickerControl permissionPickerControl_view;
		private Toad.SAP.Doe.Base.Controls.PermissionPickerControl permissionPickerControl_proNfuns;
		private Toad.SAP.Doe.Base.Controls.PermissionPickerControl permissionPickerControl_dbspace;
		private DevExpress.XtraEditors.ComboBoxEdit cmbObjectsType;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private PermissionPickerControl permissionPickerControl_dbspace1;
		private PermissionPickerControl permissionPickerControl_proNfuns1;
		private PermissionPickerControl permissionPickerControl_view1;
	}
}
