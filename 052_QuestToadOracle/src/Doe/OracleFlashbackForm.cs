/*
 * Restores objects through flashback under names the user can edit in a grid. Initialize adds one
 * row per Trl, holding the current name and a possibly quoted new name, and records each row in
 * trlToRow. GetScript reads the edited new name back from that row. For each object it emits a
 * Dropped notification for the original and a Created notification carrying the flashback SQL.
 * NotifySuccess shows the confirmation once the restore completes.
 */
using System;
using System.ComponentModel;
using Quest.Toad.Doe;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe
{
    public sealed class OracleFlashbackForm : RenameEditForm
    {
        private IContainer components;

        public OracleFlashbackForm() 
        {
            InitializeComponent();
        }

        #region Reporting
     
        protected override void NotifySuccess() 
        {
            ConfirmationForm.Show(Confirmations.ObjectFlashback, 
                ConfirmationButtons.OK, 
                Global.ApplicationTitle, 
                Global.GetString("Objects successfully restored"));
        }
        #endregion

        protected override bool HandleMultipleTrls 
        {
            get 
            {
                return true;
            }
        }

        /// <summary>
        /// Accepts only Trls on this form's connection that support flashback.
        /// </summary>
        protected override bool HandleType(ITrl trl) 
        {
            return trl.Connection == Connection && trl is ITrlFlashBack;
        }

        #region Flashback
     
        /// <summary>
        /// Relies on Initialize having stored a row for every Trl in trlToRow. Column 1 holds the
        /// edited new name.
        /// </summary>
        public override ScriptInfo GetScript() 
        {
            ScriptInfo oScriptInfo = new ScriptInfo();
            foreach (ITrl trl in Trls) 
            {
                ITrlFlashBack flashbackTrl = trl as ITrlFlashBack;

                System.Data.DataRow row = (System.Data.DataRow)trlToRow[trl];
                string newName = (string)row[1];
            
                ITrl trlFlashed = flashbackTrl.GetFlashBackTrl(newName);

                // When the flashed object resolves to the same location as the original, no
                // notifications are emitted for it.
                if (trlFlashed.Location != trl.Location)
                {
                    NotificationInfo createInfo = new NotificationInfo(ObjectActivity.Created, trlFlashed);
                    string createSql = flashbackTrl.GetFlashBackSQL(newName);
                    createInfo.Append(createSql);

                    if (!createSql.EndsWith("\n")) 
                    {
                        createInfo.Append("\n");
                    }

                    // The Dropped notification carries no SQL. It is added before the Created one,
                    // so the original's removal is reported first.
                    oScriptInfo.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Dropped, trl));
                    oScriptInfo.NotificationInfo.Add(createInfo);
                }
            }
            return oScriptInfo;
        }
     
        #endregion
   
        #region Init Form
     
        protected override void Initialize() 
        {
            foreach (ITrl trl in Trls) 
            {
                ITrlScheme scheme = trl.Connection.Scheme;
                TrlParser tParser = new TrlParser(trl);

                // DatabaseObject must contain a dot, because the part after the first dot is used.
                // For "A.B" the table name is "B".
                string[] tableNameParts = tParser.DatabaseObject.Split('.');
                string tableName = tableNameParts[1];
                string newName;
                // The new-name column starts with the name quoted when the scheme says the SQL
                // needs it. Column 0 keeps the raw name.
                if (scheme.NeedsQuoteInSql(trl.Connection, tableName)) 
                {
                    newName = scheme.Quote(trl.Connection, tableName, true);
                } 
                else 
                {
                    newName = tableName;
                }
                
                System.Data.DataRow row = this.table.Rows.Add(new object[] { tableName, newName });
                trlToRow[trl] = row;
            }
            // The editor opens on the first row's new-name cell, so the user can type straight
            // away.
            this.gridControl.Focus();
            this.gridView.FocusedRowHandle = 0;
            this.gridView.FocusedColumn = newNameColumn;
            this.gridView.ShowEditor();
        }
    
        #endregion

        protected override void Dispose(bool disposing) 
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() 
        {
            this.components = new Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Oracle Flashback Form";
        }
    }
}
