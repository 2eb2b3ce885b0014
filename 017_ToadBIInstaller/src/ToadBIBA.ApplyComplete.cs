/*
 * Handles the end of a Burn apply for a WPF installer window and then puts the window and the
 * machine back into a usable state. OnApplyComplete logs the result and reports any failure other
 * than a cancel. It sets one "just installed/removed" flag, hides or closes the progress windows,
 * restarts the server services after a RALLEREX install or upgrade, and turns every in-progress
 * button text back into its next action. It then either chains an uninstall or asks the engine to
 * detect again. The methods share the option texts in m_reminder_view_model, the m_is_just_*
 * flags, IS_UNINSTALL and m_related_bundle_operation, and UI work goes through
 * BootstrapperDispatcher.Invoke, which waits until each delegate has run. DisableControl and
 * EnableControl grey out and restore the same set of component controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Pipes;
using System.Security;
using System.Security.Principal;
using System.Management;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Newtonsoft.Json.Linq;
using Microsoft.Tools.WindowsInstallerXml;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows.Threading;

namespace ToadBIInstaller
{
    /// <summary>
    /// Toad BI application class
    /// </summary>
    public partial class ToadBIBA : BootstrapperApplication
    {
        /// <summary>
        /// Each UI step goes through BootstrapperDispatcher.Invoke, which does not return until the
        /// delegate has run on the dispatcher thread. So the steps below happen strictly in source
        /// order. The whole body sits in one try, so a failure anywhere is logged and shown instead
        /// of escaping into the engine. A throw also skips every later step, including the button
        /// reset and Engine.Detect.
        /// </summary>
        private void OnApplyComplete(
            object sender,
            ApplyCompleteEventArgs e)
        {

            try
            {
                // Logging comes first, so the call is recorded even if a later step throws.
                this.WriteParameterToLogfile("OnApplyComplete");
                // The full event arguments, including Status, are written out before any branch
                // reads them.
                Log.WriteLog("OnApplyComplete: {0}", this.ListObjectProperties(e));
                Log.WriteLog("OnApplyComplete Environment.UserName={0}", System.Environment.UserName);
                // Burn reports failure as a negative HRESULT in Status. 0x80070642 is the
                // user-cancel code and is only logged. Every other negative status shows
                // m_OperationMessage on the UI thread instead of the raw code.
                if (e.Status < 0)
                {
                    // X4 sets a minimum of four hex digits. A negative int is printed in its full
                    // two's-complement form, so -2147023294 is logged as 80070642.
                    Log.WriteLog("OnApplyComplete(), {0} return error: 0x{1}", sender, e.Status.ToString("X4"));
                    // -2147023294 is the signed 32-bit form of 0x80070642, because Status is an
                    // int.
                    if (e.Status == -2147023294) //0x80070642
                    {
                        Log.WriteLog("OnApplyComplete(), ignore error 0x80070642: User cancelled installation");
                    }
                    else
                    {
                        // The handler does not return after showing the message. The flags, the
                        // button texts and the final Detect below still run on a failed apply.
                        this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), m_OperationMessage);
                    }
                }
                // The version text is copied from the view model whatever the Status was.
                this.m_main_window.RallerexVersionText = m_reminder_view_model.rallerex_version_text;
                // This flag is set on every completion, including a failed or cancelled one.
                this.m_main_window.InstalledComponent = true;
                // Only the first matching component in this else-if chain gets its "just
                // installed/removed" flag. The chain tests RALLEREX first, then TDP, Decision Point,
                // IIS and Toad for Oracle. This relies on one component being applied per run.
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Installing || m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrading)
                {
                    Log.WriteLog("OnApplyComplete set m_is_just_installed_rallerex = true");
                    // This is the only branch that runs the log collector and the service restart.
                    // RALLEREX being Installing or Upgrading is the sole trigger.
                    m_is_just_installed_rallerex = true;

                    // A fresh LogCollector is created and run to completion before the services
                    // are restarted.
                    LogCollector logCollector = new LogCollector();
                    logCollector.Run();
                    // ReStartService can block this handler while each service leaves
                    // StartPending. Detect below starts only after the services have settled.
                    this.ReStartService();

                    // The TDP state is logged here because it decides whether the admin console is
                    // removed in this branch or in the TDP block further down.
                    Log.WriteLog("OnApplyComplete m_reminder_view_model.tdp_option_text={0}", this.m_reminder_view_model.tdp_option_text);
                    // A RALLEREX install or upgrade without TDP being installed or upgraded removes the
                    // admin console here. When TDP is Installing or Upgrading, the block further
                    // down removes it instead.
                    if (m_reminder_view_model.tdp_option_text != OptionTextType.Install && m_reminder_view_model.tdp_option_text != OptionTextType.Upgrade)
                    {
                        // The 0 is a placeholder argument that fits the Action<int> signature. The
                        // target method is not shown here.
                        this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.UninstallAdminConsole), 0);
                    }

                }
                else if (m_reminder_view_model.rallerex_option_text == OptionTextType.Removing)
                {
                    Log.WriteLog("OnApplyComplete set m_is_just_removed_rallerex = true");
                    // A RALLEREX removal stops the chain, so a TDP change in the same run sets no
                    // TDP flag.
                    m_is_just_removed_rallerex = true;
                }
                else if (m_reminder_view_model.tdp_option_text == OptionTextType.Installing || m_reminder_view_model.tdp_option_text == OptionTextType.Upgrading)
                {
                    Log.WriteLog("OnApplyComplete set m_is_just_installed_toad_data_point = true");
                    // TDP gets a flag only when RALLEREX is in none of the three busy states.
                    m_is_just_installed_toad_data_point = true;
                }
                else if (m_reminder_view_model.tdp_option_text == OptionTextType.Removing)
                {
                    Log.WriteLog("OnApplyComplete set m_is_just_removed_tdp = true");
                    // This is the only "removed" flag besides RALLEREX. Decision Point, IIS and
                    // Toad for Oracle have no removed flag in this chain.
                    m_is_just_removed_tdp = true;
                }
                else if (m_reminder_view_model.decision_point_option_text == OptionTextType.Installing || m_reminder_view_model.decision_point_option_text == OptionTextType.Upgrading)
                {
                    Log.WriteLog("OnApplyComplete set m_is_just_installed_toad_decision_point = true");
                    // Decision Point is tested only for Installing or Upgrading. A Decision Point
                    // removal falls through the chain and sets no flag.
                    m_is_just_installed_toad_decision_point = true;
                }
                else if (m_reminder_view_model.iis_option_text == OptionTextType.Installing || m_reminder_view_model.iis_option_text == OptionTextType.Upgrading)
                {
                    Log.WriteLog("OnApplyComplete set m_is_just_installed_iis = true");
                    // The IIS flag is reached only if none of RALLEREX, TDP or Decision Point is
                    // busy.
                    m_is_just_installed_iis = true;
                }
                else if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Installing || m_reminder_view_model.toadfororacle_option_text == OptionTextType.Upgrading)
                {
                    Log.WriteLog("OnApplyComplete set m_is_just_installed_toad_for_oracle = true");
                    // This is the last link. The ticac and webserver option texts never set a flag
                    // here.
                    m_is_just_installed_toad_for_oracle = true;
                }

                // The TDP install progress window is hidden before the admin console is
                // uninstalled, so the uninstall runs with that window gone.
                if (m_reminder_view_model.tdp_option_text == OptionTextType.Installing || m_reminder_view_model.tdp_option_text == OptionTextType.Upgrading)
                {
                    Log.WriteLog("OnApplyComplete call HideInstallProgressWindow 1");
                    // This block does not depend on the flag chain above. It runs whenever TDP is
                    // Installing or Upgrading, even if RALLEREX took the first branch.
                    this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.HideInstallProgressWindow), 0);
                    //the admin console is using the tdp, need uninstall the admin console firstly
                    this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.UninstallAdminConsole), 0);
                }

                // The first branch runs only when RALLEREX is being removed while the TDP button does
                // not read Remove. Otherwise a TDP removal still hides the same remove progress
                // window through the else branch.
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Removing && m_reminder_view_model.tdp_option_text != OptionTextType.Remove)
                {
                    Log.WriteLog("OnApplyComplete call HideRemoveRALLEREXProgressWindow 1");
                    // With RALLEREX Removing and TDP reading Remove, this branch is skipped. The
                    // else branch then acts only if TDP itself is Removing.
                    this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.HideRemoveRALLEREXProgressWindow), 0);
                }
                else if (m_reminder_view_model.tdp_option_text == OptionTextType.Removing)
                {
                    Log.WriteLog("OnApplyComplete call HideRemoveRALLEREXProgressWindow 2");
                    // Both branches call the same method and differ only in the log tag. The
                    // window is hidden at most once per completion.
                    this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.HideRemoveRALLEREXProgressWindow), 0);
                }


                // The folder cleanup runs before the option texts are reset below, because it
                // needs the Upgrading state, and that state is overwritten a few lines later.
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrading)
                {
                    // The RALLEREX cleanup takes priority. When RALLEREX and ticac are both
                    // Upgrading, only the RALLEREX folder method runs.
                    DeleteTorritixRALLEREXEmptyFolder();
                }
                else if (m_reminder_view_model.ticac_option_text == OptionTextType.Upgrading)
                {
                    // The ticac cleanup runs only when RALLEREX is not Upgrading.
                    DeleteTorritixAdminConsoleEmptyFolder();
                }

                //init the button texts
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Installing)
                {
                    // Each component is reset by three separate ifs: Installing becomes Remove,
                    // Removing becomes Install, and Upgrading becomes Remove. A value changed by
                    // one if can never match the next, because neither Remove nor Install is a
                    // busy state. For example, Installing turns into Remove, and the Removing
                    // check then sees Remove and leaves it alone. Any other value passes through
                    // unchanged.
                    m_reminder_view_model.rallerex_option_text = OptionTextType.Remove;
                }
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Removing)
                {
                    m_reminder_view_model.rallerex_option_text = OptionTextType.Install;
                }
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrading)
                {
                    m_reminder_view_model.rallerex_option_text = OptionTextType.Remove;
                }

                // The ticac text follows the same three-step reset, even though ticac sets no
                // "just installed" flag above.
                if (m_reminder_view_model.ticac_option_text == OptionTextType.Installing)
                {
                    m_reminder_view_model.ticac_option_text = OptionTextType.Remove;
                }
                if (m_reminder_view_model.ticac_option_text == OptionTextType.Removing)
                {
                    m_reminder_view_model.ticac_option_text = OptionTextType.Install;
                }
                if (m_reminder_view_model.ticac_option_text == OptionTextType.Upgrading)
                {
                    m_reminder_view_model.ticac_option_text = OptionTextType.Remove;
                }

                // The TDP reset has to come after the admin console and progress-window blocks
                // above, because those blocks read the Installing, Upgrading and Removing states
                // that this overwrites.
                if (m_reminder_view_model.tdp_option_text == OptionTextType.Installing)
                {
                    m_reminder_view_model.tdp_option_text = OptionTextType.Remove;
                }
                if (m_reminder_view_model.tdp_option_text == OptionTextType.Removing)
                {
                    m_reminder_view_model.tdp_option_text = OptionTextType.Install;
                }
                if (m_reminder_view_model.tdp_option_text == OptionTextType.Upgrading)
                {
                    m_reminder_view_model.tdp_option_text = OptionTextType.Remove;
                }

                // Decision Point Removing is reset to Install here, even though the flag chain
                // ignored it.
                if (m_reminder_view_model.decision_point_option_text == OptionTextType.Installing)
                {
                    m_reminder_view_model.decision_point_option_text = OptionTextType.Remove;
                }
                if (m_reminder_view_model.decision_point_option_text == OptionTextType.Removing)
                {
                    m_reminder_view_model.decision_point_option_text = OptionTextType.Install;
                }
                if (m_reminder_view_model.decision_point_option_text == OptionTextType.Upgrading)
                {
                    m_reminder_view_model.decision_point_option_text = OptionTextType.Remove;
                }

                // The IIS text is reset the same way, so after a failed or cancelled apply the
                // button still flips to its next action.
                if (m_reminder_view_model.iis_option_text == OptionTextType.Installing)
                {
                    m_reminder_view_model.iis_option_text = OptionTextType.Remove;
                }
                if (m_reminder_view_model.iis_option_text == OptionTextType.Removing)
                {
                    m_reminder_view_model.iis_option_text = OptionTextType.Install;
                }
                if (m_reminder_view_model.iis_option_text == OptionTextType.Upgrading)
                {
                    m_reminder_view_model.iis_option_text = OptionTextType.Remove;
                }

                // The webserver text is reset here and checked by DisableControl, but it has no
                // flag in OnApplyComplete.
                if (m_reminder_view_model.webserver_option_text == OptionTextType.Installing)
                {
                    m_reminder_view_model.webserver_option_text = OptionTextType.Remove;
                }
                if (m_reminder_view_model.webserver_option_text == OptionTextType.Removing)
                {
                    m_reminder_view_model.webserver_option_text = OptionTextType.Install;
                }
                if (m_reminder_view_model.webserver_option_text == OptionTextType.Upgrading)
                {
                    m_reminder_view_model.webserver_option_text = OptionTextType.Remove;
                }

                // This is the last component reset. After it no option text can be left in
                // Installing, Removing or Upgrading.
                if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Installing)
                {
                    m_reminder_view_model.toadfororacle_option_text = OptionTextType.Remove;
                }
                if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Removing)
                {
                    m_reminder_view_model.toadfororacle_option_text = OptionTextType.Install;
                }
                if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Upgrading)
                {
                    m_reminder_view_model.toadfororacle_option_text = OptionTextType.Remove;
                }

                // IS_UNINSTALL is cleared before the close handler is invoked, so a later
                // completion does not close the window a second time.
                if (this.IS_UNINSTALL)
                {
                    Log.WriteLog("OnApplyComplete invoke btn_close_click");
                    // IS_UNINSTALL is tested only after the button texts are reset, so the close
                    // handler sees the settled texts.
                    this.IS_UNINSTALL = false;
                    // The close handler runs before the downgrade and Detect logic below. Both of
                    // those still run after the window-close request.
                    this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.btn_close_click), 0);
                }

                // On a downgrade the uninstall of the current bundle is chained automatically. If
                // the user refused UAC elevation, the code only re-detects, which avoids repeating
                // a prompt the user already declined.
                if (m_related_bundle_operation == RelatedOperation.Downgrade)
                {
                    // m_IsUserCancelElevateOnUAC is read from the main window, where the elevation
                    // outcome is recorded.
                    Log.WriteLog("OnApplyComplete, m_related_bundle_operation == RelatedOperation.Downgrade, m_main_window.m_IsUserCancelElevateOnUAC={0}",
                                    m_main_window.m_IsUserCancelElevateOnUAC.ToString());
                    if (!m_main_window.m_IsUserCancelElevateOnUAC)
                    {
                        Log.WriteLog("OnApplyComplete invoke btn_uninstall_click");
                        // The operation is reset to None before starting the uninstall, so the
                        // completion of that uninstall takes the Detect branch instead of looping.
                        m_related_bundle_operation = RelatedOperation.None;
                        // Because Invoke waits, btn_uninstall_click has already run before this
                        // handler goes on to close the removing progress window.
                        this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.btn_uninstall_click), 0);
                    }
                    else
                    {
                        // The declined-elevation path ends in Detect, just like an ordinary
                        // completion, but m_related_bundle_operation stays Downgrade.
                        Log.WriteLog("OnApplyComplete Engine.Detect");
                        // Engine.Detect refreshes the package states, so the versions and buttons
                        // match what is now on disk.
                        this.Engine.Detect();
                    }
                }
                else
                {
                    Log.WriteLog("OnApplyComplete Engine.Detect");
                    // Every completion that is not a downgrade ends in Detect, whether it
                    // succeeded or failed. The buttons are then rebuilt from the detected state.
                    this.Engine.Detect();
                }

                //for uninstall
                this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.CloseRemovingProgressWindow), 0);

            }
            catch (Exception ex)
            {
                // StackTrace(ex, true) asks for file and line data, which appears only when
                // symbols are available. A frame that comes back null is logged as "null" rather
                // than skipped.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("OnApplyComplete() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                // ex.ToString() adds the message and any inner exceptions that the per-frame lines
                // do not show.
                Log.WriteLog("OnApplyComplete() catch exception:\r\n{0}", ex.ToString());
                // Only ex.Message reaches the user. The stack details stay in the log.
                this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal,
                                                    new Action<string>(m_main_window.ShowErrorMessage), ex.Message);

            }

        }

        /// <summary>
        /// Brings the four main server services back to Running after an install or upgrade. Each
        /// service is tried in its own try block, so one missing or failing service does not stop
        /// the rest. The first pass starts stopped services, the second pass only checks the
        /// result, and the third step starts RALLEREXWebServer only when some service in the first two
        /// passes is not Running or threw.
        /// </summary>
        private void ReStartService()
        {
            // The outer try covers only the work outside the three inner try blocks, which handle
            // each service on their own.
            try
            {
                // restartFlag starts true and is only ever cleared. One non-Running status or one
                // exception in the first two passes is enough to trigger the third step.
                bool restartFlag = true;
                // One ServiceController is reused by changing ServiceName for each service. Status
                // is read fresh after each rename.
                ServiceController controller = new ServiceController();
                // The services are processed in this array order. Each started service is waited
                // on before the next name is set, so they come up one at a time.
                string[] services = { "ToadIntelligenceCentral", "ToadIntelligenceCentralProxy", "ToadBIAppServer", "ToadIntelligenceCentralWebServer" };
                for (int i = 0; i < services.Length; i++)
                {
                    try
                    {
                        // Setting ServiceName makes the controller point at the new service.
                        // Reading Status for a name that is not installed throws
                        // InvalidOperationException, which the catch below turns into restartFlag
                        // = false.
                        controller.ServiceName = services[i];
                        // This reading of Status is the one the start decision below is based on.
                        Log.WriteLog("ReStartService()-1 The Services {0} status is {1}.", services[i].ToString(), controller.Status.ToString());
                        // StopPending counts as stopped, so the service is started after the
                        // pending stop. The wait ends once the service leaves StartPending, so a
                        // service that fails and returns to Stopped does not block this thread.
                        if (controller.Status == ServiceControllerStatus.Stopped || controller.Status == ServiceControllerStatus.StopPending)
                        {
                            // Start sends the start request and returns without waiting. The
                            // status is still StartPending when WaitWhileStartPending is entered.
                            controller.Start();
                            WaitWhileStartPending(controller);
                            // The status logged here is the one cached by the last Refresh in
                            // WaitWhileStartPending. It may be Running or, for a service that
                            // failed, Stopped.
                            Log.WriteLog("ReStartService()-1 The Services {0} status update  to {1}.", services[i].ToString(), controller.Status.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including a service that is not installed, clears
                        // restartFlag. That triggers the RALLEREXWebServer fallback below.
                        restartFlag = false;
                        // The frames are logged one by one, then the whole exception. The loop
                        // then moves on to the next service instead of giving up.
                        StackTrace st = new StackTrace(ex, true);
                        for (int j = 0; j < st.FrameCount; j++)
                        {
                            StackFrame sf = st.GetFrame(j);
                            Log.WriteLog("ReStartService()-1 catch exception: " + (sf == null ? "null" : sf.ToString()));
                        }
                        Log.WriteLog("ReStartService()-1 catch exception:\r\n{0}", ex.ToString());
                    }
                }

                // The second pass re-reads every status after all the starts in the first pass are
                // done. A service that stopped again in the meantime is caught here.
                for (int i = 0; i < services.Length; i++)
                {
                    try
                    {
                        // The controller is renamed again, so Status here is a fresh read, not the
                        // value from the first pass.
                        controller.ServiceName = services[i];
                        Log.WriteLog("ReStartService()-2 The Services {0} status is {1}.", services[i].ToString(), controller.Status.ToString());

                        // The second pass catches services that were already Starting or Paused in
                        // the first pass, since those states were not started there.
                        if (controller.Status != ServiceControllerStatus.Running)
                        {
                            // For example, a service left Stopped after a failed start clears the
                            // flag here, even though its start call did not throw.
                            restartFlag = false;
                            // This log line reuses the "status update" wording, but it reports a
                            // status that was only checked here, not changed.
                            Log.WriteLog("ReStartService()-2 The Services {0} status update  to {1}.", services[i].ToString(), controller.Status.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // An unknown service name also lands here in the second pass, so a missing
                        // service clears the flag twice.
                        restartFlag = false;
                        StackTrace st = new StackTrace(ex, true);
                        for (int j = 0; j < st.FrameCount; j++)
                        {
                            StackFrame sf = st.GetFrame(j);
                            Log.WriteLog("ReStartService()-2 catch exception: " + (sf == null ? "null" : sf.ToString()));
                        }
                        Log.WriteLog("ReStartService()-2 catch exception:\r\n{0}", ex.ToString());
                    }
                }

                // RALLEREXWebServer is touched only when the main set did not fully come up, so it acts
                // as an alternative web server service name.
                if (!restartFlag)
                {
                    try
                    {
                        // This name is used only in the third step and is handled like one
                        // first-pass entry: started only if Stopped or StopPending, then waited
                        // on.
                        controller.ServiceName = "RALLEREXWebServer";
                        Log.WriteLog("ReStartService()-3 The Services {0} status is {1}.", controller.ServiceName, controller.Status.ToString());
                        if (controller.Status == ServiceControllerStatus.Stopped || controller.Status == ServiceControllerStatus.StopPending)
                        {
                            controller.Start();
                            WaitWhileStartPending(controller);
                            // This is the last status log of the restart sequence. Nothing here
                            // checks whether this service reached Running.
                            Log.WriteLog("ReStartService()-3 The Services {0} status update  to {1}.", controller.ServiceName, controller.Status.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // restartFlag is not read after this point.
                        restartFlag = false;
                        StackTrace st = new StackTrace(ex, true);
                        for (int j = 0; j < st.FrameCount; j++)
                        {
                            StackFrame sf = st.GetFrame(j);
                            Log.WriteLog("ReStartService()-3 catch exception: " + (sf == null ? "null" : sf.ToString()));
                        }
                        Log.WriteLog("ReStartService()-3 catch exception:\r\n{0}", ex.ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception caught here ends the restart quietly: it is logged and never shown
                // to the user.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("ReStartService() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("ReStartService() catch exception:\r\n{0}", ex.ToString());
            }
        }

        /// <summary>
        /// ServiceController caches Status, so each Refresh is needed to see the service's current
        /// state. The loop checks every 250 ms and returns only when the status is no longer
        /// StartPending, whatever it became.
        /// </summary>
        private static void WaitWhileStartPending(ServiceController controller)
        {
            // The first Refresh comes before the first check. Without it the cached pre-Start
            // value, such as Stopped, would end the loop at once.
            controller.Refresh();
            while (controller.Status == ServiceControllerStatus.StartPending)
            {
                // Sleep blocks the calling thread, which is the OnApplyComplete thread when called
                // through ReStartService.
                System.Threading.Thread.Sleep(250);
                controller.Refresh();
            }
        }

        /// <summary>
        /// The int parameter only lets the method be queued as Action&lt;int&gt; through
        /// BootstrapperDispatcher.Invoke. Errors are shown, not thrown, so a UI failure does not
        /// end the engine callback.
        /// </summary>
        private void CloseRemovingProgressWindow(int a)
        {
            try
            {
                // This only forwards to the main window. Any error is handled by the catch below.
                m_main_window.CloseRemovingProgressWindow();
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("CloseRemovingProgressWindow() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("CloseRemovingProgressWindow() catch exception:\r\n{0}", ex.ToString());
                // The error message is routed through the same dispatcher. When this method is
                // already running on that dispatcher's thread, Invoke runs the delegate inline.
                this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal,
                  new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// This follows the same pattern as CloseRemovingProgressWindow: the int is a placeholder
        /// for Action&lt;int&gt;, and errors are logged and shown instead of thrown.
        /// </summary>
        private void HideInstallProgressWindow(int a)
        {
            try
            {
                // OnApplyComplete calls this before UninstallAdminConsole, and it runs to
                // completion first.
                m_main_window.HideInstallProgressWindow();
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("HideInstallProgressWindow() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("HideInstallProgressWindow() catch exception:\r\n{0}", ex.ToString());
                this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// This is the same wrapper again. OnApplyComplete calls it from either of two branches but
        /// at most once per completion.
        /// </summary>
        private void HideRemoveRALLEREXProgressWindow(int a)
        {
            try
            {
                // The same main-window method hides the window for both a RALLEREX removal and a
                // TDP removal.
                m_main_window.HideRemoveRALLEREXProgressWindow();
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("HideRemoveRALLEREXProgressWindow() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("HideRemoveRALLEREXProgressWindow() catch exception:\r\n{0}", ex.ToString());
                this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// This greys out all component buttons, version labels and borders while an operation
        /// runs. Only the border of the first component found in a busy state, checked in the same
        /// order as OnApplyComplete, gets the disabled gray background.
        /// </summary>
        private void DisableControl()
        {
            try
            {

                // The option buttons are disabled first. Their foreground is not changed here, and
                // EnableControl sets it back to White.
                this.m_main_window.textblock_rallerex_option.IsEnabled = false;
                this.m_main_window.textblock_ticac_option.IsEnabled = false;
                this.m_main_window.textblock_tdp_option.IsEnabled = false;
                this.m_main_window.textblock_decision_point_option.IsEnabled = false;
                this.m_main_window.textblock_iis_option.IsEnabled = false;
                this.m_main_window.textblock_webserver_option.IsEnabled = false;
                this.m_main_window.textblock_toadfororacle_option.IsEnabled = false;

                // The version labels follow the same order as the buttons: rallerex, ticac, tdp,
                // decision_point, iis, webserver, toadfororacle.
                this.m_main_window.lable_rallerex_v_version.IsEnabled = false;
                this.m_main_window.lable_ticac_v_version.IsEnabled = false;
                this.m_main_window.lable_tdp_v_version.IsEnabled = false;
                this.m_main_window.lable_decision_point_v_version.IsEnabled = false;
                this.m_main_window.lable_iis_v_version.IsEnabled = false;
                this.m_main_window.lable_webserver_v_version.IsEnabled = false;
                this.m_main_window.lable_toadfororacle_v_version.IsEnabled = false;

                // IsEnabled is cleared on every border, but only one border's background changes
                // below.
                this.m_main_window.border_rallerex_green.IsEnabled = false;
                this.m_main_window.border_ticac_green.IsEnabled = false;
                this.m_main_window.border_tdp_green.IsEnabled = false;
                this.m_main_window.border_decision_point_green.IsEnabled = false;
                this.m_main_window.border_iis_green.IsEnabled = false;
                this.m_main_window.border_webserver_green.IsEnabled = false;
                this.m_main_window.border_toadfororacle_green.IsEnabled = false;
                // For example, with RALLEREX Installing and TDP Upgrading, only
                // border_rallerex_green turns gray. With nothing in a busy state, no background
                // changes at all.
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Installing ||
                    m_reminder_view_model.rallerex_option_text == OptionTextType.Removing ||
                    m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrading)
                {
                    this.m_main_window.border_rallerex_green.Background = m_brush_gray_disable;
                }
                else if (m_reminder_view_model.ticac_option_text == OptionTextType.Installing ||
                         m_reminder_view_model.ticac_option_text == OptionTextType.Removing ||
                         m_reminder_view_model.ticac_option_text == OptionTextType.Upgrading)
                {
                    this.m_main_window.border_ticac_green.Background = m_brush_gray_disable;
                }
                else if (m_reminder_view_model.tdp_option_text == OptionTextType.Installing ||
                         m_reminder_view_model.tdp_option_text == OptionTextType.Removing ||
                         m_reminder_view_model.tdp_option_text == OptionTextType.Upgrading)
                {
                    this.m_main_window.border_tdp_green.Background = m_brush_gray_disable;
                }
                else if (m_reminder_view_model.decision_point_option_text == OptionTextType.Installing ||
                         m_reminder_view_model.decision_point_option_text == OptionTextType.Removing ||
                         m_reminder_view_model.decision_point_option_text == OptionTextType.Upgrading)
                {
                    this.m_main_window.border_decision_point_green.Background = m_brush_gray_disable;
                }
                else if (m_reminder_view_model.iis_option_text == OptionTextType.Installing ||
                         m_reminder_view_model.iis_option_text == OptionTextType.Removing ||
                         m_reminder_view_model.iis_option_text == OptionTextType.Upgrading)
                {
                    this.m_main_window.border_iis_green.Background = m_brush_gray_disable;
                }
                else if (m_reminder_view_model.webserver_option_text == OptionTextType.Installing ||
                         m_reminder_view_model.webserver_option_text == OptionTextType.Removing ||
                         m_reminder_view_model.webserver_option_text == OptionTextType.Upgrading)
                {
                    this.m_main_window.border_webserver_green.Background = m_brush_gray_disable;
                }
                else if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Installing ||
                         m_reminder_view_model.toadfororacle_option_text == OptionTextType.Removing ||
                         m_reminder_view_model.toadfororacle_option_text == OptionTextType.Upgrading)
                {
                    this.m_main_window.border_toadfororacle_green.Background = m_brush_gray_disable;
                }


            }
            catch (Exception ex)
            {
                // A failure part way through leaves the earlier controls disabled and the later
                // ones untouched. The message is shown but not undone.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("DisableControl() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("DisableControl() catch exception:\r\n{0}", ex.ToString());

                this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal,
                                    new Action<string>(m_main_window.ShowErrorMessage), ex.Message);

            }
        }

        /// <summary>
        /// This re-enables every control and resets the foregrounds and backgrounds, which undoes
        /// DisableControl. Every border gets the green rest brush whatever gray was applied before.
        /// The int parameter is unused and only fits the Action&lt;int&gt; dispatcher signature.
        /// </summary>
        private void EnableControl(int a)
        {
            try
            {
                // Re-enabling also forces a White foreground, so any color set while disabled is
                // overwritten.
                this.m_main_window.textblock_rallerex_option.IsEnabled = true;
                this.m_main_window.textblock_rallerex_option.Foreground = Brushes.White;
                this.m_main_window.textblock_ticac_option.IsEnabled = true;
                this.m_main_window.textblock_ticac_option.Foreground = Brushes.White;
                this.m_main_window.textblock_tdp_option.IsEnabled = true;
                this.m_main_window.textblock_tdp_option.Foreground = Brushes.White;
                this.m_main_window.textblock_decision_point_option.IsEnabled = true;
                this.m_main_window.textblock_decision_point_option.Foreground = Brushes.White;
                this.m_main_window.textblock_iis_option.IsEnabled = true;
                this.m_main_window.textblock_iis_option.Foreground = Brushes.White;
                this.m_main_window.textblock_webserver_option.IsEnabled = true;
                this.m_main_window.textblock_webserver_option.Foreground = Brushes.White;
                this.m_main_window.textblock_toadfororacle_option.IsEnabled = true;
                this.m_main_window.textblock_toadfororacle_option.Foreground = Brushes.White;

                // The labels get the same enable-and-White pair as the option buttons.
                this.m_main_window.lable_rallerex_v_version.IsEnabled = true;
                this.m_main_window.lable_rallerex_v_version.Foreground = Brushes.White;
                this.m_main_window.lable_ticac_v_version.IsEnabled = true;
                this.m_main_window.lable_ticac_v_version.Foreground = Brushes.White;
                this.m_main_window.lable_tdp_v_version.IsEnabled = true;
                this.m_main_window.lable_tdp_v_version.Foreground = Brushes.White;
                this.m_main_window.lable_decision_point_v_version.IsEnabled = true;
                this.m_main_window.lable_decision_point_v_version.Foreground = Brushes.White;
                this.m_main_window.lable_iis_v_version.IsEnabled = true;
                this.m_main_window.lable_iis_v_version.Foreground = Brushes.White;
                this.m_main_window.lable_webserver_v_version.IsEnabled = true;
                this.m_main_window.lable_webserver_v_version.Foreground = Brushes.White;
                this.m_main_window.lable_toadfororacle_v_version.IsEnabled = true;
                this.m_main_window.lable_toadfororacle_v_version.Foreground = Brushes.White;


                // All seven borders are enabled again before their backgrounds are reset.
                this.m_main_window.border_rallerex_green.IsEnabled = true;
                this.m_main_window.border_ticac_green.IsEnabled = true;
                this.m_main_window.border_tdp_green.IsEnabled = true;
                this.m_main_window.border_decision_point_green.IsEnabled = true;
                this.m_main_window.border_iis_green.IsEnabled = true;
                this.m_main_window.border_webserver_green.IsEnabled = true;
                this.m_main_window.border_toadfororacle_green.IsEnabled = true;
                // Every border gets m_brush_green_rest, including the six that DisableControl
                // never grayed.
                this.m_main_window.border_rallerex_green.Background = m_brush_green_rest;
                this.m_main_window.border_ticac_green.Background = m_brush_green_rest;
                this.m_main_window.border_tdp_green.Background = m_brush_green_rest;
                this.m_main_window.border_decision_point_green.Background = m_brush_green_rest;
                this.m_main_window.border_iis_green.Background = m_brush_green_rest;
                this.m_main_window.border_webserver_green.Background = m_brush_green_rest;
                this.m_main_window.border_toadfororacle_green.Background = m_brush_green_rest;
            }
            catch (Exception ex)
            {
                // The stack frames are logged first and then the full exception, the same as in
                // the other handlers. A partial restore is left as it is.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("EnableControl() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("EnableControl() catch exception:\r\n{0}", ex.ToString());

                this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal,
                                    new Action<string>(m_main_window.ShowErrorMessage), ex.Message);

            }
        }
    }
}
