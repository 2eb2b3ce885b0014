namespace Quest.Toad.DimensionalBrowser
{
    partial class NumericDateGroupUC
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
            this.rulePanel = new QuestPanel();
            this.txtGroupName = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ruleUC = new NumericOperatorRuleUC();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.rulePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGroupName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rulePanel
            // 
            this.rulePanel.AllowMove = false;
            this.rulePanel.AllowResizeBottom = false;
            this.rulePanel.AllowResizeBottomRH = false;
            this.rulePanel.AllowResizeLeft = false;
            this.rulePanel.AllowResizeRight = false;
            this.rulePanel.AllowResizeTop = false;
            this.rulePanel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.rulePanel.BackGroundColorDefault = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(247)))), ((int)(((byte)(248)))));
            this.rulePanel.BackGroundColorHover = System.Drawing.Color.LightGray;
            this.rulePanel.BackGroundColorSelected = System.Drawing.Color.LightGray;
            this.rulePanel.BorderColor = System.Drawing.Color.Transparent;
            this.rulePanel.BorderWidth = 0;
            this.rulePanel.Controls.Add(this.txtGroupName);
            this.rulePanel.Controls.Add(this.label2);
            this.rulePanel.Controls.Add(this.label1);
            this.rulePanel.Controls.Add(this.ruleUC);
            this.rulePanel.DoubledBuffer = false;
            this.rulePanel.EnableGlobalMouseEvents = false;
            this.rulePanel.Hovered = false;
            this.rulePanel.Image = null;
            this.rulePanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.rulePanel.Location = new System.Drawing.Point(-1, -1);
            this.rulePanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rulePanel.MinimumSize = new System.Drawing.Size(12, 12);
            this.rulePanel.Name = "rulePanel";
            this.rulePanel.OnDebugLogEvent = null;
            this.rulePanel.OnHoverChanged = null;
            this.rulePanel.OnSelectedChanged = null;
            this.rulePanel.ParentRecInflateX = 10;
            this.rulePanel.ParentRecInflateY = -10;
            this.rulePanel.ParentRecPadding = -1;
            this.rulePanel.RoundBottomLCorner = true;
            this.rulePanel.RoundBottomRCorner = true;
            this.rulePanel.RoundCornerRadius = 15;
            this.rulePanel.RoundTopLCorner = true;
            this.rulePanel.RoundTopRCorner = true;
            this.rulePanel.Selected = false;
            this.rulePanel.ShadowOffSet = 0;
            this.rulePanel.Size = new System.Drawing.Size(504, 64);
            this.rulePanel.TabIndex = 37;
            this.rulePanel.Text = "roundedPanel1";
            // 
            // txtGroupName
            // 
            this.txtGroupName.Location = new System.Drawing.Point(51, 36);
            this.txtGroupName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.txtGroupName.Properties.Appearance.Options.UseBackColor = true;
            this.txtGroupName.Properties.MaxLength = 100;
            this.txtGroupName.Properties.Leave += new System.EventHandler(this.txtGroupName_Properties_Leave);
            this.txtGroupName.Size = new System.Drawing.Size(449, 22);
            this.txtGroupName.TabIndex = 38;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(247)))), ((int)(((byte)(248)))));
            this.label2.Location = new System.Drawing.Point(3, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 17);
            this.label2.TabIndex = 37;
            this.label2.Text = "Label :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(247)))), ((int)(((byte)(248)))));
            this.label1.Location = new System.Drawing.Point(7, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 17);
            this.label1.TabIndex = 36;
            this.label1.Text = "Rule :";
            // 
            // ruleUC
            // 
            this.ruleUC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(247)))), ((int)(((byte)(248)))));
            this.ruleUC.Location = new System.Drawing.Point(47, 5);
            this.ruleUC.Margin = new System.Windows.Forms.Padding(5);
            this.ruleUC.Name = "ruleUC";
            this.ruleUC.OnFieldOneButtonClick = null;
            this.ruleUC.OnFieldOneChange = null;
            this.ruleUC.OnFieldTwoButtonClick = null;
            this.ruleUC.OnFieldTwoChange = null;
            this.ruleUC.OnIsValidRule = null;
            this.ruleUC.OnOperatorChange = null;
            this.ruleUC.Operator = "";
            this.ruleUC.SelectedColumn = null;
            this.ruleUC.Size = new System.Drawing.Size(450, 31);
            this.ruleUC.TabIndex = 35;
            this.ruleUC.ValueOne = "";
            this.ruleUC.ValueTwo = "";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(504, 32);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(23, 27);
            this.btnAdd.TabIndex = 39;
            this.btnAdd.Text = "+";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnAdd.MouseHover += new System.EventHandler(this.btnAdd_MouseHover);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(504, 6);
            this.btnRemove.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(23, 27);
            this.btnRemove.TabIndex = 38;
            this.btnRemove.Text = "-";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnRemove.MouseHover += new System.EventHandler(this.btnRemove_MouseHover);
            // 
            // NumericDateGroupUC
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.rulePanel);
            this.Margin = new System.Windows.Forms.Padding(23, 4, 3, 4);
            this.Name = "NumericDateGroupUC";
            this.Size = new System.Drawing.Size(526, 63);
            this.Enter += new System.EventHandler(this.NumericDateGroupUC_Enter);
            this.Leave += new System.EventHandler(this.NumericDateGroupUC_Leave);
            this.rulePanel.ResumeLayout(false);
            this.rulePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGroupName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private QuestPanel rulePanel;
        public DevExpress.XtraEditors.TextEdit txtGroupName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private NumericOperatorRuleUC ruleUC;
        public System.Windows.Forms.Button btnAdd;
        public System.Windows.Forms.Button btnRemove;
    }
}
