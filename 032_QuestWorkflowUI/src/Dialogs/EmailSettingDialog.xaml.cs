/*
 * Edits an email setting and saves it, optionally sending the email too. Both constructors give
 * the window an EmailSettingDialogViewModel built from Close and an EmailReportViewModel. The save
 * handler checks the email control's input first and only then calls SaveAndClose.
 */
using System.Windows;
using System.Windows.Controls;

using Quest.WorkflowUI.Controls;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.ViewModels;

namespace Quest.WorkflowUI.Dialogs
{
    /// <summary>
    /// Interaction logic for EmailSettingDialog.xaml
    /// </summary>
    public partial class EmailSettingDialog : BaseDialog
    {
        public EmailSettingDialogViewModel ViewModel
        {
            get
            {
                return (EmailSettingDialogViewModel)DataContext;
            }
        }

        public EmailSettingDialog(EmailReportViewModel shareItem)
        {
            InitializeComponent();
            DataContext = new EmailSettingDialogViewModel(this.Close, shareItem);
        }

        public EmailSettingDialog(IEmailSetting emailItem)
        {
            InitializeComponent();
            // Wraps the raw setting so this constructor produces the same view model shape as the
            // other one.
            DataContext = new EmailSettingDialogViewModel(this.Close, new EmailReportViewModel(emailItem));
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Sending is requested only by the button named "btSaveSend", and a null sender means
            // plain save. The cast assumes any non-null sender is a Button.
            var sendMail = (sender == null) ? false : ((Button)sender).Name == "btSaveSend";
            bool bValidate = true;

            // If validation fails, the dialog stays open and nothing is saved.
            if(!ucEmail.Validate())
            {
                bValidate = false;
            }

            if (bValidate)
            {
                ViewModel.SaveAndClose(sendMail);
            }
        }


    }//public partial class EmailSettingDialog : BaseDialog
}
