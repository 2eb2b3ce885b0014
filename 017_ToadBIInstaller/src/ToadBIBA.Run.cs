using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ToadBIInstaller
{
    /// <summary>
    /// The entry piece of the bootstrapper application: the state shared by the other pieces and
    /// Run, which Burn calls once on its UI thread.
    /// </summary>
    public partial class ToadBIBA : BootstrapperApplication
    {
        /// <summary>
        /// Display name prefix of Toad for Oracle in the uninstall list.
        /// </summary>
        private const string TOAD_ORACLE_APP_NAME = "Toad for Oracle";

        /// <summary>
        /// The running instance, for the static helpers (GetLogPath).
        /// </summary>
        private static ToadBIBA g_ba = null;

        /// <summary>
        /// The dispatcher of the UI thread Run starts on; engine callbacks marshal to it.
        /// </summary>
        public Dispatcher BootstrapperDispatcher { get; private set; }

        private MainWindow m_main_window = null;
        private ResizeUI m_resize_ui = null;

        /// <summary>
        /// Set while the whole bundle is being removed; the bundle confirm window sets it too.
        /// </summary>
        public bool IS_UNINSTALL = false;

        private bool m_is_show_uninstall_confirm_window = false;
        private bool m_is_uninstall_quiet = false;
        private RelatedOperation m_related_bundle_operation = RelatedOperation.None;

        private bool m_is_just_installed_rallerex = false;
        private bool m_is_just_removed_rallerex = false;
        private bool m_is_just_installed_toad_data_point = false;
        private bool m_is_just_removed_tdp = false;
        private bool m_is_just_installed_toad_decision_point = false;
        private bool m_is_just_installed_iis = false;
        private bool m_is_just_installed_toad_for_oracle = false;
        private bool m_is_need_show_tdp_install_fail_window = false;

        private ImageSource m_image_install = null;
        private ImageSource m_image_upgrade = null;
        private ImageSource m_image_remove = null;

        private SolidColorBrush m_brush_gray_disable = null;
        private SolidColorBrush m_brush_green_rest = null;

        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// Hooks the engine events, builds the main window, starts the first detect and runs the
        /// UI message loop until a handler shuts the dispatcher down.
        /// </summary>
        protected override void Run()
        {
            g_ba = this;
            Log.SetToadBIBA(this);
            BootstrapperDispatcher = Dispatcher.CurrentDispatcher;

            this.DetectRelatedBundle += OnDetectRelatedBundle;
            this.DetectRelatedMsiPackage += OnDetectRelatedMsiPackage;
            this.DetectPackageComplete += OnDetectPackageComplete;
            this.DetectComplete += OnDetectComplete;
            this.PlanRelatedBundle += OnPlanRelatedBundle;
            this.PlanPackageBegin += OnPlanPackageBegin;
            this.PlanComplete += OnPlanComplete;
            this.ApplyComplete += OnApplyComplete;
            this.Error += OnError;

            Init();

            Engine.Detect();
            Dispatcher.Run();
            Engine.Quit(0);
        }

        /// <summary>
        /// Looks for the Toad for Oracle program in the folder this installer chose for it and
        /// logs it. The server side that takes the automation application is not part of this
        /// installer, so nothing is registered from here.
        /// </summary>
        private void SetTOAutomationApplication()
        {
            try
            {
                string to_install_dir = Engine.StringVariables["BurnVariableTOInstallDir"];
                string to_exe = Path.Combine(to_install_dir, "Toad.exe");
                Log.WriteLog("SetTOAutomationApplication() Toad.exe={0} exists={1}", to_exe, File.Exists(to_exe).ToString());
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("SetTOAutomationApplication() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("SetTOAutomationApplication() catch exception:\r\n{0}", ex.ToString());
            }
        }
    }
}
