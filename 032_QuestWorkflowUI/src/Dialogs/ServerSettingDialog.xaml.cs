/*
 * Window for server settings; its ServerSettingViewModel is given Close so it can shut the window
 * itself.
 */
using System.Windows;
using System.Windows.Controls;
using Quest.WorkflowUI.ViewModels;

namespace Quest.WorkflowUI.Dialogs
{
    /// <summary>
    /// Interaction logic for ServerSettingDialog.xaml
    /// </summary>
    public partial class ServerSettingDialog : Window
    {
        public ServerSettingDialog()
        {
            InitializeComponent();
            DataContext = new ServerSettingViewModel(Close);
        }

    }
}
