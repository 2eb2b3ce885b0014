/*
 * Builds the script that adds a foreign key to an ASE table, from a three-page editor with a name
 * page, a referencing-table page and a referenced-table page. Initialize passes the form's Trl to
 * both table controls so they can load their lists from its connection. GetScript validates the
 * name first. If there is any error, it returns only a hint pointing at the error list. Otherwise
 * it reads each side's table and comma-joined column list from the two controls and passes them to
 * AseSqlBuilder.CreateForeignKey, whose text becomes the script's notification.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe.Base.Controls;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.Table;

namespace Quest.Toad.SAP.Doe.ASE.ForeignKey
{
    public class AddForeignKeyForm : SybaseBaseDoeForm
    {
        #region Controls

        private System.ComponentModel.IContainer components;

        private DoePageControl doePageControlGeneral;
        private DevExpress.XtraEditors.TextEdit textEditForeignKeyName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DoePageControl doePageControlReferencingTable;
        private AddForeignKeyReferencingTableControl addForeignKeyReferencingTableControl;
        private DoePageControl doePageControlReferencedTable;
        private AddForeignKeyReferencedTableControl addForeignKeyReferencedTableControl;
        #endregion

        #region Constructor & Class Implementations

        public AddForeignKeyForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Foreign Key");
        }

        /// <summary>
        /// The form is offered only for a ForeignKeyListTrl from the ASE foreign key namespace; any
        /// other Trl returns false.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return trl is SAP.Trl.ASE.ForeignKey.ForeignKeyListTrl;
        }

        /// <summary>
        /// The table controls have no Trl until this runs, since the designer sets both to null. On
        /// the referenced side, this assignment fills the database, owner and table lists.
        /// </summary>
        protected override void Initialize()
        {
            addForeignKeyReferencedTableControl.Trl = Trl;
            addForeignKeyReferencingTableControl.Trl = Trl;
        }

        #endregion


        #region Methods

        public override ScriptInfo GetScript()
        {
            var script = new ScriptInfo();

            // Must run before the error count is checked below; it only adds errors and never
            // clears earlier ones.
            CheckForErrors(script);

            // The same NotificationInfo carries either the error hint or the generated SQL, tagged
            // as a Modify activity on the current Trl.
            var Info = new NotificationInfo(ObjectActivity.Modify, Trl);

            // With any error, no SQL is built and the script holds only the errors plus a two-line
            // hint.
            if (script.Errors.Count > 0)
            {
                Info.Append(Global.GetString("-- Errors encountered generating script"));
                Info.Append("\n");
                Info.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(Info);
                return script;
            }

            #region execute sql

            var sqlBuilder = new SAP.SQL.AseSqlBuilder(Connection) {Batch = true};

            var txtElemntName = textEditForeignKeyName.Text;
            var txtRefTable = addForeignKeyReferencingTableControl.CurrentTableTrl;
            var txtReferfTable = addForeignKeyReferencedTableControl.CurrentTableTrl;
            // Columns arrive as comma-joined strings such as "a,b". The builder receives the name,
            // then the referencing table and columns, then the referenced table and columns, and
            // the two column counts are not compared here.
            var txtRefColumnName = addForeignKeyReferencingTableControl.SelectedColumnName;
            var txtReferfColumnName = addForeignKeyReferencedTableControl.SelectedColumnName;
            sqlBuilder.CreateForeignKey(txtElemntName, txtRefTable, txtRefColumnName, txtReferfTable,
                txtReferfColumnName);

            #endregion

            Info.Append(sqlBuilder.ToString());
            script.NotificationInfo.Add(Info);
            return script;
        }

        /// <summary>
        /// Only the name is checked: null or empty fails, but a name of spaces passes. The error
        /// carries the General page and the text box so that selecting it can lead back to them.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            var name = textEditForeignKeyName.Text;
            if (string.IsNullOrEmpty(name))
            {
                var Error = new ScriptError(Global.GetString("Empty foreign key name"),
                    Global.GetString("Foreign key name can not be empty"), doePageControlGeneral,
                    textEditForeignKeyName);
                script.Errors.Add(Error);
            }
        }

        #endregion

        #region protected override void Dispose( bool disposing )

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Window Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            doePageControlGeneral = new DoePageControl();
            textEditForeignKeyName = new DevExpress.XtraEditors.TextEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            doePageControlReferencingTable = new DoePageControl();
            addForeignKeyReferencingTableControl = new AddForeignKeyReferencingTableControl();
            doePageControlReferencedTable = new DoePageControl();
            addForeignKeyReferencedTableControl = new AddForeignKeyReferencedTableControl();
            doePageControlGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(textEditForeignKeyName.Properties)).BeginInit();
            doePageControlReferencingTable.SuspendLayout();
            doePageControlReferencedTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // globalImageListManager
            // 
            globalImageListManager.SetGlobalImages(toolTip, null);
            // 
            // doePageControlGeneral
            // 
            doePageControlGeneral.Controls.Add(textEditForeignKeyName);
            doePageControlGeneral.Controls.Add(labelControl1);
            doePageControlGeneral.Description = null;
            helpTopicProvider.SetHelpFile(doePageControlGeneral, "");
            helpTopicProvider.SetHelpTopic(doePageControlGeneral, "");
            doePageControlGeneral.ImageIndex = 44;
            doePageControlGeneral.Location = new System.Drawing.Point(144, 31);
            doePageControlGeneral.Name = "doePageControlGeneral";
            doePageControlGeneral.ShowLabel = false;
            doePageControlGeneral.ShowPage = true;
            doePageControlGeneral.Size = new System.Drawing.Size(558, 371);
            doePageControlGeneral.TabIndex = 9;
            doePageControlGeneral.Text = "General";
            // 
            // textEditForeignKeyName
            // 
            textEditForeignKeyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            helpTopicProvider.SetHelpFile(textEditForeignKeyName, "");
            helpTopicProvider.SetHelpTopic(textEditForeignKeyName, "");
            textEditForeignKeyName.Location = new System.Drawing.Point(113, 16);
            textEditForeignKeyName.Name = "textEditForeignKeyName";
            textEditForeignKeyName.Size = new System.Drawing.Size(433, 20);
            textEditForeignKeyName.TabIndex = 1;
            // 
            // labelControl1
            // 
            helpTopicProvider.SetHelpFile(labelControl1, "");
            helpTopicProvider.SetHelpTopic(labelControl1, "");
            labelControl1.Location = new System.Drawing.Point(16, 19);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(91, 13);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Foreign Key Name:";
            // 
            // doePageControlReferencingTable
            // 
            doePageControlReferencingTable.Controls.Add(addForeignKeyReferencingTableControl);
            doePageControlReferencingTable.Description = null;
            helpTopicProvider.SetHelpFile(doePageControlReferencingTable, "");
            helpTopicProvider.SetHelpTopic(doePageControlReferencingTable, "");
            doePageControlReferencingTable.ImageIndex = 44;
            doePageControlReferencingTable.Location = new System.Drawing.Point(144, 31);
            doePageControlReferencingTable.Name = "doePageControlReferencingTable";
            doePageControlReferencingTable.ShowLabel = false;
            doePageControlReferencingTable.ShowPage = true;
            doePageControlReferencingTable.Size = new System.Drawing.Size(558, 371);
            doePageControlReferencingTable.TabIndex = 11;
            doePageControlReferencingTable.Text = "Referencing Table";
            // 
            // addForeignKeyReferencingTableControl
            // 
            addForeignKeyReferencingTableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(addForeignKeyReferencingTableControl, "");
            helpTopicProvider.SetHelpTopic(addForeignKeyReferencingTableControl, "");
            addForeignKeyReferencingTableControl.Location = new System.Drawing.Point(0, 0);
            addForeignKeyReferencingTableControl.Name = "addForeignKeyReferencingTableControl";
            addForeignKeyReferencingTableControl.Size = new System.Drawing.Size(558, 371);
            addForeignKeyReferencingTableControl.TabIndex = 0;
            addForeignKeyReferencingTableControl.Trl = null;
            // 
            // doePageControlReferencedTable
            // 
            doePageControlReferencedTable.Controls.Add(addForeignKeyReferencedTableControl);
            doePageControlReferencedTable.Description = null;
            helpTopicProvider.SetHelpFile(doePageControlReferencedTable, "");
            helpTopicProvider.SetHelpTopic(doePageControlReferencedTable, "");
            doePageControlReferencedTable.ImageIndex = 44;
            doePageControlReferencedTable.Location = new System.Drawing.Point(144, 31);
            doePageControlReferencedTable.Name = "doePageControlReferencedTable";
            doePageControlReferencedTable.ShowLabel = false;
            doePageControlReferencedTable.ShowPage = true;
            doePageControlReferencedTable.Size = new System.Drawing.Size(558, 371);
            doePageControlReferencedTable.TabIndex = 0;
            doePageControlReferencedTable.Text = "Referenced Table";
            // 
            // addForeignKeyReferencedTableControl
            // 
            addForeignKeyReferencedTableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(addForeignKeyReferencedTableControl, "");
            helpTopicProvider.SetHelpTopic(addForeignKeyReferencedTableControl, "");
            addForeignKeyReferencedTableControl.Location = new System.Drawing.Point(0, 0);
            addForeignKeyReferencedTableControl.Name = "addForeignKeyReferencedTableControl";
            addForeignKeyReferencedTableControl.Size = new System.Drawing.Size(558, 371);
            addForeignKeyReferencedTableControl.TabIndex = 0;
            addForeignKeyReferencedTableControl.Trl = null;
            // 
            // AddForeignKeyForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(702, 435);
            Controls.Add(doePageControlReferencedTable);
            Controls.Add(doePageControlReferencingTable);
            Controls.Add(doePageControlGeneral);
            helpTopicProvider.SetHelpFile(this, "toad.chm");
            helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            MinimumSize = new System.Drawing.Size(600, 400);
            Name = "AddForeignKeyForm";
            Pages.AddRange(new DoePageControl[] { doePageControlGeneral, doePageControlReferencingTable, doePageControlReferencedTable });
            ShowSqlPage = true;
            Text = "";
            Controls.SetChildIndex(doePageControlGeneral, 0);
            Controls.SetChildIndex(doePageControlReferencingTable, 0);
            Controls.SetChildIndex(doePageControlReferencedTable, 0);
            doePageControlGeneral.ResumeLayout(false);
            doePageControlGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(textEditForeignKeyName.Properties)).EndInit();
            doePageControlReferencingTable.ResumeLayout(false);
            doePageControlReferencedTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
