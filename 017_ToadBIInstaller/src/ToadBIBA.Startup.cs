/*
 * Partial WiX bootstrapper application that covers startup, related-package detection, per-package
 * planning, elevation, the uninstall confirmation dialog, engine error handling and writing out an
 * embedded log-collector executable. The shared state is m_reminder_view_model, which holds an
 * option text and version strings for each of seven products. Detection fills it in, planning
 * reads it to decide which packages the engine may touch, and the confirmation dialog compares its
 * version strings. Init must run first because it creates m_main_window, which every error path
 * and UI refresh uses. Engine callbacks push UI work onto BootstrapperDispatcher and never change
 * UI objects directly, and every catch block logs each stack frame before showing the message.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace ToadBIInstaller
{
    public partial class ToadBIBA : BootstrapperApplication
    {
        #region handle event
        /// <summary>
        /// OnDetectRelatedMsiPackage
        /// called for each related msi packages,
        /// OnDetectRelatedMsiPackage and OnDetectComplete are the events in start of this program
        /// after those events, the installer window will appear
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnDetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            // Every exception is logged and shown in the main window rather than rethrown, so a
            // failure on one related package does not end the engine's detect phase.
            try
            {
                WriteParameterToLogfile("OnDetectRelatedMsiPackage");
                // After logging, the guard below returns early as soon as any one of the seven
                // products already has an Installing, Removing or Upgrading option, not only the
                // product this package belongs to. For example, if tdp_option_text is Upgrading, a
                // detection for the ticac package returns there and leaves ticac's fields
                // untouched.
                Log.WriteLog("OnDetectRelatedMsiPackage {0}", ListObjectProperties(e));

                // if we have setting option of it, then no need to initialize setting option for that item
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Installing
                    || m_reminder_view_model.rallerex_option_text == OptionTextType.Removing
                    || m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.ticac_option_text == OptionTextType.Installing
                    || m_reminder_view_model.ticac_option_text == OptionTextType.Removing
                    || m_reminder_view_model.ticac_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.tdp_option_text == OptionTextType.Installing
                    || m_reminder_view_model.tdp_option_text == OptionTextType.Removing
                    || m_reminder_view_model.tdp_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.decision_point_option_text == OptionTextType.Installing
                    || m_reminder_view_model.decision_point_option_text == OptionTextType.Removing
                    || m_reminder_view_model.decision_point_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.iis_option_text == OptionTextType.Installing
                    || m_reminder_view_model.iis_option_text == OptionTextType.Removing
                    || m_reminder_view_model.iis_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.webserver_option_text == OptionTextType.Installing
                    || m_reminder_view_model.webserver_option_text == OptionTextType.Removing
                    || m_reminder_view_model.webserver_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.toadfororacle_option_text == OptionTextType.Installing
                    || m_reminder_view_model.toadfororacle_option_text == OptionTextType.Removing
                    || m_reminder_view_model.toadfororacle_option_text == OptionTextType.Upgrading
                    )
                    return;

                // The id keeps its original case; each IndexOf(..., OrdinalIgnoreCase) == 0 below
                // is a case-insensitive prefix test, and the branches are tried in order, so the
                // first prefix that matches wins. An id that matches no prefix stores nothing, but
                // RefreshUI below still runs.
                string lower_package_id = e.PackageId;

                // Toad Intelligence Center
                if (lower_package_id.IndexOf(PackageIdType.RALLEREX, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // because it is related package containing new version, so the flow will not go into here more than once
                    m_rallerex_package_info.InstalledProductCode = e.ProductCode;
                    // The product code and version are written into the package info before
                    // OptionText is read from it on the next lines, so the option text comes from
                    // an object that already holds the detected install.
                    m_rallerex_package_info.InstalledVersion = e.Version;
                    // The installed version text is kept as a string because
                    // ShowUninstallConfirmWindow compares it with the package version text as
                    // strings.
                    m_reminder_view_model.rallerex_installed_version_text = m_rallerex_package_info.InstalledVersion.ToString();
                    m_reminder_view_model.rallerex_option_text = m_rallerex_package_info.OptionText;
                    m_reminder_view_model.rallerex_version_text = (m_rallerex_package_info.PackageVersion != null) ? m_rallerex_package_info.PackageVersion.ToString() : string.Empty;
                }
                // Toad Intelligence Central Admin Console
                else if (lower_package_id.IndexOf(PackageIdType.TICAC, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // because it is related package containing new version, so the flow will not go into here more than once
                    m_ticac_package_info.InstalledProductCode = e.ProductCode;
                    // Same update as the RALLEREX branch, writing ticac's package info and
                    // view-model fields.
                    m_ticac_package_info.InstalledVersion = e.Version;
                    m_reminder_view_model.ticac_installed_version_text = m_ticac_package_info.InstalledVersion.ToString();
                    m_reminder_view_model.ticac_option_text = m_ticac_package_info.OptionText;
                    m_reminder_view_model.ticac_version_text = (m_ticac_package_info.PackageVersion != null) ? m_ticac_package_info.PackageVersion.ToString() : string.Empty;
                }
                // Toad Datapoint
                else if (lower_package_id.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // because it is related package containing new version, so the flow will not go into here more than once
                    m_tdp_package_info.InstalledProductCode = e.ProductCode;
                    // Same update for the TDP product fields.
                    m_tdp_package_info.InstalledVersion = e.Version;
                    m_reminder_view_model.tdp_installed_version_text = m_tdp_package_info.InstalledVersion.ToString();
                    m_reminder_view_model.tdp_option_text = m_tdp_package_info.OptionText;
                    m_reminder_view_model.tdp_version_text = (m_tdp_package_info.PackageVersion != null) ? m_tdp_package_info.PackageVersion.ToString() : string.Empty;
                }
                // Toad Decision Point
                else if (lower_package_id.IndexOf(PackageIdType.DECISON_POINT, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // because it is related package containing new version, so the flow will not go into here more than once
                    m_decision_point_package_info.InstalledProductCode = e.ProductCode;
                    // Same update for the decision point fields; the prefix constant is used under
                    // its own spelling, DECISON_POINT.
                    m_decision_point_package_info.InstalledVersion = e.Version;
                    m_reminder_view_model.decision_point_installed_version_text = m_decision_point_package_info.InstalledVersion.ToString();
                    m_reminder_view_model.decision_point_option_text = m_decision_point_package_info.OptionText;
                    m_reminder_view_model.decision_point_version_text = (m_decision_point_package_info.PackageVersion != null) ? m_decision_point_package_info.PackageVersion.ToString() : string.Empty;
                }
                // IIS
                else if (lower_package_id.IndexOf(PackageIdType.IIS, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // because it is related package containing new version, so the flow will not go into here more than once
                    m_iis_package_info.InstalledProductCode = e.ProductCode;
                    // Same update for the IIS fields. Planning treats IIS differently during
                    // uninstall.
                    m_iis_package_info.InstalledVersion = e.Version;
                    m_reminder_view_model.iis_installed_version_text = m_iis_package_info.InstalledVersion.ToString();
                    m_reminder_view_model.iis_option_text = m_iis_package_info.OptionText;
                    m_reminder_view_model.iis_version_text = (m_iis_package_info.PackageVersion != null) ? m_iis_package_info.PackageVersion.ToString() : string.Empty;
                }
                // Toad Web Server
                else if (lower_package_id.IndexOf(PackageIdType.WEBSERVER, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // because it is related package containing new version, so the flow will not go into here more than once
                    m_webserver_package_info.InstalledProductCode = e.ProductCode;
                    // Same update for the web server fields.
                    m_webserver_package_info.InstalledVersion = e.Version;
                    m_reminder_view_model.webserver_installed_version_text = m_webserver_package_info.InstalledVersion.ToString();
                    m_reminder_view_model.webserver_option_text = m_webserver_package_info.OptionText;
                    m_reminder_view_model.webserver_version_text = (m_webserver_package_info.PackageVersion != null) ? m_webserver_package_info.PackageVersion.ToString() : string.Empty;
                }
                // Toad for Oracle 
                else if (lower_package_id.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // because it is related package containing new version, so the flow will not go into here more than once
                    m_toadfororacle_package_info.InstalledProductCode = e.ProductCode;
                    // Same update for the toadfororacle fields.
                    m_toadfororacle_package_info.InstalledVersion = e.Version;
                    m_reminder_view_model.toadfororacle_installed_version_text = m_toadfororacle_package_info.InstalledVersion.ToString();
                    m_reminder_view_model.toadfororacle_option_text = m_toadfororacle_package_info.OptionText;
                    m_reminder_view_model.toadfororacle_version_text = (m_toadfororacle_package_info.PackageVersion != null) ? m_toadfororacle_package_info.PackageVersion.ToString() : string.Empty;
                }

                // Invoke is synchronous, so this engine callback waits until RefreshUI has run on
                // the UI thread with the new view-model values before the engine goes on.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(RefreshUI), 0);
            }
            catch (Exception ex)
            {
                // Passing true asks for file and line information, so each frame logged below can
                // point to a source line when symbols are available.
                StackTrace stackTrace = new StackTrace(ex, true);
                for (int index = 0; index < stackTrace.FrameCount; ++index)
                {
                    StackFrame stackFrame = stackTrace.GetFrame(index);
                    Log.WriteLog("OnDetectRelatedMsiPackage() catch exception: {0}", stackFrame == null ? "null" : stackFrame.ToString());
                }
                // The full exception text is logged after the per-frame lines, and only ex.Message
                // reaches the user through the main window.
                Log.WriteLog("OnDetectRelatedMsiPackage() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Runs once for each package the engine plans. A product package keeps the engine's
        /// requested state only when its option text is Installing, Removing or Upgrading, and
        /// otherwise is set to RequestState.None so the engine leaves it alone.
        /// </summary>
        void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            try
            {
                WriteParameterToLogfile("OnPlanPackageBegin");
                Log.WriteLog("OnPlanPackageBegin --- 1: {0}", ListObjectProperties(e));

                // Uses the same case-insensitive prefix tests and the same order as
                // OnDetectRelatedMsiPackage, so a package id maps to the same product in both
                // handlers.
                if (e.PackageId.IndexOf(PackageIdType.RALLEREX, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (m_reminder_view_model.rallerex_option_text != OptionTextType.Installing
                        && m_reminder_view_model.rallerex_option_text != OptionTextType.Removing
                        && m_reminder_view_model.rallerex_option_text != OptionTextType.Upgrading
                        )
                    {
                        // Any other option text, including one never set, means no action for this
                        // package in this run.
                        e.State = RequestState.None;
                    }
                }
                else if (e.PackageId.IndexOf(PackageIdType.TICAC, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (m_reminder_view_model.ticac_option_text != OptionTextType.Installing
                        && m_reminder_view_model.ticac_option_text != OptionTextType.Removing
                        && m_reminder_view_model.ticac_option_text != OptionTextType.Upgrading
                        )
                    {
                        e.State = RequestState.None;
                    }
                }
                else if (e.PackageId.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (m_reminder_view_model.tdp_option_text != OptionTextType.Installing
                        && m_reminder_view_model.tdp_option_text != OptionTextType.Removing
                        && m_reminder_view_model.tdp_option_text != OptionTextType.Upgrading
                        )
                    {
                        e.State = RequestState.None;
                    }
                }
                else if (e.PackageId.IndexOf(PackageIdType.DECISON_POINT, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (m_reminder_view_model.decision_point_option_text != OptionTextType.Installing
                        && m_reminder_view_model.decision_point_option_text != OptionTextType.Removing
                        && m_reminder_view_model.decision_point_option_text != OptionTextType.Upgrading
                        )
                    {
                        e.State = RequestState.None;
                    }
                }
                else if (e.PackageId.IndexOf(PackageIdType.IIS, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (m_reminder_view_model.iis_option_text != OptionTextType.Installing
                        && m_reminder_view_model.iis_option_text != OptionTextType.Removing
                        && m_reminder_view_model.iis_option_text != OptionTextType.Upgrading
                        )
                    {
                        // This first check can leave the engine's state in place when the IIS
                        // option is Removing; the uninstall check below runs after it and
                        // overrides that.
                        e.State = RequestState.None;
                    }
                    // 不能卸载 IIS
                    if (IS_UNINSTALL)
                    {
                        // Because it comes last in the branch, this wins over the option text:
                        // during uninstall IIS is always planned as None.
                        Log.WriteLog("OnPlanPackageBegin IS_UNINSTALL=true, set State=RequestState.None");
                        e.State = RequestState.None;
                    }
                }
                else if (e.PackageId.IndexOf(PackageIdType.WEBSERVER, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (m_reminder_view_model.webserver_option_text != OptionTextType.Installing
                        && m_reminder_view_model.webserver_option_text != OptionTextType.Removing
                        && m_reminder_view_model.webserver_option_text != OptionTextType.Upgrading
                        )
                    {
                        e.State = RequestState.None;
                    }
                }
                else if (e.PackageId.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (m_reminder_view_model.toadfororacle_option_text != OptionTextType.Installing
                        && m_reminder_view_model.toadfororacle_option_text != OptionTextType.Removing
                        && m_reminder_view_model.toadfororacle_option_text != OptionTextType.Upgrading
                        )
                    {
                        e.State = RequestState.None;
                    }
                }
                // 其他 Package 总是不安装的
                else if (
                    ( e.PackageId.IndexOf("WriteTdpTrialKey.exe", StringComparison.OrdinalIgnoreCase) != 0 ) &&
                    ( e.PackageId.IndexOf("WriteProfessionalEditionsTDPTrialKey.exe", StringComparison.OrdinalIgnoreCase) != 0 ) &&
                    ( e.PackageId.IndexOf("WriteProfessionalEditionsDecisionPointTrialKey.exe", StringComparison.OrdinalIgnoreCase) != 0 ) &&
                    ( e.PackageId.IndexOf("vc_redist.x64_2019.exe", StringComparison.OrdinalIgnoreCase) != 0 )&&
                    ( e.PackageId.IndexOf("vc_redist.x86_2019.exe", StringComparison.OrdinalIgnoreCase) != 0 )
                )
                {
                    // Reached only when no product prefix matched. Ids that begin with one of the
                    // five helper names listed above keep the engine's requested state, and every
                    // other package is set to None. For example, "vc_redist.x64_2019.exe" keeps
                    // its state, while an id starting "Other" is skipped.
                    e.State = RequestState.None;
                }

                // The second log line records the state after this handler's changes, so "---1"
                // and "---2" in the log show whether the request was changed.
                Log.WriteLog("OnPlanPackageBegin ---2: {0}", ListObjectProperties(e));
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace(ex, true);
                for (int index = 0; index < stackTrace.FrameCount; ++index)
                {
                    StackFrame stackFrame = stackTrace.GetFrame(index);
                    Log.WriteLog("OnPlanPackageBegin() catch exception: {0}", stackFrame == null ? "null" : stackFrame.ToString());
                }
                Log.WriteLog("OnPlanPackageBegin() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }
        #endregion

        #region methods
        private void ShowUninstallConfirmWindow(int dummy)
        {
            try
            {
                Log.WriteLog("ShowUninstallConfirmWindow");
                // The dialog is given this bootstrapper instance.
                UninstallBundleConfirmWindow ubcw = new UninstallBundleConfirmWindow(this);

                // The comparison is an ordinal string equality on the texts set during detection;
                // both empty also counts as equal and passes an empty string through.
                if (m_reminder_view_model.rallerex_installed_version_text == m_reminder_view_model.rallerex_version_text)
                    ubcw.rallerex_installed_version = m_reminder_view_model.rallerex_installed_version_text;
                else
                    ubcw.rallerex_installed_version = string.Empty;

                // for ticac
                if (m_reminder_view_model.ticac_installed_version_text == m_reminder_view_model.ticac_version_text)
                    ubcw.ticac_installed_version = m_reminder_view_model.ticac_installed_version_text;
                else
                    ubcw.ticac_installed_version = string.Empty;


                // for tdp
                if (m_reminder_view_model.tdp_installed_version_text == m_reminder_view_model.tdp_version_text)
                    ubcw.tdp_installed_version = m_reminder_view_model.tdp_installed_version_text;
                else
                    ubcw.tdp_installed_version = string.Empty;


                // For Decision Point
                if (m_reminder_view_model.decision_point_installed_version_text == m_reminder_view_model.decision_point_version_text)
                    ubcw.decision_point_installed_version = m_reminder_view_model.decision_point_installed_version_text;
                else
                    ubcw.decision_point_installed_version = string.Empty;


                // for webserver
                if (m_reminder_view_model.webserver_installed_version_text == m_reminder_view_model.webserver_version_text)
                    ubcw.webserver_installed_version = m_reminder_view_model.webserver_installed_version_text;
                else
                    ubcw.webserver_installed_version = string.Empty;

                // for toadfororacle
                if (m_reminder_view_model.toadfororacle_installed_version_text == m_reminder_view_model.toadfororacle_version_text)
                    ubcw.toadfororacle_installed_version = m_reminder_view_model.toadfororacle_installed_version_text;
                else
                    ubcw.toadfororacle_installed_version = string.Empty;

                // Records exactly what the dialog received, which helps when a product
                // unexpectedly shows as not installed.
                Log.WriteLog("ShowUninstallConfirmWindow rallerex_installed_version={0},ticac_installed_version={1},tdp_installed_version={2},decision_point_installed_version={3}, webserver_installed_version={4}, toadfororacle_installed_version={5}", ubcw.rallerex_installed_version, ubcw.ticac_installed_version, ubcw.tdp_installed_version, ubcw.decision_point_installed_version, ubcw.webserver_installed_version, ubcw.toadfororacle_installed_version);
                // ShowDialog blocks until the dialog closes, so IS_UNINSTALL below is read only
                // after the user has finished with it.
                ubcw.ShowDialog();

                // The flag's value at this point selects the path: remove everything, or close the
                // installer.
                if (IS_UNINSTALL)
                {
                    Log.WriteLog("ShowUninstallConfirmWindow invoke UninstallAll");
                    // UninstallAll(0) is called before the progress window is shown, in this
                    // order.
                    UninstallAll(0);
                    m_main_window.ShowRemovingProgressWindow();
                }
                else
                {
                    Log.WriteLog("ShowUninstallConfirmWindow invoke btn_close_click");
                    // Any outcome other than IS_UNINSTALL being true ends in the same close
                    // handling as the window's close button.
                    btn_close_click(0);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace(ex, true);
                for (int index = 0; index < stackTrace.FrameCount; ++index)
                {
                    StackFrame stackFrame = stackTrace.GetFrame(index);
                    Log.WriteLog("ShowUninstallConfirmWindow() catch exception: {0}", stackFrame == null ? "null" : stackFrame.ToString());
                }
                Log.WriteLog("ShowUninstallConfirmWindow() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrators role. If
        /// it is not, the method relaunches the bundle with the "runas" verb and quits this engine
        /// with exit code 0.
        /// </summary>
        private void RunAsAdministrator()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                bool hasAdministrativeRight = principal.IsInRole(WindowsBuiltInRole.Administrator);
                Log.WriteLog("RunAsAdministrator() hasAdministrativeRight={0}", hasAdministrativeRight.ToString());
                if (!hasAdministrativeRight)
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.Verb = "runas";
                    // The engine's WixBundleSourceProcessPath string variable supplies the
                    // executable path to relaunch.
                    startInfo.FileName = base.Engine.StringVariables["WixBundleSourceProcessPath"];
                    try
                    {
                        // This has its own try so that a failed start, for example a declined
                        // elevation prompt, is only logged and the Quit below still runs.
                        Process.Start(startInfo);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLog("RunAsAdministrator() Exception.Message={0}", ex.Message);
                    }

                    Log.WriteLog("RunAsAdministrator() Quit");
                    // Quit is reached whether or not the elevated process started, so a
                    // non-administrator run of this instance always ends here.
                    Engine.Quit(0);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace(ex, true);
                for (int index = 0; index < stackTrace.FrameCount; ++index)
                {
                    StackFrame stackFrame = stackTrace.GetFrame(index);
                    Log.WriteLog("RunAsAdministrator() catch exception: {0}", stackFrame == null ? "null" : stackFrame.ToString());
                }
                Log.WriteLog("RunAsAdministrator() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }


        /// <summary>
        /// initialize related components
        /// </summary>
        private void Init()
        {
            // Everything in Init shares one catch, so a failure partway through leaves the later
            // bindings, images, engine variables and brushes unset.
            try
            {
                MainWindow window = new MainWindow(this);
                m_main_window = window;
                // Closing the main window shuts down the dispatcher, which ends the UI message
                // loop that the engine callbacks post to.
                window.Closed += (sender, e) => BootstrapperDispatcher.InvokeShutdown();

                Log.WriteLog("Command.Action={0} Command.Display={1}", base.Command.Action, base.Command.Display);
                // Install or Modify with full UI is the interactive path. Only this path enforces
                // a single running instance, shows the window right away and writes out the log
                // collector.
                if ((base.Command.Action == LaunchAction.Install
                    || base.Command.Action == LaunchAction.Modify)
                    && (base.Command.Display == Display.Full))
                {
                    SingleInstance.SingleInstanceRunOnce(this);

                    window.Show();
                    m_is_show_uninstall_confirm_window = false;
                    // The returned path is not used here; the method writes the file next to the
                    // log or returns an empty string.
                    ExtractToadIntelligenceCentralServerLogCollector();
                }
                else if (base.Command.Action == LaunchAction.Uninstall && base.Command.Display == Display.Full)
                {
                    // For a full-UI uninstall the main window stays hidden and the flag asks for
                    // the confirmation dialog instead.
                    window.Hide();
                    m_is_show_uninstall_confirm_window = true;
                }
                else if (base.Command.Action == LaunchAction.Uninstall && base.Command.Display == Display.Embedded)
                {
                    // An embedded uninstall only sets the quiet flag. Any other action and display
                    // pair sets none of these flags but still gets the bindings and defaults
                    // below.
                    m_is_uninstall_quiet = true;
                }

                // Every bound element shares the single view model, so the values written during
                // detection appear in all of these controls through their bindings.
                m_main_window.textblock_rallerex_option.DataContext = m_reminder_view_model;
                m_main_window.textblock_ticac_option.DataContext = m_reminder_view_model;
                m_main_window.textblock_tdp_option.DataContext = m_reminder_view_model;
                m_main_window.textblock_decision_point_option.DataContext = m_reminder_view_model;
                m_main_window.textblock_iis_option.DataContext = m_reminder_view_model;
                m_main_window.textblock_webserver_option.DataContext = m_reminder_view_model;
                m_main_window.textblock_toadfororacle_option.DataContext = m_reminder_view_model;

                m_main_window.lable_rallerex_version.DataContext = m_reminder_view_model;
                m_main_window.lable_ticac_version.DataContext = m_reminder_view_model;
                m_main_window.lable_tdp_version.DataContext = m_reminder_view_model;
                m_main_window.lable_decision_point_version.DataContext = m_reminder_view_model;
                m_main_window.lable_iis_version.DataContext = m_reminder_view_model;
                m_main_window.lable_webserver_version.DataContext = m_reminder_view_model;
                m_main_window.lable_toadfororacle_version.DataContext = m_reminder_view_model;

                m_main_window.lable_rallerex_installed_version.DataContext = m_reminder_view_model;
                m_main_window.lable_ticac_installed_version.DataContext = m_reminder_view_model;
                m_main_window.lable_tdp_installed_version.DataContext = m_reminder_view_model;
                m_main_window.lable_decision_point_installed_version.DataContext = m_reminder_view_model;
                m_main_window.lable_iis_installed_version.DataContext = m_reminder_view_model;
                m_main_window.lable_webserver_installed_version.DataContext = m_reminder_view_model;
                m_main_window.lable_toadfororacle_installed_version.DataContext = m_reminder_view_model;

                m_main_window.lable_rallerex_new_old_state.DataContext = m_reminder_view_model;
                m_main_window.lable_ticac_new_old_state.DataContext = m_reminder_view_model;
                m_main_window.lable_tdp_new_old_state.DataContext = m_reminder_view_model;
                m_main_window.lable_decision_point_new_old_state.DataContext = m_reminder_view_model;
                m_main_window.lable_iis_new_old_state.DataContext = m_reminder_view_model;
                m_main_window.lable_webserver_new_old_state.DataContext = m_reminder_view_model;
                m_main_window.lable_toadfororacle_new_old_state.DataContext = m_reminder_view_model;

                m_main_window.label_rallerex_version_xxxx_installed.DataContext = m_reminder_view_model;
                m_main_window.label_ticac_version_xxxx_installed.DataContext = m_reminder_view_model;
                m_main_window.label_tdp_version_xxxx_installed.DataContext = m_reminder_view_model;
                m_main_window.label_decision_point_version_xxxx_installed.DataContext = m_reminder_view_model;
                m_main_window.label_iis_version_xxxx_installed.DataContext = m_reminder_view_model;
                m_main_window.label_webserver_version_xxxx_installed.DataContext = m_reminder_view_model;
                m_main_window.label_toadfororacle_version_xxxx_installed.DataContext = m_reminder_view_model;

                // 这些在新的设计中不需要了，但因为数据结构的原因，仍旧保留着处理
                m_main_window.lable_rallerex_v_version.DataContext = m_reminder_view_model;
                m_main_window.lable_ticac_v_version.DataContext = m_reminder_view_model;
                m_main_window.lable_tdp_v_version.DataContext = m_reminder_view_model;
                m_main_window.lable_decision_point_v_version.DataContext = m_reminder_view_model;
                m_main_window.lable_iis_v_version.DataContext = m_reminder_view_model;
                m_main_window.lable_webserver_v_version.DataContext = m_reminder_view_model;
                m_main_window.lable_toadfororacle_v_version.DataContext = m_reminder_view_model;

                // The option images bind to the same view model as the text, so image and text for
                // a product change together.
                m_main_window.image_rallerex_option_image.DataContext = m_reminder_view_model;
                m_main_window.image_ticac_option_image.DataContext = m_reminder_view_model;
                m_main_window.image_tdp_option_image.DataContext = m_reminder_view_model;
                m_main_window.image_decision_point_option_image.DataContext = m_reminder_view_model;
                m_main_window.image_iis_option_image.DataContext = m_reminder_view_model;
                m_main_window.image_webserver_option_image.DataContext = m_reminder_view_model;
                m_main_window.image_toadfororacle_option_image.DataContext = m_reminder_view_model;

                m_main_window.textblock_InstallTDPAndToadForOracle.DataContext = m_reminder_view_model;

                ImageLoader loader = new ImageLoader();
                // The names are manifest resource names in the form namespace.folder.file.
                m_image_install = loader.GetImageSource("ToadBIInstaller.image.Install.png");
                m_image_upgrade = loader.GetImageSource("ToadBIInstaller.image.Upgrade.png");
                m_image_remove = loader.GetImageSource("ToadBIInstaller.image.Delete.png");

                // All twelve engine string variables start at "no" here, so no package-selection
                // variable is "yes" when Init finishes.
                base.Engine.StringVariables["InstallTeamServer"] = "no";
                base.Engine.StringVariables["InstallAdminConsole"] = "no";
                base.Engine.StringVariables["InstallDataPoint"] = "no";
                base.Engine.StringVariables["InstallDecisionPoint"] = "no";
                base.Engine.StringVariables["InstallIIS"] = "no";
                base.Engine.StringVariables["InstallWebServer"] = "no";
                base.Engine.StringVariables["InstallToadForOracle"] = "no";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";
                base.Engine.StringVariables["InstallVCRedistX64"] = "no";
                base.Engine.StringVariables["InstallVCRedistX86"] = "no";

                m_brush_gray_disable = new SolidColorBrush();
                // Opaque gray: alpha 255 with red, green and blue each 102.
                m_brush_gray_disable.Color = Color.FromArgb(255, 102, 102, 102);

                m_brush_green_rest = new SolidColorBrush();
                // Opaque green: alpha 255, red 51, green 153, blue 51.
                m_brush_green_rest.Color = Color.FromArgb(255, 51, 153, 51);                


                // The administrators-group check runs on a new thread so Init returns without
                // waiting for it. A Thread is a foreground thread by default, so it keeps the
                // process alive until it finishes.
                Thread startThread = new Thread(() =>
                    {
                        CheckIfUserInAdministratorsGroup();
                    });
                startThread.Start();

            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace(ex, true);
                for (int index = 0; index < stackTrace.FrameCount; ++index)
                {
                    StackFrame stackFrame = stackTrace.GetFrame(index);
                    Log.WriteLog("Init() catch exception: {0}", stackFrame == null ? "null" : stackFrame.ToString());
                }
                Log.WriteLog("Init() catch exception:\r\n{0}", ex.ToString());
                // Errors in Init are reported through m_main_window like the other handlers, and
                // the window is assigned at the start of the try.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// When cancel UAC, it will cause application exit. so we can know this strange behavior by this api.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void OnError(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs args)
        {
            // Every engine error is logged with all of its properties; only one exact combination
            // of values below gets further handling.
            WriteParameterToLogfile("OnError");
            Log.WriteLog("OnError {0}", ListObjectProperties(args));
            // All five conditions must hold: error code 1602, the lowercased message equal to that
            // text (trailing space included), ErrorType.Elevate, no package id and UIHint 21. Any
            // other error is only logged.
            if(args.ErrorCode == 1602 && args.ErrorMessage.ToLower() == "user cancelled installation. " && args.ErrorType == ErrorType.Elevate && args.PackageId == null && args.UIHint == 21)
            {
                // The flag is set on the main window before the two windows are closed, and the
                // window code can read it later.
                m_main_window.m_IsUserCancelElevateOnUAC = true;
                Log.WriteLog("OnError: User cancelled UAC elevate. set---m_main_window.m_IsUserCancelElevateOnUAC={0}", m_main_window.m_IsUserCancelElevateOnUAC);
                // Both calls go through the dispatcher synchronously, in this order: close the
                // removing-progress window, then hide the RALLEREX removal progress window.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(CloseRemovingProgressWindow), 0);
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(HideRemoveRALLEREXProgressWindow), 0);
            }
        }

        /// <summary>
        /// 提取 ToadIntelligenceCentralServerLogCollector.exe 位置
        /// </summary>
        private string ExtractToadIntelligenceCentralServerLogCollector()
        {
            // The result stays empty if anything fails or the log path has no usable folder, so
            // callers get either a written file path or an empty string.
            string fileLocation = string.Empty;
            try
            {
                // Reads the embedded resource under its manifest name; the whole stream is read
                // into a buffer sized to the stream's length.
                Stream stream = this.GetType().Assembly.GetManifestResourceStream("ToadBIInstaller.EmbeddedExe.ToadIntelligenceCentralServerLogCollector.exe1");
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);

                // The executable is placed in the same folder as the installer's log file.
                string logpath = GetLogPath();
                Log.WriteLog("ExtractToadIntelligenceCentralServerLogCollector() logFullPath: {0}",  logpath);
                
                int pos = logpath.LastIndexOf("\\");
                // The file is written only when the last backslash is past index 0. For example,
                // "C:\logs\setup.log" gives pos 7, the folder "C:\logs" and the target
                // "C:\logs\ToadIntelligenceCentralServerLogCollector.exe", while "\setup.log"
                // gives pos 0 and nothing is written.
                if (pos > 0) // logpath is not empty
                {
                    fileLocation = Path.Combine(logpath.Substring(0, pos), @"ToadIntelligenceCentralServerLogCollector.exe");
                    // File.WriteAllBytes replaces any existing file of that name.
                    File.WriteAllBytes(fileLocation, buffer);

                    Log.WriteLog("ExtractToadIntelligenceCentralServerLogCollector() ToadIntelligenceCentralServerLogCollector.exe saved in: {0}", fileLocation);
                }
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace(ex, true);
                for (int index = 0; index < stackTrace.FrameCount; ++index)
                {
                    StackFrame stackFrame = stackTrace.GetFrame(index);
                    Log.WriteLog("ExtractToadIntelligenceCentralServerLogCollector() catch exception: " + (stackFrame == null ? "null" : stackFrame.ToString()));
                }
                Log.WriteLog("ExtractToadIntelligenceCentralServerLogCollector() catch exception:\r\n{0}", ex.ToString());
            }
            
            // Failures are logged but not shown to the user, so the caller only sees an empty
            // path.
            return fileLocation;
        }
        #endregion


    }

}
