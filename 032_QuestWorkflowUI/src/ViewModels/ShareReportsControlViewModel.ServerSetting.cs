using Quest.WorkflowUI.Dialogs;

namespace Quest.WorkflowUI.ViewModels
{
    public partial class ShareReportsControlViewModel
    {
        /// <summary>Opens the mail server settings used to send the shared reports.</summary>
        private void OpenServerSetting()
        {
            ServerSettingDialog serverSettingDialog = new ServerSettingDialog();
            serverSettingDialog.ShowDialog();
        }
    }
}
