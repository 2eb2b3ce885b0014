namespace Quest.Toad.DimensionalBrowser
{
    partial class ExpressionEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.expPanel = new Quest.Toad.DimensionalBrowser.UnboundExpressionPanel();
            this.grdData = new DevExpress.XtraGrid.GridControl();
            this.grdvwData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.calColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.txtCalcName = new DevExpress.XtraEditors.TextEdit();
            this.lblSelectCalculation = new DevExpress.XtraEditors.LabelControl();
            this.lstCalculatedColumns = new DevExpress.XtraEditors.ListBoxControl();
            this.pnlLeft = new DevExpress.XtraEditors.PanelControl();
            this.btnNewCalculation = new DevExpress.XtraEditors.SimpleButton();
            this.pnlLeftTop = new DevExpress.XtraEditors.PanelControl();
            this.pnlRight = new DevExpress.XtraEditors.PanelControl();
            this.addExpressionButton = new DevExpress.XtraEditors.SimpleButton();
            this.pnlRightTopMiddle = new DevExpress.XtraEditors.PanelControl();
            this.pnlFormula = new DevExpress.XtraEditors.PanelControl();
            this.lblFormula = new DevExpress.XtraEditors.LabelControl();
            this.ExpressionMemoEdit1 = new System.Windows.Forms.TextBox();
            this.pnlRightTop = new DevExpress.XtraEditors.PanelControl();
            this.pnlFormulaLabel = new DevExpress.XtraEditors.PanelControl();
            this.btnDeleteCalculation = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.expPanel)).BeginInit();
            this.expPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalcName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstCalculatedColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLeft)).BeginInit();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLeftTop)).BeginInit();
            this.pnlLeftTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRight)).BeginInit();
            this.pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRightTopMiddle)).BeginInit();
            this.pnlRightTopMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFormula)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRightTop)).BeginInit();
            this.pnlRightTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFormulaLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // expPanel
            // 
            this.expPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.expPanel.Controls.Add(this.grdData);
            this.expPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.expPanel.Location = new System.Drawing.Point(0, 32);
            this.expPanel.Margin = new System.Windows.Forms.Padding(0);
            this.expPanel.Name = "expPanel";
            this.expPanel.Size = new System.Drawing.Size(687, 422);
            this.expPanel.TabIndex = 0;
            // 
            // grdData
            // 
            this.grdData.Location = new System.Drawing.Point(293, 70);
            this.grdData.MainView = this.grdvwData;
            this.grdData.Name = "grdData";
            this.grdData.Size = new System.Drawing.Size(216, 200);
            this.grdData.TabIndex = 1;
            this.grdData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdvwData});
            this.grdData.Visible = false;
            // 
            // grdvwData
            // 
            this.grdvwData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.calColumn});
            this.grdvwData.GridControl = this.grdData;
            this.grdvwData.Name = "grdvwData";
            // 
            // calColumn
            // 
            this.calColumn.Caption = "gridColumn1";
            this.calColumn.FieldName = "calColumn";
            this.calColumn.Name = "calColumn";
            this.calColumn.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.calColumn.Visible = true;
            this.calColumn.VisibleIndex = 0;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(14, 3);
            this.lblName.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(27, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Name";
            this.lblName.Visible = false;
            // 
            // txtCalcName
            // 
            this.txtCalcName.EditValue = "calculation1";
            this.txtCalcName.Location = new System.Drawing.Point(11, 21);
            this.txtCalcName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.txtCalcName.Name = "txtCalcName";
            this.txtCalcName.Properties.LookAndFeel.SkinName = "Money Twins";
            this.txtCalcName.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.txtCalcName.Size = new System.Drawing.Size(372, 20);
            this.txtCalcName.TabIndex = 2;
            this.txtCalcName.Visible = false;
            // 
            // lblSelectCalculation
            // 
            this.lblSelectCalculation.Location = new System.Drawing.Point(13, 7);
            this.lblSelectCalculation.Name = "lblSelectCalculation";
            this.lblSelectCalculation.Size = new System.Drawing.Size(91, 13);
            this.lblSelectCalculation.TabIndex = 4;
            this.lblSelectCalculation.Text = "Select a calculation";
            // 
            // lstCalculatedColumns
            // 
            this.lstCalculatedColumns.Location = new System.Drawing.Point(12, 26);
            this.lstCalculatedColumns.Name = "lstCalculatedColumns";
            this.lstCalculatedColumns.ShowToolTipForTrimmedText = DevExpress.Utils.DefaultBoolean.True;
            this.lstCalculatedColumns.Size = new System.Drawing.Size(259, 92);
            this.lstCalculatedColumns.TabIndex = 5;
            this.lstCalculatedColumns.SelectedIndexChanged += new System.EventHandler(this.lstCalculatedColumns_SelectedIndexChanged);
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.btnNewCalculation);
            this.pnlLeft.Controls.Add(this.pnlLeftTop);
            this.pnlLeft.Location = new System.Drawing.Point(0, -1);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(271, 155);
            this.pnlLeft.TabIndex = 6;
            this.pnlLeft.Visible = false;
            // 
            // btnNewCalculation
            // 
            this.btnNewCalculation.Location = new System.Drawing.Point(13, 128);
            this.btnNewCalculation.Name = "btnNewCalculation";
            this.btnNewCalculation.Size = new System.Drawing.Size(98, 23);
            this.btnNewCalculation.TabIndex = 1;
            this.btnNewCalculation.Text = "New Calculation";
            this.btnNewCalculation.Click += new System.EventHandler(this.btnNewCalculation_Click);
            // 
            // pnlLeftTop
            // 
            this.pnlLeftTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlLeftTop.Controls.Add(this.lblSelectCalculation);
            this.pnlLeftTop.Controls.Add(this.lstCalculatedColumns);
            this.pnlLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLeftTop.Location = new System.Drawing.Point(2, 2);
            this.pnlLeftTop.Name = "pnlLeftTop";
            this.pnlLeftTop.Size = new System.Drawing.Size(267, 121);
            this.pnlLeftTop.TabIndex = 0;
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.addExpressionButton);
            this.pnlRight.Controls.Add(this.pnlRightTopMiddle);
            this.pnlRight.Controls.Add(this.pnlRightTop);
            this.pnlRight.Location = new System.Drawing.Point(278, 3);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(406, 151);
            this.pnlRight.TabIndex = 7;
            // 
            // addExpressionButton
            // 
            this.addExpressionButton.Location = new System.Drawing.Point(113, 124);
            this.addExpressionButton.Name = "addExpressionButton";
            this.addExpressionButton.Size = new System.Drawing.Size(133, 22);
            this.addExpressionButton.TabIndex = 2;
            this.addExpressionButton.Text = "Add As Saved Expression";
            this.addExpressionButton.Click += new System.EventHandler(this.addGlobalButton_Click);
            // 
            // pnlRightTopMiddle
            // 
            this.pnlRightTopMiddle.Controls.Add(this.pnlFormula);
            this.pnlRightTopMiddle.Controls.Add(this.lblFormula);
            this.pnlRightTopMiddle.Controls.Add(this.ExpressionMemoEdit1);
            this.pnlRightTopMiddle.Location = new System.Drawing.Point(0, 45);
            this.pnlRightTopMiddle.Name = "pnlRightTopMiddle";
            this.pnlRightTopMiddle.Size = new System.Drawing.Size(403, 73);
            this.pnlRightTopMiddle.TabIndex = 1;
            // 
            // pnlFormula
            // 
            this.pnlFormula.Location = new System.Drawing.Point(11, 20);
            this.pnlFormula.Name = "pnlFormula";
            this.pnlFormula.Size = new System.Drawing.Size(372, 49);
            this.pnlFormula.TabIndex = 6;
            // 
            // lblFormula
            // 
            this.lblFormula.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblFormula.Location = new System.Drawing.Point(13, 5);
            this.lblFormula.Margin = new System.Windows.Forms.Padding(10, 5, 3, 3);
            this.lblFormula.Name = "lblFormula";
            this.lblFormula.Size = new System.Drawing.Size(38, 13);
            this.lblFormula.TabIndex = 5;
            this.lblFormula.Text = "Formula";
            // 
            // ExpressionMemoEdit1
            // 
            this.ExpressionMemoEdit1.Location = new System.Drawing.Point(11, 25);
            this.ExpressionMemoEdit1.Multiline = true;
            this.ExpressionMemoEdit1.Name = "ExpressionMemoEdit1";
            this.ExpressionMemoEdit1.Size = new System.Drawing.Size(369, 47);
            this.ExpressionMemoEdit1.TabIndex = 4;
            // 
            // pnlRightTop
            // 
            this.pnlRightTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRightTop.Controls.Add(this.lblName);
            this.pnlRightTop.Controls.Add(this.txtCalcName);
            this.pnlRightTop.Controls.Add(this.pnlFormulaLabel);
            this.pnlRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRightTop.Location = new System.Drawing.Point(2, 2);
            this.pnlRightTop.Name = "pnlRightTop";
            this.pnlRightTop.Size = new System.Drawing.Size(402, 43);
            this.pnlRightTop.TabIndex = 0;
            // 
            // pnlFormulaLabel
            // 
            this.pnlFormulaLabel.Location = new System.Drawing.Point(11, 41);
            this.pnlFormulaLabel.Name = "pnlFormulaLabel";
            this.pnlFormulaLabel.Size = new System.Drawing.Size(372, 20);
            this.pnlFormulaLabel.TabIndex = 7;
            // 
            // btnDeleteCalculation
            // 
            this.btnDeleteCalculation.Location = new System.Drawing.Point(289, 127);
            this.btnDeleteCalculation.Name = "btnDeleteCalculation";
            this.btnDeleteCalculation.Size = new System.Drawing.Size(96, 23);
            this.btnDeleteCalculation.TabIndex = 8;
            this.btnDeleteCalculation.Text = "Delete Calculation";
            this.btnDeleteCalculation.Visible = false;
            this.btnDeleteCalculation.Click += new System.EventHandler(this.btnDeleteCalculation_Click);
            // 
            // ExpressionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(687, 454);
            this.Controls.Add(this.btnDeleteCalculation);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.expPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExpressionEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calculations";
            this.Load += new System.EventHandler(this.ExpressionEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.expPanel)).EndInit();
            this.expPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvwData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalcName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstCalculatedColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLeft)).EndInit();
            this.pnlLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlLeftTop)).EndInit();
            this.pnlLeftTop.ResumeLayout(false);
            this.pnlLeftTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRight)).EndInit();
            this.pnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlRightTopMiddle)).EndInit();
            this.pnlRightTopMiddle.ResumeLayout(false);
            this.pnlRightTopMiddle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFormula)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRightTop)).EndInit();
            this.pnlRightTop.ResumeLayout(false);
            this.pnlRightTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFormulaLabel)).EndInit();
            this.ResumeLayout(false);

        }

        private UnboundExpressionPanel expPanel;
        private DevExpress.XtraGrid.GridControl grdData;
        private DevExpress.XtraGrid.Views.Grid.GridView grdvwData;
        private DevExpress.XtraGrid.Columns.GridColumn calColumn;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.TextEdit txtCalcName;
        private DevExpress.XtraEditors.LabelControl lblSelectCalculation;
        private DevExpress.XtraEditors.ListBoxControl lstCalculatedColumns;
        public DevExpress.XtraEditors.PanelControl pnlLeft;
        private DevExpress.XtraEditors.SimpleButton btnNewCalculation;
        private DevExpress.XtraEditors.PanelControl pnlLeftTop;
        public DevExpress.XtraEditors.PanelControl pnlRight;
        private DevExpress.XtraEditors.PanelControl pnlRightTopMiddle;
        private System.Windows.Forms.TextBox ExpressionMemoEdit1;
        private DevExpress.XtraEditors.PanelControl pnlRightTop;
        private DevExpress.XtraEditors.SimpleButton btnDeleteCalculation;
        private DevExpress.XtraEditors.LabelControl lblFormula;
        public DevExpress.XtraEditors.PanelControl pnlFormula;
        private DevExpress.XtraEditors.PanelControl pnlFormulaLabel;
        private DevExpress.XtraEditors.SimpleButton addExpressionButton;
    }
}
