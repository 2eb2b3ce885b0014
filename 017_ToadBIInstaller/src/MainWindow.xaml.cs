/*
 * Drives the installer's product list and acts as the bootstrapper's view. Each option click is
 * routed by sender to a helper that may ask for confirmation and open a progress window before
 * calling the bootstrapper's matching click method. Engine events are marshalled to the window's
 * thread to copy the current package id and percentage into whichever progress windows are
 * visible, and an apply completion hides a chain's window once its last package has run. The three
 * progress windows are kept in fields and shared between these paths. On closing, a registration
 * window may be offered.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.VisualBasic.Devices;

namespace ToadBIInstaller
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the product list of the installer. A click on a
    /// product's option asks what the option needs (confirmations, progress windows) and hands
    /// on to the bootstrapper's click handler; the bootstrapper calls back here to show its
    /// messages and progress windows.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Below this much physical memory the InnoDB buffer pool of the server is small, and the
        /// user is warned before Toad Intelligence Central is installed.
        /// </summary>
        private const ulong INNODB_MEMORY_WARNING_BYTES = 8UL * 1024 * 1024 * 1024;

        /// <summary>
        /// Set once in the constructor; every option handler forwards to it.
        /// </summary>
        public ToadBIBA m_bootstrapper { get; private set; }

        /// <summary>
        /// Set by the bootstrapper when the user cancelled the elevation prompt.
        /// </summary>
        public bool m_IsUserCancelElevateOnUAC = false;

        /// <summary>
        /// Set by the bootstrapper after each apply; a finished apply offers the registration when
        /// the window closes.
        /// </summary>
        public bool InstalledComponent { get; set; }
        /// <summary>
        /// Starts empty; within this window it is only written to the log on closing.
        /// </summary>
        public string RallerexVersionText { get; set; }

        /// <summary>
        /// The three progress windows are created on first show and reused; only the removing
        /// window is closed and dropped, so a new one is built next time.
        /// </summary>
        private InstallProgressWindow m_install_progress_window = null;
        private RemoveRALLEREXProgressWindow m_remove_rallerex_progress_window = null;
        private RemovingProgressWindow m_removing_progress_window = null;

        public MainWindow(ToadBIBA ba)
        {
            InitializeComponent();
            this.m_bootstrapper = ba;
            // InstalledComponent starts false, so closing offers nothing until the bootstrapper
            // sets it.
            this.InstalledComponent = false;
            this.RallerexVersionText = string.Empty;
            // Images are loaded after InitializeComponent because the named image controls exist
            // only once it has run.
            InitImageSource();

            // Package progress goes to whichever progress window is open.
            ba.ExecutePackageBegin += OnExecutePackageBegin;
            ba.ExecuteProgress += OnExecuteProgress;
            // ApplyComplete is what ends a chain's progress window, through
            // HideFinishedChainWindows.
            ba.ApplyComplete += OnApplyComplete;
        }

        private void InitImageSource()
        {
            try
            {
                ImageLoader loader = new ImageLoader();
                // One image serves as the window icon and as every product row's icon; a load
                // failure is only logged and the window still opens.
                System.Windows.Media.ImageSource box_icon = loader.GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
                this.Icon = box_icon;
                this.icon_big_logo.Source = box_icon;
                this.icon_rallerex.Source = box_icon;
                this.icon_ticac.Source = box_icon;
                this.icon_tdp.Source = box_icon;
                this.icon_decision_point.Source = box_icon;
                this.icon_iis.Source = box_icon;
                this.icon_webserver.Source = box_icon;
                this.icon_toadfororacle.Source = box_icon;
                this.btn_close.Image = loader.GetImageSource("ToadBIInstaller.image.Delete.png");
            }
            catch (Exception ex)
            {
                Log.WriteLog("MainWindow InitImageSource() Exception.Message={0}", ex.Message);
            }
        }

        #region shown for the bootstrapper

        public void ShowErrorMessage(string message)
        {
            Log.WriteLog("MainWindow ShowErrorMessage() {0}", message);
            // The error dialog is modal, so the caller waits until the user closes it.
            ErrorWindow window = new ErrorWindow(message);
            SetOwner(window);
            window.ShowDialog();
        }

        public void ShowNeed64BitOSMessage(string message)
        {
            Need64BitOSWindow window = new Need64BitOSWindow(message);
            SetOwner(window);
            window.ShowDialog();
        }

        /// <summary>
        /// Warns when the machine's physical memory is below INNODB_MEMORY_WARNING_BYTES; the
        /// install goes on either way.
        /// </summary>
        public void ShowInnodbBufferPoolSizeWarning()
        {
            // ComputerInfo, from the Visual Basic library, reports physical memory in bytes.
            ulong total_memory = new ComputerInfo().TotalPhysicalMemory;
            Log.WriteLog("MainWindow ShowInnodbBufferPoolSizeWarning() TotalPhysicalMemory={0}", total_memory);
            // Exactly 8 GB or more shows nothing.
            if (total_memory >= INNODB_MEMORY_WARNING_BYTES)
            {
                return;
            }

            InnodbBufferPoolSizeWarningWindow window = new InnodbBufferPoolSizeWarningWindow();
            // Memory is shown with at most one decimal: 6442450944 bytes gives 6, and the limit
            // prints as 8 through integer division.
            window.textBlock1.Text = string.Format(
                "This computer has {0:0.#} GB of memory. Toad Intelligence Central sizes its InnoDB buffer pool from the memory available; with less than {1} GB the server may run slowly.",
                total_memory / 1024.0 / 1024.0 / 1024.0, INNODB_MEMORY_WARNING_BYTES / 1024 / 1024 / 1024);
            SetOwner(window);
            window.ShowDialog();
        }

        public void ShowUninstallAdminConsoleConfirmWindow(string uninstall_string)
        {
            UninstallAdminConsoleConfirmWindow window = new UninstallAdminConsoleConfirmWindow(this, uninstall_string);
            SetOwner(window);
            window.ShowDialog();
        }

        public void ShowInstallProgressWindow()
        {
            // Created on the first call only; later calls show the same window again.
            if (m_install_progress_window == null)
            {
                m_install_progress_window = new InstallProgressWindow(this);
            }
            SetOwner(m_install_progress_window);
            m_install_progress_window.Show();
        }

        public void HideInstallProgressWindow()
        {
            if (m_install_progress_window != null)
            {
                // The window's timer is stopped before hiding, since the hidden window is kept for
                // reuse rather than closed.
                m_install_progress_window.KillTimer();
                m_install_progress_window.Hide();
            }
        }

        public void ShowRemoveRALLEREXProgressWindow()
        {
            if (m_remove_rallerex_progress_window == null)
            {
                // Each progress window is given this window, and Show rather than ShowDialog
                // leaves the main window usable while it is open.
                m_remove_rallerex_progress_window = new RemoveRALLEREXProgressWindow(this);
            }
            SetOwner(m_remove_rallerex_progress_window);
            m_remove_rallerex_progress_window.Show();
        }

        public void HideRemoveRALLEREXProgressWindow()
        {
            if (m_remove_rallerex_progress_window != null)
            {
                m_remove_rallerex_progress_window.Hide();
            }
        }

        public void ShowRemovingProgressWindow()
        {
            if (m_removing_progress_window == null)
            {
                m_removing_progress_window = new RemovingProgressWindow(this);
            }
            SetOwner(m_removing_progress_window);
            m_removing_progress_window.Show();
        }

        public void CloseRemovingProgressWindow()
        {
            if (m_removing_progress_window != null)
            {
                // This window is closed and the field cleared because a closed WPF window cannot
                // be shown again; the next ShowRemovingProgressWindow builds a new one.
                m_removing_progress_window.Close();
                m_removing_progress_window = null;
            }
        }

        /// <summary>
        /// A window can only be owned by a window that has been shown; in the uninstall mode the
        /// main window stays hidden and the dialogs stand alone.
        /// </summary>
        private void SetOwner(Window window)
        {
            // An owner set earlier is kept, so a reused progress window is not reassigned on every
            // show.
            if (this.IsVisible && window.Owner == null)
            {
                window.Owner = this;
            }
        }

        #endregion

        #region engine progress

        private void OnExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            // Invoke blocks the engine's calling thread until the UI thread has stored the id, so
            // the id and the progress that follows reach the windows in order.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(SetProgressPackage), e.PackageId);
        }

        private void OnExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            // Same marshalling for the percentage, which goes to every visible progress window.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(SetProgressPercentage), e.ProgressPercentage);
        }

        /// <summary>
        /// Toad for Oracle is the last package of the install and remove chains, so its apply ends
        /// the chain's progress window.
        /// </summary>
        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // Any apply completion triggers the check, whatever its result; only windows whose
            // last id belongs to the final package are hidden.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(HideFinishedChainWindows));
        }

        private void SetProgressPackage(string package_id)
        {
            try
            {
                // Only visible windows are updated, so a hidden window keeps the last id it
                // received until it is shown again.
                if (m_install_progress_window != null && m_install_progress_window.IsVisible)
                {
                    m_install_progress_window.package_id = package_id;
                }
                if (m_remove_rallerex_progress_window != null && m_remove_rallerex_progress_window.IsVisible)
                {
                    m_remove_rallerex_progress_window.package_id = package_id;
                }
                if (m_removing_progress_window != null && m_removing_progress_window.IsVisible)
                {
                    m_removing_progress_window.package_id = package_id;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not passed back to the engine event.
                Log.WriteLog("MainWindow SetProgressPackage() package_id={0} Exception.Message={1}", package_id, ex.Message);
            }
        }

        private void SetProgressPercentage(int percentage)
        {
            if (m_install_progress_window != null && m_install_progress_window.IsVisible)
            {
                m_install_progress_window.progress_percentage = percentage;
            }
            if (m_remove_rallerex_progress_window != null && m_remove_rallerex_progress_window.IsVisible)
            {
                m_remove_rallerex_progress_window.progress_percentage = percentage;
            }
            if (m_removing_progress_window != null && m_removing_progress_window.IsVisible)
            {
                m_removing_progress_window.progress_percentage = percentage;
            }
        }

        private void HideFinishedChainWindows()
        {
            // IndexOf equal to 0 is a case-insensitive prefix test: an id beginning with
            // PackageIdType.TOADFORORACLE, in any letter case, marks the end of the chain. The
            // removing window is not handled here; CloseRemovingProgressWindow closes it.
            if (m_install_progress_window != null &&
                m_install_progress_window.package_id.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
            {
                HideInstallProgressWindow();
            }
            if (m_remove_rallerex_progress_window != null &&
                m_remove_rallerex_progress_window.package_id.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
            {
                HideRemoveRALLEREXProgressWindow();
            }
        }

        #endregion

        #region user actions

        /// <summary>
        /// One handler for the seven product options. The option text on the clicked block is the
        /// action it offers.
        /// </summary>
        private void option_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The text currently shown on the clicked block, compared with the OptionTextType
                // values, picks the action.
                string option = ((TextBlock)sender).Text;
                Log.WriteLog("MainWindow option_Click() {0} option={1}", ((FrameworkElement)sender).Name, option);

                // Reference comparison with each named block picks the product.
                if (sender == textblock_rallerex_option)
                {
                    rallerex_option(option);
                }
                else if (sender == textblock_ticac_option)
                {
                    if (ConfirmRemove(option, lbl_title_ticac, lable_ticac_installed_version))
                    {
                        // For a removal the progress window opens before the bootstrapper call, so
                        // engine progress already has a visible window to go to.
                        if (option == OptionTextType.Remove) ShowRemovingProgressWindow();
                        m_bootstrapper.ticac_option_click();
                    }
                }
                else if (sender == textblock_tdp_option)
                {
                    // These options go straight to the bootstrapper, with no confirmation or
                    // progress window opened here.
                    m_bootstrapper.tdp_option_click(0);
                }
                else if (sender == textblock_decision_point_option)
                {
                    if (ConfirmRemove(option, lbl_title_decision_point, lable_decision_point_installed_version))
                    {
                        if (option == OptionTextType.Remove) ShowRemovingProgressWindow();
                        m_bootstrapper.decision_point_option_click();
                    }
                }
                else if (sender == textblock_iis_option)
                {
                    m_bootstrapper.iis_option_click();
                }
                else if (sender == textblock_webserver_option)
                {
                    webserver_option(option);
                }
                else if (sender == textblock_toadfororacle_option)
                {
                    m_bootstrapper.toadfororacle_option_click(0);
                }
            }
            catch (Exception ex)
            {
                // Each stack frame is logged on its own line, with source file details where
                // available, then the whole exception; the user sees only its message.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("MainWindow option_Click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("MainWindow option_Click() catch exception:\r\n{0}", ex.ToString());
                ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Installing or upgrading the server also brings Toad Data Point for server automation and
        /// ODBC drivers, so the user confirms that first. Removing it removes Toad Data Point and
        /// Toad for Oracle after it, shown in one progress window.
        /// </summary>
        private void rallerex_option(string option)
        {
            if (option == OptionTextType.Install || option == OptionTextType.Upgrade)
            {
                string with_tdp = textblock_InstallTDPAndToadForOracle.Text;
                // An empty text on that block means nothing extra comes with the install, and no
                // confirmation is asked.
                if (!string.IsNullOrEmpty(with_tdp))
                {
                    InstalToadDataPointConfirmWindow confirm = new InstalToadDataPointConfirmWindow(option);
                    // The question is built from the option text and the extra text, so it names
                    // the action about to run.
                    confirm.textblock_message.Text = option + " Toad Intelligence Central and " + with_tdp + "?";
                    SetOwner(confirm);
                    confirm.ShowDialog();
                    // Declining ends here, before any bootstrapper call.
                    if (!confirm.IsContinueInstallerDataPoint)
                    {
                        return;
                    }
                }
                m_bootstrapper.rallerex_option_click();
            }
            else if (option == OptionTextType.Remove)
            {
                UninstallComponentConfirmWindow confirm = new UninstallComponentConfirmWindow();
                confirm.uninstall_product_name = (string)lbl_title_rallerex.Content;
                confirm.uninstall_product_version = Convert.ToString(lable_rallerex_installed_version.Content);
                // Convert.ToString gives an empty string for null label content, which the
                // IsNullOrEmpty test below relies on.
                string tdp_version = Convert.ToString(lable_tdp_installed_version.Content);
                // The second product is listed in the confirmation only when its own option offers
                // removal and a version is shown as installed.
                if (textblock_tdp_option.Text == OptionTextType.Remove && !string.IsNullOrEmpty(tdp_version))
                {
                    confirm.uninstall_product_name_tdp = (string)lbl_title_tdp.Content;
                    confirm.uninstall_product_version_tdp = tdp_version;
                }
                SetOwner(confirm);
                confirm.ShowDialog();
                if (!confirm.IsUninstallComponent)
                {
                    return;
                }
                // The progress window opens only after the user confirms, and before the
                // bootstrapper starts.
                ShowRemoveRALLEREXProgressWindow();
                m_bootstrapper.rallerex_option_click();
            }
            else
            {
                // Options other than install, upgrade and remove go through without any
                // confirmation.
                m_bootstrapper.rallerex_option_click();
            }
        }

        /// <summary>
        /// The web server needs IIS: when IIS is still to be installed, the user confirms that it
        /// is installed first.
        /// </summary>
        private void webserver_option(string option)
        {
            // The extra confirmation is asked only when the IIS block still offers install or
            // upgrade.
            if ((option == OptionTextType.Install || option == OptionTextType.Upgrade) &&
                (textblock_iis_option.Text == OptionTextType.Install || textblock_iis_option.Text == OptionTextType.Upgrade))
            {
                InstallWebServerConfirmWindow confirm = new InstallWebServerConfirmWindow();
                SetOwner(confirm);
                confirm.ShowDialog();
                if (!confirm.IsContinueInstallerWebserver)
                {
                    return;
                }
            }
            else if (!ConfirmRemove(option, lbl_title_webserver, lable_webserver_installed_version))
            {
                return;
            }

            // Reached after either confirmation path; only a removal opens the progress window.
            if (option == OptionTextType.Remove)
            {
                ShowRemovingProgressWindow();
            }
            m_bootstrapper.webserver_option_click();
        }

        /// <summary>
        /// True when the option is not a removal, or the user confirmed the removal.
        /// </summary>
        private bool ConfirmRemove(string option, Label product_title, Label installed_version)
        {
            if (option != OptionTextType.Remove)
            {
                return true;
            }
            UninstallComponentConfirmWindow confirm = new UninstallComponentConfirmWindow();
            confirm.uninstall_product_name = Convert.ToString(product_title.Content);
            confirm.uninstall_product_version = Convert.ToString(installed_version.Content);
            SetOwner(confirm);
            confirm.ShowDialog();
            // The answer is read after ShowDialog returns, so this call blocks until the user
            // decides.
            return confirm.IsUninstallComponent;
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// After something was installed, the registration is offered once, unless the user
        /// registered or declined before. It needs an Internet connection.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                Log.WriteLog("MainWindow_Closing InstalledComponent={0} RallerexVersionText={1}", InstalledComponent, RallerexVersionText);
                if (!InstalledComponent)
                {
                    return;
                }

                RegistrationWindow registration = new RegistrationWindow(this);
                // The registration window is asked itself whether to show; the text no ends here
                // without showing anything.
                string show = registration.ShowRegistrationWindow;
                if (show == "no")
                {
                    return;
                }

                // Without a connection the user is told so, and registration is skipped for this
                // run.
                if (!m_bootstrapper.IsConnectedToInternet())
                {
                    NeedInternetConnectionWindow need_internet = new NeedInternetConnectionWindow();
                    SetOwner(need_internet);
                    need_internet.ShowDialog();
                    return;
                }

                SetOwner(registration);
                registration.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors are only logged, and nothing here sets Cancel, so a failure never stops
                // the window from closing.
                Log.WriteLog("MainWindow_Closing catch exception:\r\n{0}", ex.ToString());
            }
        }

        #endregion
    }
}
