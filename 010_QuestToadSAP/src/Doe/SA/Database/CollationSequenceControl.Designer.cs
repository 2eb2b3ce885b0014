namespace Quest.Toad.SAP.Doe.SA.Database {
	using System;
	
	
	public partial class CollationSequenceControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#region Component Designer generated code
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

		private void InitializeComponent() {
			this.gridControl_collation = new DevExpress.XtraGrid.GridControl();
			this.gridView_collation = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn_name = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn_description = new DevExpress.XtraGrid.Columns.GridColumn();
			this.radioGroup_collation = new DevExpress.XtraEditors.RadioGroup();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_collation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView_collation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroup_collation.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl_collation
			// 
			this.gridControl_collation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl_collation.Enabled = false;
			this.helpTopicProvider.SetHelpFile(this.gridControl_collation, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControl_collation, "");
			this.gridControl_collation.Location = new System.Drawing.Point(0, 49);
			this.gridControl_collation.MainView = this.gridView_collation;
			this.gridControl_collation.Name = "gridControl_collation";
			this.gridControl_collation.Size = new System.Drawing.Size(563, 225);
			this.gridControl_collation.TabIndex = 3;
			this.gridControl_collation.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_collation});
			// 
			// gridView_collation
			// 
			this.gridView_collation.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_name,
            this.gridColumn_description});
			this.gridView_collation.GridControl = this.gridControl_collation;
			this.gridView_collation.Name = "gridView_collation";
			this.gridView_collation.OptionsBehavior.ReadOnly = true;
			// 
			// gridColumn_name
			// 
			this.gridColumn_name.Caption = "Name";
			this.gridColumn_name.FieldName = "name";
			this.gridColumn_name.Name = "gridColumn_name";
			this.gridColumn_name.Visible = true;
			this.gridColumn_name.VisibleIndex = 0;
			// 
			// gridColumn_description
			// 
			this.gridColumn_description.Caption = "Description";
			this.gridColumn_description.FieldName = "description";
			this.gridColumn_description.Name = "gridColumn_description";
			this.gridColumn_description.Visible = true;
			this.gridColumn_description.VisibleIndex = 1;
			this.gridColumn_description.Width = 482;
			// 
			// radioGroup_collation
			// 
			this.radioGroup_collation.Dock = System.Windows.Forms.DockStyle.Top;
			this.radioGroup_collation.EditValue = "ISO_BINENG";
			this.helpTopicProvider.SetHelpFile(this.radioGroup_collation, "");
			this.helpTopicProvider.SetHelpTopic(this.radioGroup_collation, "");
			this.radioGroup_collation.Location = new System.Drawing.Point(0, 0);
			this.radioGroup_collation.Name = "radioGroup_collation";
			this.radioGroup_collation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("ISO_BINENG", "Use the default collation: ISO_BINENG"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Use the following suppiled collation")});
			this.radioGroup_collation.Size = new System.Drawing.Size(563, 49);
			this.radioGroup_collation.TabIndex = 2;
			this.radioGroup_collation.SelectedIndexChanged += new System.EventHandler(this.radioGroup_collation_SelectedIndexChanged);
			// 
			// CollationSequenceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridControl_collation);
			this.Controls.Add(this.radioGroup_collation);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "CollationSequenceControl";
			this.Size = new System.Drawing.Size(563, 274);
			((System.ComponentModel.ISupportInitialize)(this.gridControl_collation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView_collation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroup_collation.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraGrid.GridControl gridControl_collation;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView_collation;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn_name;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn_description;
		private DevExpress.XtraEditors.RadioGroup radioGroup_collation;
	}
}
