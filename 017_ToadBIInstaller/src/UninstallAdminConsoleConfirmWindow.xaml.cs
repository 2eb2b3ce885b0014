/*
 * Confirmation dialog that can run the Admin Console uninstall command through msiexec and shows a
 * looping progress bar until it finishes. Clicking Uninstall hides the buttons and starts two
 * threads. One runs msiexec and waits for it to exit; the other polls that thread once a second
 * and pushes a cycling value to the bar through the bootstrapper dispatcher. When the worker ends,
 * the poller sends 100, which fills the bar and closes the window; closing is refused while the
 * worker is alive.
 */
using ToadBIInstaller.Control;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using CustomControls;

namespace ToadBIInstaller
{
    /// <summary>
    /// Interaction logic for UninstallAdminConsoleConfirmWindow.xaml
    /// </summary>
    public partial class UninstallAdminConsoleConfirmWindow : Window
    {
        /// <summary>
        /// Taken from the bootstrapper, and used by both worker threads to reach controls owned by
        /// the UI thread.
        /// </summary>
        private Dispatcher m_BootstrapperDispatcher;
        Thread m_threadUninstallAdminConsole;
        Thread m_threadCheckProgress;
        /// <summary>
        /// Cycles through 1 to 99 and is reset to 1 on reaching 100, so within this class only the
        /// completion path sends 100.
        /// </summary>
        int m_progress_count = 0;
        /// <summary>
        /// Starts true and only Skip sets it to false, so a window closed any other way reports
        /// true.
        /// </summary>
        private bool m_uninstall_admin_condole = true;
        public bool IsUserSelectedUninstall
        {
            get { return m_uninstall_admin_condole; }
            set { m_uninstall_admin_condole = value; }
        }
        private MainWindow m_main_window;
        private string m_adminconsole_uninstall_string;

        public UninstallAdminConsoleConfirmWindow(MainWindow mw, string adminconsole_uninstall_string)
        {
            InitializeComponent();
            this.m_main_window = mw;
            this.m_adminconsole_uninstall_string = adminconsole_uninstall_string;
            // Reaches through the main window to its bootstrapper, so mw must already have
            // m_bootstrapper set when this window is built.
            this.m_BootstrapperDispatcher = this.m_main_window.m_bootstrapper.GetBootstrapperDispatcher();
            // Progress controls stay hidden until the user chooses Uninstall.
            this.progressbar1.Visibility = Visibility.Collapsed;
            this.textBlock1.Visibility = Visibility.Collapsed;
            InitImageSource();

            this.progressbar1.Value = 0;
            this.progressbar1.Minimum = 0;
            this.progressbar1.Maximum = 100;
        }

        private void InitImageSource()
        {
            this.Icon = new ImageLoader().GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
            this.image_warning.Source = new ImageLoader().GetImageSource("ToadBIInstaller.image.warning64.png");
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            Log.WriteLog("RunUninstallInstallString OnClosing 1");
            // While the uninstall worker is alive, every close attempt is cancelled. The close at
            // completion comes only after the worker has ended, so it goes through.
            if (this.m_threadUninstallAdminConsole != null)
            {
                if (this.m_threadUninstallAdminConsole.IsAlive == true)
                {
                    Log.WriteLog("RunUninstallInstallString OnClosing 2");
                    e.Cancel = true;
                    return;
                }
            }
            Log.WriteLog("RunUninstallInstallString OnClosing 3");
            base.OnClosing(e);
        }

        private void buttonUninstall_Click(object sender, RoutedEventArgs e)
        {
            this.IsUserSelectedUninstall = true;
            // Hiding both buttons before the threads start prevents a second click from starting
            // another pair of threads.
            this.buttonUninstall.Visibility = Visibility.Collapsed;
            this.buttonSkip.Visibility = Visibility.Collapsed;
            this.progressbar1.Visibility = Visibility.Visible;
            this.textBlock1.Visibility = Visibility.Visible;
            m_threadUninstallAdminConsole =
                new Thread(new ThreadStart(delegate () { this.RunUninstallString(); }));
            m_threadUninstallAdminConsole.Start();
            m_threadCheckProgress =
                new Thread(new ThreadStart(delegate () { this.CheckUninstallProgress(); }));
            m_threadCheckProgress.Start();
        }

        private void buttonSkip_Click(object sender, RoutedEventArgs e)
        {
            this.IsUserSelectedUninstall = false;
            this.Close();
        }

        private void RunUninstallString()
        {
            try
            {
                Log.WriteLog("RunUninstallInstallString uninstall_string={0}", this.m_adminconsole_uninstall_string);
                // A null or empty string returns at once; the poller then sees the worker has
                // ended and closes the window.
                if (this.m_adminconsole_uninstall_string == string.Empty || this.m_adminconsole_uninstall_string == null)
                {
                    return;
                }
                string uninstall_string = this.m_adminconsole_uninstall_string;
                // Drops the first 11 characters and passes the rest to msiexec.exe as its
                // arguments. A string shorter than 11 characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch below handles.
                uninstall_string = uninstall_string.Substring(11);
                Log.WriteLog("RunUninstallInstallString arg={0}", uninstall_string);
                ProcessStartInfo AwesomiumProcess = new ProcessStartInfo("msiexec.exe", uninstall_string);
                AwesomiumProcess.UseShellExecute = true;
                AwesomiumProcess.CreateNoWindow = true;
                // WaitForExit keeps this worker alive until msiexec ends, which keeps the window
                // open and the poller running.
                Process.Start(AwesomiumProcess).WaitForExit();
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("RunUninstallInstallString() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("RunUninstallInstallString() catch exception:\r\n{0}", ex.ToString());
                // This runs on the worker thread, so the error message is marshalled to the
                // dispatcher.
                this.m_BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(this.m_main_window.ShowErrorMessage), ex.Message);

            }
        }

        private void CheckUninstallProgress()
        {
            try
            {
                while(true)
                {
                    Log.WriteLog("CheckUninstallProgress()");
                    if (this.m_threadUninstallAdminConsole != null)
                    {
                        // The worker is checked before the first sleep, so a worker that has
                        // already finished closes the window without a delay.
                        if (this.m_threadUninstallAdminConsole.IsAlive == false)
                        {
                            // Sends 100, which fills the bar and makes the UI-side overload close
                            // the window.
                            this.m_BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.CheckUninstallProgress), 100);
                            return;
                        }
                    }
                    Thread.Sleep(1000);
                    this.m_progress_count++;
                    if(this.m_progress_count >= 100)
                    {
                        this.m_progress_count = 1;
                    }
                    // Invoke blocks this thread until the UI thread has updated the bar. Example:
                    // after 99 ticks the count reaches 100, is reset to 1, and the bar starts
                    // over.
                    this.m_BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.CheckUninstallProgress), this.m_progress_count);
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("CheckUninstallProgress() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("CheckUninstallProgress() catch exception:\r\n{0}", ex.ToString());
                this.m_BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(this.m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread through the dispatcher. Any value sets the bar, and only 100
        /// closes the window.
        /// </summary>
        private void CheckUninstallProgress(int value)
        {
            Log.WriteLog("CheckUninstallProgress(int value) {0}", value);
            this.progressbar1.Value = value;
            if(value == 100)
            {
                Log.WriteLog("CheckUninstallProgress(int value) Close()");
                this.Close();
            }
        }
    }
}
