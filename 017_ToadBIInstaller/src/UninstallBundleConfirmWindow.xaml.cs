/*
 * Yes/No dialog listing the installed components that a bundle uninstall will also remove, and
 * recording the answer on the bootstrapper's IS_UNINSTALL flag. After construction the caller sets
 * one version property per component. A non-empty version fills that component's bullet label, and
 * an empty one collapses it. Yes is accepted only after three named processes are confirmed not
 * running, and the user is prompted to close each one that is found.
 */
using ToadBIInstaller.Control;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ToadBIInstaller
{
    /// <summary>
    /// Interaction logic for UninstallBundleConfirmWindow.xaml
    /// </summary>
    public partial class UninstallBundleConfirmWindow : Window
    {
        public ToadBIBA m_bootstrapper { get; private set; }
        /// <summary>
        /// A null value is not equal to string.Empty, so it shows the label with empty parentheses
        /// instead of collapsing it. The same holds for every version property below.
        /// </summary>
        public string rallerex_installed_version
        {
            get { return _rallerex_installed_version; }
            set
            {
                _rallerex_installed_version = value;
                if (rallerex_installed_version != string.Empty)
                {
                    this.lable_rallerex_msg.Content = "● Toad Intelligence Central (" + rallerex_installed_version + ")";
                }
                else
                {
                    this.lable_rallerex_msg.Visibility = Visibility.Collapsed;
                }
            }
        }
        public string ticac_installed_version
        {
            get { return _ticac_installed_version; }
            set
            {
                _ticac_installed_version = value;
                if (ticac_installed_version != string.Empty)
                {
                    this.lable_ticac_msg.Content = "● Toad Intelligence Central Admin Console (" + ticac_installed_version + ")";
                }
                else
                {
                    this.lable_ticac_msg.Visibility = Visibility.Collapsed;
                }
            }
        }

        public string tdp_installed_version
        {
            get { return _tdp_installed_version; }
            set
            {
                _tdp_installed_version = value;
                if (tdp_installed_version != string.Empty)
                {
                    this.lable_tdp_msg.Content = "● Toad Data Point Pro (" + tdp_installed_version + ")";
                }
                else
                {
                    this.lable_tdp_msg.Visibility = Visibility.Collapsed;
                }
            }
        }

        public string decision_point_installed_version
        {
            get { return _decision_point_installed_version; }
            set
            {
                _decision_point_installed_version = value;
                if (decision_point_installed_version != string.Empty)
                {
                    this.lable_decision_point_msg.Content = "● Toad Decision Point Pro (" + decision_point_installed_version + ")";
                }
                else
                {
                    this.lable_decision_point_msg.Visibility = Visibility.Collapsed;
                }
            }
        }

        public string webserver_installed_version
        {
            get { return _webserver_installed_version; }
            set
            {
                _webserver_installed_version = value;
                if (webserver_installed_version != string.Empty)
                {
                    this.lable_webserver_msg.Content = "● Toad Intelligence Central Web Server (" + webserver_installed_version + ")";
                }
                else
                {
                    this.lable_webserver_msg.Visibility = Visibility.Collapsed;
                }
            }
        }

        public string toadfororacle_installed_version
        {
            get { return _toadfororacle_installed_version; }
            set
            {
                _toadfororacle_installed_version = value;
                if (toadfororacle_installed_version != string.Empty)
                {
                    this.lable_toadfororacle_msg.Content = "● Toad For Oracle (" + toadfororacle_installed_version + ")";
                }
                else
                {
                    this.lable_toadfororacle_msg.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Starting empty does not hide a label; a label is collapsed only when its setter runs
        /// with an empty value.
        /// </summary>
        private string _rallerex_installed_version = string.Empty;
        private string _ticac_installed_version = string.Empty;
        private string _tdp_installed_version = string.Empty;
        private string _decision_point_installed_version = string.Empty;
        private string _webserver_installed_version = string.Empty;
        private string _toadfororacle_installed_version = string.Empty;

        public UninstallBundleConfirmWindow(ToadBIBA ba)
        {
            InitializeComponent();

            this.Title = InstallerType.GetInstallerWindowTitle();
            string bundleName = this.Title;
            // Every "Installer" in the window title becomes "Bundle", for example "X Installer"
            // becomes "X Bundle".
            bundleName = bundleName.Replace(@"Installer", @"Bundle");
            this.lable_bundle_name.Content = "Confirm uninstall of " + bundleName + " and";
            this.m_bootstrapper = ba;
            this.btn_Yes.Click += new System.Windows.RoutedEventHandler(btn_Yes_Click);
            this.btn_No.Click += new System.Windows.RoutedEventHandler(btn_No_Click);
            this.image_warning.Source = new ImageLoader().GetImageSource("ToadBIInstaller.image.warning64.png");
        }

        private void btn_No_Click(object sender, RoutedEventArgs e)
        {
            // No sets IS_UNINSTALL to false before closing. Yes sets it to true only after all
            // process checks pass.
            this.m_bootstrapper.IS_UNINSTALL = false;
            this.Close();
        }

        private void btn_Yes_Click(object sender, RoutedEventArgs e)
        {
            // Checked in order. The first process still running leaves the dialog open with
            // IS_UNINSTALL unchanged, so the user can close the app and click Yes again.
            if (CheckProcessRunning("adminconsole") == true)
            {
                return;
            }

            if (CheckProcessRunning("toad") == true)
            {
                return;
            }

            if (CheckProcessRunning("toaddecisionpoint") == true)
            {
                return;
            }

            this.m_bootstrapper.IS_UNINSTALL = true;
            this.Close();
        }

        /// <summary>
        /// Returns true to block the uninstall. A running process brings up a prompt, and declining
        /// it blocks. Otherwise the processes are searched again, so a user who chose to continue
        /// but left the app open is still blocked.
        /// </summary>
        private bool CheckProcessRunning(string process_name)
        {
            if (SearchProcess.Search(process_name) == true)
            {
                AdminConsoleColsePromptWindow acw = new AdminConsoleColsePromptWindow(process_name);
                acw.ShowDialog();
                if (acw.m_is_continue_install == false)
                {
                    return true;
                }
            }

            if (SearchProcess.Search(process_name) == true)
            {
                return true;
            }
            return false;
        }
    }
}
