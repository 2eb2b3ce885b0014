namespace Quest.Toad.DimensionalBrowser
{
    partial class NumericOperatorRuleUC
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
            cmbOperator = new DevExpress.XtraEditors.ComboBoxEdit();
            lbland = new System.Windows.Forms.Label();
            multiBtnFirstValue = new MultiButtonEditableControl();
            multiBtnSecondValue = new MultiButtonEditableControl();
            ((System.ComponentModel.ISupportInitialize)cmbOperator.Properties).BeginInit();
            SuspendLayout();
            // 
            // cmbOperator
            // 
            cmbOperator.Location = new System.Drawing.Point(4, 1);
            cmbOperator.Margin = new System.Windows.Forms.Padding(4);
            cmbOperator.Name = "cmbOperator";
            cmbOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cmbOperator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbOperator.Size = new System.Drawing.Size(150, 22);
            cmbOperator.TabIndex = 36;
            cmbOperator.SelectedValueChanged += cmbOperator_SelectedValueChanged;
            // 
            // lbland
            // 
            lbland.AutoSize = true;
            lbland.Location = new System.Drawing.Point(321, 2);
            lbland.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lbland.Name = "lbland";
            lbland.Size = new System.Drawing.Size(32, 17);
            lbland.TabIndex = 39;
            lbland.Text = "and";
            lbland.Visible = false;
            // 
            // multiBtnFirstValue
            // 
            multiBtnFirstValue.AddHashToDates = false;
            multiBtnFirstValue.BtnDateEnabled = true;
            multiBtnFirstValue.BtnDateVisible = false;
            multiBtnFirstValue.BtnExpressionEnabled = true;
            multiBtnFirstValue.BtnExpressionVisible = false;
            multiBtnFirstValue.BtnGlobalEnabled = true;
            multiBtnFirstValue.BtnGlobalVisible = false;
            multiBtnFirstValue.BtnValueListEnabled = true;
            multiBtnFirstValue.BtnValueListVisible = true;
            multiBtnFirstValue.DateFormat = "dd-MMM-yyyy HH:mm:ss";
            multiBtnFirstValue.Location = new System.Drawing.Point(164, 1);
            multiBtnFirstValue.Margin = new System.Windows.Forms.Padding(5);
            multiBtnFirstValue.Name = "multiBtnFirstValue";
            multiBtnFirstValue.Size = new System.Drawing.Size(153, 25);
            multiBtnFirstValue.TabIndex = 40;
            multiBtnFirstValue.OnValueListButtonClicked += multiBtnFirstValue_OnValueListButtonClicked;
            multiBtnFirstValue.OnEditValueChanged += multiBtnFirstValue_OnEditValueChanged;
            // 
            // multiBtnSecondValue
            // 
            multiBtnSecondValue.AddHashToDates = false;
            multiBtnSecondValue.BtnDateEnabled = true;
            multiBtnSecondValue.BtnDateVisible = false;
            multiBtnSecondValue.BtnExpressionEnabled = true;
            multiBtnSecondValue.BtnExpressionVisible = false;
            multiBtnSecondValue.BtnGlobalEnabled = true;
            multiBtnSecondValue.BtnGlobalVisible = false;
            multiBtnSecondValue.BtnValueListEnabled = true;
            multiBtnSecondValue.BtnValueListVisible = true;
            multiBtnSecondValue.DateFormat = "dd-MMM-yyyy HH:mm:ss";
            multiBtnSecondValue.Location = new System.Drawing.Point(356, 1);
            multiBtnSecondValue.Margin = new System.Windows.Forms.Padding(5);
            multiBtnSecondValue.Name = "multiBtnSecondValue";
            multiBtnSecondValue.Size = new System.Drawing.Size(153, 25);
            multiBtnSecondValue.TabIndex = 41;
            multiBtnSecondValue.Visible = false;
            multiBtnSecondValue.OnValueListButtonClicked += multiBtnSecondValue_OnValueListButtonClicked;
            multiBtnSecondValue.OnEditValueChanged += multiBtnSecondValue_OnEditValueChanged;
            // 
            // NumericOperatorRuleUC
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(multiBtnSecondValue);
            Controls.Add(multiBtnFirstValue);
            Controls.Add(lbland);
            Controls.Add(cmbOperator);
            Margin = new System.Windows.Forms.Padding(4);
            Name = "NumericOperatorRuleUC";
            Size = new System.Drawing.Size(521, 31);
            Load += NumericOperatorRuleUC_Load;
            ((System.ComponentModel.ISupportInitialize)cmbOperator.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public DevExpress.XtraEditors.ComboBoxEdit cmbOperator;
        public System.Windows.Forms.Label lbland;
        private MultiButtonEditableControl multiBtnFirstValue;
        private MultiButtonEditableControl multiBtnSecondValue;
    }
}
