/*
 * Hosts the view-permission control on an object editor page and supplies the script it produces.
 * HandleType accepts only view trls, Initialize hands the form's Trl to the control, and GetScript
 * wraps the control's GRANT/REVOKE text in one Updated notification for the view.
 */
using System.Text;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Doe.SA.View
{
    public partial class ViewPermissionEditForm : Quest.Toad.SAP.Doe.SybaseBaseDoeForm
    {
        public ViewPermissionEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Permissions");
        }

        protected override bool HandleType(ITrl trl)
        {
            return trl is Trl.SA.View.ViewTrl;
        }

        protected override void Initialize()
        {
            base.Initialize();

            viewPermissionEditControl.ViewTrl = (Trl.SA.View.ViewTrl)Trl;
        }

        void CheckForErrors(ScriptInfo script)
        {
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo scriptInfo = new ScriptInfo();

            CheckForErrors(scriptInfo);

            NotificationInfo notificationInfo = new NotificationInfo(Notification.ObjectActivity.Updated, Trl);

            // When errors are recorded, only the two header lines are returned and no SQL is
            // generated.
            if (scriptInfo.Errors.Count > 0)
            {
                notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                scriptInfo.NotificationInfo.Add(notificationInfo);
                return scriptInfo;
            }

            var sqlBuilder = new AseSqlBuilder(Connection) { Batch = true };
            // The control's text is appended as it is, so statement order and terminators come
            // from ViewPermissionEditControl.GetScript.
            StringBuilder sb = viewPermissionEditControl.GetScript();

            notificationInfo.Append(sb.ToString());

            scriptInfo.NotificationInfo.Add(notificationInfo);
            return scriptInfo;
        }
    }
}
