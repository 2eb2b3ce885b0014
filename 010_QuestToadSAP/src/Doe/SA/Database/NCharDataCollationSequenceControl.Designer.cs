namespace Quest.Toad.SAP.Doe.SA.Database
{
    public class NCharDataCollationSequenceControl : Quest.Toad.SAP.Doe.Base.Controls.BaseUserControlWithTrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NCharDataCollationSequenceControl()
        {
            InitializeComponent();

            // 
            //  initialize the grid
            // 
            initGrid();
        }

        private void radioGroup_ncharCollation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            bool enabled = (radioGroup_ncharCollation.SelectedIndex == 1);
            this.gridControl_collationForNChar.Enabled = enabled;
            this.radioGroup_accentHandledByCollationType.Enabled = !enabled;
        }

        private void initGrid()
        {
            System.Data.DataTable dt = new System.Data.DataTable();

            System.Data.DataColumn cName = new System.Data.DataColumn();
            cName.Caption = "Name";
            cName.ColumnName = "name";
            dt.Columns.Add(cName);

            System.Data.DataColumn cDesc = new System.Data.DataColumn();
            cDesc.Caption = "Description";
            cDesc.ColumnName = "description";
            dt.Columns.Add(cDesc);

            dt.Rows.Add(NewCollationRow(dt, "UCA", "Standard default UCA collation"));
            dt.Rows.Add(NewCollationRow(dt, "UTF8BIN", "UTF_8,8-bit multibyte encoding for Unicode,binary ordering"));

            gridControl_collationForNChar.DataSource = dt;
        }

        private System.Data.DataRow NewCollationRow(System.Data.DataTable dtCollation, string name, string description)
        {
            System.Data.DataRow row = dtCollation.NewRow();
            row["name"] = name;
            row["description"] = description;

            return row;
        }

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
            this.gridControl_collationForNChar = new DevExpress.XtraGrid.GridControl();
            this.gridView_collationForNChar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_name1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_description1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.radioGroup_accentHandledByCollationType = new DevExpress.XtraEditors.RadioGroup();
            this.radioGroup_ncharCollation = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_collationForNChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_collationForNChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_accentHandledByCollationType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_ncharCollation.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl_collationForNChar
            // 
            this.gridControl_collationForNChar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl_collationForNChar.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.gridControl_collationForNChar, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl_collationForNChar, "");
            this.gridControl_collationForNChar.Location = new System.Drawing.Point(0, 49);
            this.gridControl_collationForNChar.MainView = this.gridView_collationForNChar;
            this.gridControl_collationForNChar.Name = "gridControl_collationForNChar";
            this.gridControl_collationForNChar.Size = new System.Drawing.Size(597, 207);
            this.gridControl_collationForNChar.TabIndex = 5;
            this.gridControl_collationForNChar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_collationForNChar});
            // 
            // gridView_collationForNChar
            // 
            this.gridView_collationForNChar.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_name1,
            this.gridColumn_description1});
            this.gridView_collationForNChar.GridControl = this.gridControl_collationForNChar;
            this.gridView_collationForNChar.Name = "gridView_collationForNChar";
            this.gridView_collationForNChar.OptionsBehavior.ReadOnly = true;
            // 
            // gridColumn_name1
            // 
            this.gridColumn_name1.Caption = "Name";
            this.gridColumn_name1.FieldName = "name";
            this.gridColumn_name1.Name = "gridColumn_name1";
            this.gridColumn_name1.Visible = true;
            this.gridColumn_name1.VisibleIndex = 0;
            // 
            // gridColumn_description1
            // 
            this.gridColumn_description1.Caption = "Description";
            this.gridColumn_description1.FieldName = "description";
            this.gridColumn_description1.Name = "gridColumn_description1";
            this.gridColumn_description1.Visible = true;
            this.gridColumn_description1.VisibleIndex = 1;
            this.gridColumn_description1.Width = 352;
            // 
            // radioGroup_accentHandledByCollationType
            // 
            this.radioGroup_accentHandledByCollationType.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radioGroup_accentHandledByCollationType.EditValue = "IGNORE";
            this.helpTopicProvider.SetHelpFile(this.radioGroup_accentHandledByCollationType, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_accentHandledByCollationType, "");
            this.radioGroup_accentHandledByCollationType.Location = new System.Drawing.Point(0, 189);
            this.radioGroup_accentHandledByCollationType.Name = "radioGroup_accentHandledByCollationType";
            this.radioGroup_accentHandledByCollationType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("IGNORE", "Ignore Accents"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("RESPECT", "Respect Accents"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("FRENCH", "Respect Accents using French rules")});
            this.radioGroup_accentHandledByCollationType.Size = new System.Drawing.Size(597, 67);
            this.radioGroup_accentHandledByCollationType.TabIndex = 4;
            // 
            // radioGroup_ncharCollation
            // 
            this.radioGroup_ncharCollation.Dock = System.Windows.Forms.DockStyle.Top;
            this.radioGroup_ncharCollation.EditValue = "UCA";
            this.helpTopicProvider.SetHelpFile(this.radioGroup_ncharCollation, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_ncharCollation, "");
            this.radioGroup_ncharCollation.Location = new System.Drawing.Point(0, 0);
            this.radioGroup_ncharCollation.Name = "radioGroup_ncharCollation";
            this.radioGroup_ncharCollation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("UCA", "Use the default collaction: UCA"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Use the following supplied collation")});
            this.radioGroup_ncharCollation.Size = new System.Drawing.Size(597, 49);
            this.radioGroup_ncharCollation.TabIndex = 3;
            this.radioGroup_ncharCollation.SelectedIndexChanged += new System.EventHandler(this.radioGroup_ncharCollation_SelectedIndexChanged);
            // 
            // NCharDataCollationSequenceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioGroup_accentHandledByCollationType);
            this.Controls.Add(this.gridControl_collationForNChar);
            this.Controls.Add(this.radioGroup_ncharCollation);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "NCharDataCollationSequenceControl";
            this.Size = new System.Drawing.Size(597, 256);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_collationForNChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_collationForNChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_accentHandledByCollationType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_ncharCollation.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl_collationForNChar;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_collationForNChar;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_name1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_description1;
        private DevExpress.XtraEditors.RadioGroup radioGroup_accentHandledByCollationType;
        private DevExpress.XtraEditors.RadioGroup radioGroup_ncharCollation;

    }
}
