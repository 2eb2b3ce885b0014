/*
 * Rename document for Sybase objects, together with a menu handler for renaming an index from its
 * table. RenameIndexForTable starts an alter on a single selected index and passes a
 * SybaseDoeCustomTagArgs whose TrlToRefresh is the table. After background execution finishes, the
 * form checks CustomModeTag for that same argument type and, when it names an object, raises a
 * Modify alert for that object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe
{
    public class SybaseRenameEditForm : RenameEditForm
    {
        #region Components

        private IContainer components;

        #endregion

        #region Constructors

        public SybaseRenameEditForm()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// The base handling runs first. The Modify alert is raised only when the tag is a
        /// SybaseDoeCustomTagArgs with a non-null TrlToRefresh; any other tag, or none, is ignored.
        /// </summary>
        protected override void BackgroundExecutionFinished(object sender, ScriptEngineDoneArgs e)
        {
            base.BackgroundExecutionFinished(sender, e);
            var sybaseArgs = base.CustomModeTag as SybaseDoeCustomTagArgs;
            if (sybaseArgs != null)
            {
                if (sybaseArgs.TrlToRefresh != null)
                {
                    NotificationManager.DBObjectAlert(this, sybaseArgs.TrlToRefresh, ObjectActivity.Modify);
                }                
            }
        }

        /// <summary>
        /// Does nothing unless the clicked item has a UI action entry, its context object is a
        /// TableTrl, and exactly one selected data object is an IndexTrl; with two indexes
        /// selected, for example, nothing happens.
        /// </summary>
        public static void RenameIndexForTable(object sender, ItemClickEventArgs e)
        {
            UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            if (uiActionEntry != null)
            {
                ITrl contextTrl = UIActionEntry.GetContextTrl(uiActionEntry);
                if (contextTrl is TableTrl)
                {
                    var trls = uiActionEntry.UIInvocationPoint.GetDataTrls();
                    if ((trls.Length == 1) && (trls[0] is IndexTrl))
                    {
                        var args = new SybaseDoeCustomTagArgs();
                        // The table, not the index being renamed, is stored as the object to
                        // refresh.
                        args.TrlToRefresh = contextTrl;
                        BaseDoeForm.Alter(uiActionEntry.InvocationPoint.Action, trls, args);
                    }
                }
            }
        }

        #region Dispose

        protected override void Dispose( bool disposing )
            {
            if( disposing && (components != null) )
                {
                components.Dispose();
                }
            base.Dispose( disposing );
            }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SybaseRenameEditForm));
            ((ISupportInitialize)(this.table)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // pageLabel
            // 
            this.pageLabel.Appearance.BackColor = Color.Transparent;
            this.pageLabel.Appearance.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.pageLabel.Appearance.ForeColor = Color.Black;
            this.pageLabel.Appearance.Image = ((Image)(resources.GetObject("pageLabel.Appearance.Image")));
            this.pageLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pageLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            ((BaseForm)(this)).helpTopicProvider.SetHelpFile(((Control)(this.pageLabel)), "");
            ((BaseForm)(this)).helpTopicProvider.SetHelpTopic(((Control)(this.pageLabel)), "");
            // 
            // globalImageListManager
            // 
            ((BaseForm)(this)).globalImageListManager.SetGlobalImages(((Component)(((BaseForm)(this)).toolTip)), ((string[])(null)));
            // 
            // SybaseRenameEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 405);
            ((BaseForm)(this)).helpTopicProvider.SetHelpFile(((Control)(this)), "");
            ((BaseForm)(this)).helpTopicProvider.SetHelpTopic(((Control)(this)), "");
            this.Name = "SybaseRenameEditForm";
            this.Text = "Rename Objects";
            ((ISupportInitialize)(this.table)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }


}
