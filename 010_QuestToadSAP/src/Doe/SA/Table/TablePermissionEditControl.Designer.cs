namespace Quest.Toad.SAP.Doe.SA.Table
{
	partial class TablePermissionEditControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.textEdit_tableOwner = new DevExpress.XtraEditors.TextEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.textEdit_tableName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.permissionPickerControl = new Quest.Toad.SAP.Doe.Base.Controls.PermissionPickerControl();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit_tableName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit_tableOwner.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.textEdit_tableOwner);
			this.groupControl1.Controls.Add(this.labelControl2);
			this.groupControl1.Controls.Add(this.textEdit_tableName);
			this.groupControl1.Controls.Add(this.labelControl1);
			this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
			this.groupControl1.Location = new System.Drawing.Point(0, 0);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(498, 53);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = "Table";
			// 
			// textEdit_tableOwner
			// 
			this.helpTopicProvider.SetHelpFile(this.textEdit_tableOwner, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit_tableOwner, "");
			this.textEdit_tableOwner.Location = new System.Drawing.Point(306, 27);
			this.textEdit_tableOwner.Name = "textEdit_tableOwner";
			this.textEdit_tableOwner.Properties.ReadOnly = true;
			this.textEdit_tableOwner.Size = new System.Drawing.Size(177, 21);
			this.textEdit_tableOwner.TabIndex = 3;
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			this.labelControl2.Location = new System.Drawing.Point(225, 29);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(75, 14);
			this.labelControl2.TabIndex = 2;
			this.labelControl2.Text = "Table Owner:";
			// 
			// textEdit_tableName
			// 
			this.helpTopicProvider.SetHelpFile(this.textEdit_tableName, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit_tableName, "");
			this.textEdit_tableName.Location = new System.Drawing.Point(80, 26);
			this.textEdit_tableName.Name = "textEdit_tableName";
			this.textEdit_tableName.Properties.ReadOnly = true;
			this.textEdit_tableName.Size = new System.Drawing.Size(139, 21);
			this.textEdit_tableName.TabIndex = 1;
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			this.labelControl1.Location = new System.Drawing.Point(5, 29);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(69, 14);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Table Name:";
			// 
			// permissionPickerControl
			// 
			this.permissionPickerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.permissionPickerControl, "");
			this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl, "");
			this.permissionPickerControl.Location = new System.Drawing.Point(0, 53);
			this.permissionPickerControl.Name = "permissionPickerControl";
			this.permissionPickerControl.SqlFetchGridControlPermissionFastTable = null;
			this.permissionPickerControl.Size = new System.Drawing.Size(498, 395);
			this.permissionPickerControl.TabIndex = 1;
			this.permissionPickerControl.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.permissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged);
			// 
			// TablePermissionEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.permissionPickerControl);
			this.Controls.Add(this.groupControl1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "TablePermissionEditControl";
			this.Size = new System.Drawing.Size(498, 448);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit_tableName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit_tableOwner.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.TextEdit textEdit_tableName;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private Quest.Toad.SAP.Doe.Base.Controls.PermissionPickerControl permissionPickerControl;
		private DevExpress.XtraEditors.TextEdit textEdit_tableOwner;
		private DevExpress.XtraEditors.LabelControl labelControl2;
	}
}
