namespace Quest.Toad.SAP.Dov.SA.TextIndex
{
    partial class TextIndexObjectSearchControl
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
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.checkedListBoxColumnReturn = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.checkedListBoxColumnSearch = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.comboMatchType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.memoSearchText = new DevExpress.XtraEditors.MemoEdit();
            this.labelSearchFor = new DevExpress.XtraEditors.LabelControl();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.toadGridControl = new Quest.Toad.Grid.ToadGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxColumnReturn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxColumnSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboMatchType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoSearchText.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.checkedListBoxColumnReturn);
            this.panelControl1.Controls.Add(this.checkedListBoxColumnSearch);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.btnSearch);
            this.panelControl1.Controls.Add(this.comboMatchType);
            this.panelControl1.Controls.Add(this.memoSearchText);
            this.panelControl1.Controls.Add(this.labelSearchFor);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(885, 126);
            this.panelControl1.TabIndex = 0;
            // 
            // checkedListBoxColumnReturn
            // 
            this.checkedListBoxColumnReturn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.checkedListBoxColumnReturn, "");
            this.helpTopicProvider.SetHelpTopic(this.checkedListBoxColumnReturn, "");
            this.checkedListBoxColumnReturn.Location = new System.Drawing.Point(714, 26);
            this.checkedListBoxColumnReturn.Name = "checkedListBoxColumnReturn";
            this.checkedListBoxColumnReturn.Size = new System.Drawing.Size(166, 66);
            this.checkedListBoxColumnReturn.TabIndex = 32;
            // 
            // checkedListBoxColumnSearch
            // 
            this.checkedListBoxColumnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.checkedListBoxColumnSearch, "");
            this.helpTopicProvider.SetHelpTopic(this.checkedListBoxColumnSearch, "");
            this.checkedListBoxColumnSearch.Location = new System.Drawing.Point(540, 25);
            this.checkedListBoxColumnSearch.Name = "checkedListBoxColumnSearch";
            this.checkedListBoxColumnSearch.Size = new System.Drawing.Size(166, 66);
            this.checkedListBoxColumnSearch.TabIndex = 31;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(712, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(90, 13);
            this.labelControl2.TabIndex = 27;
            this.labelControl2.Text = "Columns to return:";
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(540, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(92, 13);
            this.labelControl1.TabIndex = 26;
            this.labelControl1.Text = "Columns to search:";
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.btnSearch, "");
            this.helpTopicProvider.SetHelpTopic(this.btnSearch, "");
            this.btnSearch.Location = new System.Drawing.Point(459, 98);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 25;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // comboMatchType
            // 
            this.comboMatchType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboMatchType.EditValue = "Starts With";
            this.helpTopicProvider.SetHelpFile(this.comboMatchType, "");
            this.helpTopicProvider.SetHelpTopic(this.comboMatchType, "");
            this.comboMatchType.Location = new System.Drawing.Point(5, 101);
            this.comboMatchType.Name = "comboMatchType";
            this.comboMatchType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboMatchType.Size = new System.Drawing.Size(100, 20);
            this.comboMatchType.TabIndex = 24;
            // 
            // memoSearchText
            // 
            this.memoSearchText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.memoSearchText, "");
            this.helpTopicProvider.SetHelpTopic(this.memoSearchText, "");
            this.memoSearchText.Location = new System.Drawing.Point(5, 24);
            this.memoSearchText.Name = "memoSearchText";
            this.memoSearchText.Properties.AcceptsReturn = false;
            this.memoSearchText.Size = new System.Drawing.Size(529, 67);
            this.memoSearchText.TabIndex = 23;
            // 
            // labelSearchFor
            // 
            this.helpTopicProvider.SetHelpFile(this.labelSearchFor, "");
            this.helpTopicProvider.SetHelpTopic(this.labelSearchFor, "");
            this.labelSearchFor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSearchFor.Location = new System.Drawing.Point(15, 5);
            this.labelSearchFor.Name = "labelSearchFor";
            this.labelSearchFor.Size = new System.Drawing.Size(60, 13);
            this.labelSearchFor.TabIndex = 22;
            this.labelSearchFor.Text = "Search text:";
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.splitterControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitterControl1, "");
            this.splitterControl1.Location = new System.Drawing.Point(0, 126);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(885, 5);
            this.splitterControl1.TabIndex = 1;
            this.splitterControl1.TabStop = false;
            // 
            // toadGridControl
            // 
            this.toadGridControl.AllowSendToLocalStorage = true;
            this.toadGridControl.AllowSendToVisualization = true;
            this.toadGridControl.AllowTransformAndCleanse = true;
            this.toadGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.toadGridControl.ConfirmationRowDeletion = true;
            this.toadGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.toadGridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControl, "");
            this.toadGridControl.Location = new System.Drawing.Point(0, 131);
            this.toadGridControl.Name = "toadGridControl";
            this.toadGridControl.ShowContextMenu = false;
            this.toadGridControl.ShowNavigatorPanelEditButtons = true;
            this.toadGridControl.Size = new System.Drawing.Size(885, 369);
            this.toadGridControl.TabIndex = 2;
            this.toadGridControl.UseEmbeddedNavigator = true;
            // 
            // TextIndexObjectSearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toadGridControl);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TextIndexObjectSearchControl";
            this.Size = new System.Drawing.Size(885, 500);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxColumnReturn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxColumnSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboMatchType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoSearchText.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.MemoEdit memoSearchText;
        private DevExpress.XtraEditors.LabelControl labelSearchFor;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.ComboBoxEdit comboMatchType;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private Toad.Grid.ToadGridControl toadGridControl;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxColumnReturn;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxColumnSearch;
    }
}
