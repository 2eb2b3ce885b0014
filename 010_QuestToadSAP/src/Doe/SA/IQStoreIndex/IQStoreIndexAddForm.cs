/*
 * Builds the SQL for a new IQ or SA index from values the user enters in an embedded
 * IQStoreIndexAddControl. Initialize hands the control the form's Trl and create-like flag.
 * GetScript first validates the control's values and stops with an error-only notification if any
 * rule fails. Otherwise it passes every value to SASqlBuilder and appends the generated SQL to an
 * Add notification. Each validation error points back to the general page and the control, so
 * selecting it leads the user to the field.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.IQStoreIndex;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.SA.IQStoreIndex {
    public class IQStoreIndexAddForm : SybaseBaseDoeForm {
        private IContainer components;
        private IQStoreIndexAddControl indexAddControl;
        private DoePageControl doePageControl_general;

        public IQStoreIndexAddForm() {
            base.DatabaseType = Global.GetString("IQ Index");
            InitializeComponent();
        }
        
        /// <summary>
        /// The form accepts a Trl only when it is an IQStoreIndexTrl.
        /// </summary>
        protected override bool HandleType(ITrl trl) {
            return trl is IQStoreIndexTrl;
        }
        
        protected override void Initialize() {
            base.Initialize();

            this.indexAddControl.IsCreateLike = this.IsCreateLike;
            this.indexAddControl.Trl = base.Trl;

            // In create-like mode the name taken from the source Trl is cleared, so the user must
            // enter a new one; an empty name is then reported by CheckForErrors.
            if (this.IsCreateLike) {
                this.indexAddControl.IndexName = string.Empty;
            }
        }
        
        /// <summary>
        /// Each rule is checked on its own and adds one ScriptError, so a CMP index with no columns
        /// gets two errors.
        /// </summary>
        private void CheckForErrors(ScriptInfo script) {
            string indexName = this.indexAddControl.IndexName;
            string indexType = this.indexAddControl.IndexType;
            string[] columnNames = this.indexAddControl.IndexColumnNames;

            // Only an exact empty string counts as missing; a null name or a name of spaces passes
            // this check.
            if (string.Empty.Equals(indexName)) {
                var error = new ScriptError(Global.GetString("Missing index name"), Global.GetString("You need to enter a index name"), this.doePageControl_general, this.indexAddControl, null);
                script.Errors.Add(error);
            }

            // A CMP index needs at least two columns; a CMP index with one column fails only this
            // rule, not the zero-column rule below.
            if ("CMP".Equals(indexType) && columnNames.Length < 2) {
                var error = new ScriptError(Global.GetString("Selecting at least 2 columns from table"), Global.GetString("Selecting at least 2 columns from table"), this.doePageControl_general, this.indexAddControl, null);
                script.Errors.Add(error);
            }

            if (columnNames.Length == 0) {
                var error = new ScriptError(Global.GetString("Selecting table columns for adding index"), Global.GetString("Selecting table columns for adding index"), this.doePageControl_general, this.indexAddControl, null);
                script.Errors.Add(error);
            }
        }

        public override ScriptInfo GetScript() {
            var script = new ScriptInfo();
            this.CheckForErrors(script);

            var notification = new NotificationInfo(ObjectActivity.Add, base.Trl);
            // Any error stops generation: the notification holds only comment lines that point to
            // the error list, and no SQL.
            if (script.Errors.Count > 0) {
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notification);
                return script;
            }

            var sqlBuilder = new SASqlBuilder(base.Connection) { Batch = true };
            var indexName = this.indexAddControl.IndexName;
            var tableName = this.indexAddControl.IndexTableName;
            var ownerName = this.indexAddControl.IndexTableOwner;
            var indexType = this.indexAddControl.IndexType;
            var spaceName = this.indexAddControl.IndexDBSpaceName;
            var columNames = this.indexAddControl.IndexColumnNames;
            var notifyCount = this.indexAddControl.NotifyCount;
            var maxWordLength = this.indexAddControl.MaximumWordLength;
            var separatorChars = this.indexAddControl.WordSeparatorCharacters;
            var uniqueCheck = this.indexAddControl.Unique;

            // The builder's output is appended to the same Add notification that would have
            // carried the error text.
            sqlBuilder.CreateIQOrSAIndex(this.Trl, indexName, indexType, notifyCount, ownerName, tableName, columNames, spaceName, separatorChars, maxWordLength, uniqueCheck);
            notification.Append(sqlBuilder.ToString());
            script.NotificationInfo.Add(notification);

            return script;
        }
        
        protected override void Dispose(bool disposing) {
            // The designer container is disposed only on an explicit Dispose, not from the
            // finalizer, before the base form cleans up.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills the general page with the control and registers that page as the form's only page,
        /// with the SQL page shown.
        /// </summary>
        private void InitializeComponent() {
            this.doePageControl_general = new DoePageControl();
            this.indexAddControl = new IQStoreIndexAddControl();
            this.doePageControl_general.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            this.doePageControl_general.Controls.Add(this.indexAddControl);
            this.doePageControl_general.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
            this.doePageControl_general.ImageIndex = 44;
            this.doePageControl_general.Location = new Point(144, 31);
            this.doePageControl_general.Name = "doePageControl_general";
            this.doePageControl_general.ShowLabel = false;
            this.doePageControl_general.ShowPage = true;
            this.doePageControl_general.Size = new Size(609, 358);
            this.doePageControl_general.TabIndex = 7;
            this.doePageControl_general.Text = "General";
            this.indexAddControl.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.indexAddControl, "");
            this.helpTopicProvider.SetHelpTopic(this.indexAddControl, "");
            this.indexAddControl.IsCreateLike = false;
            this.indexAddControl.Location = new Point(0, 0);
            this.indexAddControl.Name = "indexAddControl";
            this.indexAddControl.Size = new Size(609, 358);
            this.indexAddControl.TabIndex = 0;
            this.indexAddControl.Trl = null;
            base.AutoScaleDimensions = new SizeF(6F, 13F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(753, 422);
            base.Controls.Add(this.doePageControl_general);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            base.Name = "IQStoreIndexAddForm";
            base.Pages.AddRange(new DoePageControl[] { this.doePageControl_general });
            base.ShowSqlPage = true;
            this.Text = "Add IQ Store Index Form";
            base.Controls.SetChildIndex(this.doePageControl_general, 0);
            this.doePageControl_general.ResumeLayout(false);
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
