/*
 * Hosts the table permission editor in an object-editor form for TableTrl objects. Initialize
 * hands the current Trl to the control, and GetScript wraps the control's GRANT and REVOKE text in
 * a Modified notification.
 */
using System.Text;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Table {
    public partial class TablePermissionEditForm : SybaseBaseDoeForm {
        public TablePermissionEditForm() {
            InitializeComponent();

            DatabaseType = Global.GetString("Permissions");
        }

        #region Protected Methods

        /// <summary>
        /// Only TableTrl objects open in this form, which lets Initialize cast Trl without a check.
        /// </summary>
        protected override bool HandleType(ITrl trl) {
            return (trl is TableTrl);
        }

        protected override void Initialize() {
            base.Initialize();

            // base.Initialize runs first; this assignment then loads the table name, owner,
            // existing grants and user list into the control.
            tablePermissionEditControl.TableTrl = (TableTrl)Trl;
        }

        private void CheckForErrors(ScriptInfo script) {

        }

        public override ScriptInfo GetScript() {
            ScriptInfo scriptInfo = new ScriptInfo();
            CheckForErrors(scriptInfo);

            NotificationInfo notifyInfo = new NotificationInfo(ObjectActivity.Modified, Trl);
            // When the error list is not empty, the notification holds only the two hint lines and
            // no statements.
            if (scriptInfo.Errors.Count > 0) {
                notifyInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notifyInfo.Append("\n");
                notifyInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                scriptInfo.NotificationInfo.Add(notifyInfo);
                return scriptInfo;
            }

            AseSqlBuilder sqlBuilder = new AseSqlBuilder(Connection) {
                Batch = true
            };

            // The control's statement text becomes the body of the Modified notification.
            StringBuilder builder = tablePermissionEditControl.GetScript();

            notifyInfo.Append(builder.ToString());
            scriptInfo.NotificationInfo.Add(notifyInfo);

            return scriptInfo;
        }
        #endregion

    }
}
