using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
	partial class TrggerConditionsControl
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
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricbCondition = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcOperator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricbOperator = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.sbDelete = new DevExpress.XtraEditors.SimpleButton();
            this.sbAdd = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl1, "");
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricbCondition,
            this.ricbOperator});
            this.gridControl1.Size = new System.Drawing.Size(379, 289);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCondition,
            this.gcOperator,
            this.gcValue});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gcCondition
            // 
            this.gcCondition.Caption = "Condition";
            this.gcCondition.ColumnEdit = this.ricbCondition;
            this.gcCondition.FieldName = "condition";
            this.gcCondition.Name = "gcCondition";
            this.gcCondition.Visible = true;
            this.gcCondition.VisibleIndex = 0;
            // 
            // ricbCondition
            // 
            this.ricbCondition.AutoHeight = false;
            this.ricbCondition.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ricbCondition.Items.AddRange(new object[] {
            "Interval"});
            this.ricbCondition.Name = "ricbCondition";
            // 
            // gcOperator
            // 
            this.gcOperator.Caption = "Operator";
            this.gcOperator.ColumnEdit = this.ricbOperator;
            this.gcOperator.FieldName = "operator";
            this.gcOperator.Name = "gcOperator";
            this.gcOperator.Visible = true;
            this.gcOperator.VisibleIndex = 1;
            // 
            // ricbOperator
            // 
            this.ricbOperator.AutoHeight = false;
            this.ricbOperator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ricbOperator.Items.AddRange(new object[] {
            "=",
            "<>",
            "<",
            "<=",
            ">",
            ">="});
            this.ricbOperator.Name = "ricbOperator";
            // 
            // gcValue
            // 
            this.gcValue.Caption = "Value";
            this.gcValue.FieldName = "value";
            this.gcValue.Name = "gcValue";
            this.gcValue.Visible = true;
            this.gcValue.VisibleIndex = 2;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.sbDelete);
            this.panelControl1.Controls.Add(this.sbAdd);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(379, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(63, 289);
            this.panelControl1.TabIndex = 1;
            // 
            // sbDelete
            // 
            this.sbDelete.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.sbDelete, "");
            this.helpTopicProvider.SetHelpTopic(this.sbDelete, "");
            this.sbDelete.Location = new System.Drawing.Point(6, 68);
            this.sbDelete.Name = "sbDelete";
            this.sbDelete.Size = new System.Drawing.Size(50, 23);
            this.sbDelete.TabIndex = 1;
            this.sbDelete.Text = "Delete";
            this.sbDelete.Click += new System.EventHandler(this.sbDelete_Click);
            // 
            // sbAdd
            // 
            this.sbAdd.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.sbAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.sbAdd, "");
            this.sbAdd.Location = new System.Drawing.Point(6, 39);
            this.sbAdd.Name = "sbAdd";
            this.sbAdd.Size = new System.Drawing.Size(50, 23);
            this.sbAdd.TabIndex = 0;
            this.sbAdd.Text = "Add";
            this.sbAdd.Click += new System.EventHandler(this.sbAdd_Click);
            // 
            // TrggerConditionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TrggerConditionsControl";
            this.Size = new System.Drawing.Size(442, 289);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private PanelControl panelControl1;
		private SimpleButton sbAdd;
		private SimpleButton sbDelete;
		private DevExpress.XtraGrid.Columns.GridColumn gcCondition;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbCondition;
		private DevExpress.XtraGrid.Columns.GridColumn gcOperator;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbOperator;
		private DevExpress.XtraGrid.Columns.GridColumn gcValue;
	}
}
