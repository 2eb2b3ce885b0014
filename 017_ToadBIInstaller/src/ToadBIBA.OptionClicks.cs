/*
 * Turns the installer's per-product option clicks into work for the WiX Burn engine, based on each
 * package's current option text (Install, Upgrade or Remove). Each try/catch click handler sets
 * the Burn string variables to a baseline, builds the operation message, moves the package info
 * and reminder view model to the matching in-progress state and disables the controls. Install and
 * Remove request Engine.Detect and then Engine.Plan, and OnPlanComplete calls Apply on a
 * successful plan. Four of the six Upgrade paths instead pass the package to UpgradeMsiPackage on
 * a new thread. Two handlers, tdp_option_click and toadfororacle_option_click, remove their
 * package only after a flagged earlier removal.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace ToadBIInstaller
{
    public partial class ToadBIBA : BootstrapperApplication
    {
        /// <summary>
        /// Runs the admin console package's pending action, chosen by
        /// m_ticac_package_info.OptionText. Install and Remove go through Detect and Plan, Upgrade
        /// goes to UpgradeMsiPackage on its own thread, and any other text only re-enables the
        /// controls.
        /// </summary>
        public void ticac_option_click()
        {
            try
            {
                // Every click starts from this baseline: all component Install* variables are set
                // to yes, and the trial-key and VC redist flags to no. This keeps values left by
                // an earlier click out of this plan, and each branch below then switches off only
                // the one variable it needs.
                base.Engine.StringVariables["InstallTeamServer"] = "yes";
                base.Engine.StringVariables["InstallAdminConsole"] = "yes";
                base.Engine.StringVariables["InstallDataPoint"] = "yes";
                base.Engine.StringVariables["InstallDecisionPoint"] = "yes";
                base.Engine.StringVariables["InstallIIS"] = "yes";
                base.Engine.StringVariables["InstallWebServer"] = "yes";
                base.Engine.StringVariables["InstallToadForOracle"] = "yes";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";
                base.Engine.StringVariables["InstallVCRedistX64"] = "no";
                base.Engine.StringVariables["InstallVCRedistX86"] = "no";

                // Used only to build the operation message.
                string productname = "Toad™ Intelligence Central Admin Console";

                if (m_ticac_package_info.OptionText == OptionTextType.Install)
                {
                    // The message is built from OptionText before OptionText moves to its -ing
                    // state, so it holds the requested verb, then a space, then the product name.
                    m_OperationMessage = m_ticac_package_info.OptionText + " " + productname;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    // The package info and the reminder view model get the same in-progress value
                    // so the two stay in step. If this handler runs again while that value holds,
                    // the value matches none of Install, Upgrade or Remove, and the call falls to
                    // the final else.
                    m_ticac_package_info.OptionText = OptionTextType.Installing;
                    m_reminder_view_model.ticac_option_text = OptionTextType.Installing;
                    // Controls are disabled before any engine work starts; nothing in this method
                    // turns them back on for the Install, Upgrade or Remove branches.
                    DisableControl();
                    // Detect is requested before Plan so planning works on freshly detected
                    // package states. OnPlanComplete, which has the PlanComplete handler
                    // signature, is where Apply is called once planning succeeds.
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);
                }
                else if (m_ticac_package_info.OptionText == OptionTextType.Upgrade)
                {
                    m_OperationMessage = m_ticac_package_info.OptionText + " " + productname;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_ticac_package_info.OptionText = OptionTextType.Upgrading;
                    m_reminder_view_model.ticac_option_text = OptionTextType.Upgrading;
                    DisableControl();
                    // UpgradeMsiPackage runs on a new foreground thread that is never joined. This
                    // method returns at once and does not call Detect or Plan for an upgrade.
                    Thread t1 = new Thread(() =>
                    {
                        UpgradeMsiPackage(m_ticac_package_info);
                    });
                    t1.Start();
                }
                else if (m_ticac_package_info.OptionText == OptionTextType.Remove)
                {
                    m_OperationMessage = m_ticac_package_info.OptionText + " " + productname;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_ticac_package_info.OptionText = OptionTextType.Removing;
                    m_reminder_view_model.ticac_option_text = OptionTextType.Removing;
                    DisableControl();
                    // After the all-yes baseline, only the admin console flag is set to no, so the
                    // Modify plan sees that one component flagged off while every other flag stays
                    // yes.
                    base.Engine.StringVariables["InstallAdminConsole"] = "no";
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Modify);
                }
                else
                {
                    // Reached when OptionText is none of Install, Upgrade or Remove, for example
                    // an -ing state set by an earlier click. EnableControl runs synchronously on
                    // the dispatcher thread with the argument 0.
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<Int32>(EnableControl), 0);
                }
            }
            catch (Exception ex)
            {
                // StackTrace(ex, true) captures file and line details where symbols exist. Each
                // frame is logged on its own line, with a null frame written as "null", then the
                // whole exception is logged, and the message is shown through ShowErrorMessage on
                // the dispatcher thread.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("ticac_option_click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("ticac_option_click() catch exception:\r\n{0}", ex.ToString());
                // Invoke is synchronous, so this call waits until the error message has been
                // handed to the main window on its own thread.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as the admin console handler for the Data Point package, with
        /// three additions. It opens the install progress window for Install and Upgrade, and it
        /// writes a Data Point trial key chosen from which other packages exist. On Remove it acts
        /// only as part of a RALLEREX removal chain.
        /// </summary>
        public void tdp_option_click()
        {
            try
            {
                base.Engine.StringVariables["InstallTeamServer"] = "yes";
                base.Engine.StringVariables["InstallAdminConsole"] = "yes";
                base.Engine.StringVariables["InstallDataPoint"] = "yes";
                base.Engine.StringVariables["InstallDecisionPoint"] = "yes";
                base.Engine.StringVariables["InstallIIS"] = "yes";
                base.Engine.StringVariables["InstallWebServer"] = "yes";
                base.Engine.StringVariables["InstallToadForOracle"] = "yes";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";
                base.Engine.StringVariables["InstallVCRedistX64"] = "no";
                base.Engine.StringVariables["InstallVCRedistX86"] = "no";
                string productname = "Toad™ Data Point Professional";

                if (m_tdp_package_info.OptionText == OptionTextType.Install)
                {
                    // The progress window opens first, before the message and the state change,
                    // unlike the admin console handler, which opens no window.
                    m_main_window.ShowInstallProgressWindow();
                    m_OperationMessage = m_tdp_package_info.OptionText + " " + productname;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_tdp_package_info.OptionText = OptionTextType.Installing;
                    m_reminder_view_model.tdp_option_text = OptionTextType.Installing;
                    DisableControl();
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);

                    // The && binds tighter than ||, so this reads (no RALLEREX and no RALLEREX admin console
                    // package) or no Decision Point package; either case writes the Professional
                    // Editions Data Point key instead of the plain Data Point trial key.
                    if (String.Empty == m_rallerex_package_info.PackageId && String.Empty == m_ticac_package_info.PackageId || String.Empty == m_decision_point_package_info.PackageId)
                    {
                        // For example, with no RALLEREX package, an admin console package and a
                        // Decision Point package, the test is (true && false) || false = false, so
                        // the plain trial key is written. Remove the Decision Point package and
                        // the test becomes true, which selects the Professional Editions key.
                        base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                        RegistryOperator.WriteToadDataPointProfessionalEditionsInstallerDataPointTrialKey();
                    }
                    else
                    {
                        base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "yes";
                        base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                        RegistryOperator.WriteToadDataPointTrialKey();
                    }
                }
                else if (m_tdp_package_info.OptionText == OptionTextType.Upgrade)
                {
                    m_main_window.ShowInstallProgressWindow();
                    m_OperationMessage = m_tdp_package_info.OptionText + " " + productname;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_tdp_package_info.OptionText = OptionTextType.Upgrading;
                    m_reminder_view_model.tdp_option_text = OptionTextType.Upgrading;
                    DisableControl();
                    Thread t1 = new Thread(() =>
                    {
                        // The lambda reads m_tdp_package_info when the new thread runs, not when
                        // the thread is created.
                        UpgradeMsiPackage(m_tdp_package_info);
                    });
                    t1.Start();

                    // Same grouping as the install branch: (no RALLEREX and no admin console) or no
                    // Decision Point package picks the Professional Editions key. This runs right
                    // after the upgrade thread starts, so the key is written while that upgrade
                    // may still be in progress.
                    if (String.Empty == m_rallerex_package_info.PackageId && String.Empty == m_ticac_package_info.PackageId || String.Empty == m_decision_point_package_info.PackageId)
                    {
                        // On the Upgrade path the registry key is written here on the calling
                        // thread; nothing checks whether UpgradeMsiPackage has succeeded.
                        base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                        RegistryOperator.WriteToadDataPointProfessionalEditionsInstallerDataPointTrialKey();
                    }
                    else
                    {
                        base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "yes";
                        base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                        RegistryOperator.WriteToadDataPointTrialKey();
                    }
                }
                else if (m_tdp_package_info.OptionText == OptionTextType.Remove)
                {
                    // Data Point is removed only when it follows a RALLEREX removal; the flag is
                    // cleared first so the chain runs only once.
                    if (m_is_just_removed_rallerex == true)
                    {
                        m_is_just_removed_rallerex = false;
                        m_OperationMessage = m_tdp_package_info.OptionText + " " + productname;
                        InstallerType.SetOperationMessage(m_OperationMessage);
                        m_tdp_package_info.OptionText = OptionTextType.Removing;
                        m_reminder_view_model.tdp_option_text = OptionTextType.Removing;
                        DisableControl();
                        // Only InstallDataPoint is set to no, so the Modify plan keeps every other
                        // component flagged yes. The RALLEREX removal progress window opens after
                        // Plan is requested.
                        base.Engine.StringVariables["InstallDataPoint"] = "no";
                        base.Engine.Detect();
                        base.Engine.Plan(LaunchAction.Modify);
                        m_main_window.ShowRemoveRALLEREXProgressWindow();
                    }
                    else
                    {
                        // Without a preceding RALLEREX removal, this sets a flag and re-runs detection
                        // instead of planning a removal; the detect handlers decide what happens
                        // next.
                        m_is_just_installed_toad_data_point = true;
                        // This path neither disables the controls nor sets an operation message.
                        base.Engine.Detect();
                    }
                }
                else
                {
                    // As in the admin console handler, a click in any other state only re-enables
                    // the controls.
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<Int32>(EnableControl), 0);
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("tdp_option_click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("tdp_option_click() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Follows the admin console handler's flow for the Decision Point package. On Install and
        /// Upgrade it also writes a Professional Editions Decision Point trial key, but only when
        /// both the RALLEREX and admin console PackageId values are empty.
        /// </summary>
        public void decision_point_option_click()
        {
            try
            {
                base.Engine.StringVariables["InstallTeamServer"] = "yes";
                base.Engine.StringVariables["InstallAdminConsole"] = "yes";
                base.Engine.StringVariables["InstallDataPoint"] = "yes";
                base.Engine.StringVariables["InstallDecisionPoint"] = "yes";
                base.Engine.StringVariables["InstallIIS"] = "yes";
                base.Engine.StringVariables["InstallWebServer"] = "yes";
                base.Engine.StringVariables["InstallToadForOracle"] = "yes";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";
                base.Engine.StringVariables["InstallVCRedistX64"] = "no";
                base.Engine.StringVariables["InstallVCRedistX86"] = "no";

                string productname = "Toad™ Decision Point Professional";
                if (m_decision_point_package_info.OptionText == OptionTextType.Install)
                {
                    m_OperationMessage = m_decision_point_package_info.OptionText + " " + productname;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_decision_point_package_info.OptionText = OptionTextType.Installing;
                    m_reminder_view_model.decision_point_option_text = OptionTextType.Installing;
                    DisableControl();
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);

                    // Only when neither the RALLEREX nor the admin console package is present does
                    // Decision Point get the Professional Editions trial key; otherwise no key is
                    // written here.
                    if (String.Empty == m_rallerex_package_info.PackageId && String.Empty == m_ticac_package_info.PackageId)//if not have package RALLEREX or RALLEREX-CA
                    {
                        // For example, if both PackageId values are String.Empty, the variable is
                        // set to yes and the registry key is written. If either holds an ID,
                        // InstallWriteProfessionalEditionsDecisionPointTrialKey stays at its
                        // baseline value of no, and no key is written.
                        base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "yes";
                        RegistryOperator.WriteToadDataPointProfessionalEditionsInstallerDecisionPointTrialKey();
                    }
                }
                else if (m_decision_point_package_info.OptionText == OptionTextType.Upgrade)
                {
                    m_OperationMessage = m_decision_point_package_info.OptionText + " " + productname;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_decision_point_package_info.OptionText = OptionTextType.Upgrading;
                    m_reminder_view_model.decision_point_option_text = OptionTextType.Upgrading;
                    DisableControl();
                    Thread t1 = new Thread(() =>
                    {
                        UpgradeMsiPackage(m_decision_point_package_info);
                    });
                    t1.Start();

                    // Uses the same test as the install branch. It runs on this thread right after
                    // the upgrade thread starts, so the key is written whether or not the upgrade
                    // has finished.
                    if (String.Empty == m_rallerex_package_info.PackageId && String.Empty == m_ticac_package_info.PackageId)//if not have package RALLEREX or RALLEREX-CA
                    {
                        base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "yes";
                        RegistryOperator.WriteToadDataPointProfessionalEditionsInstallerDecisionPointTrialKey();
                    }
                }
                else if (m_decision_point_package_info.OptionText == OptionTextType.Remove)
                {
                    m_OperationMessage = m_decision_point_package_info.OptionText + " " + productname;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_decision_point_package_info.OptionText = OptionTextType.Removing;
                    m_reminder_view_model.decision_point_option_text = OptionTextType.Removing;
                    DisableControl();
                    // Only InstallDecisionPoint is set to no before the Modify plan.
                    base.Engine.StringVariables["InstallDecisionPoint"] = "no";
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Modify);
                }
                else
                {
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<Int32>(EnableControl), 0);
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("decision_point_option_click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("decision_point_option_click() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Handles the IIS option. Its Upgrade does not use UpgradeMsiPackage: it stops the
        /// RALLEREXWebServer service and plans a fresh Install. A Remove click is accepted but
        /// starts nothing.
        /// </summary>
        public void iis_option_click()
        {
            try
            {
                base.Engine.StringVariables["InstallTeamServer"] = "yes";
                base.Engine.StringVariables["InstallAdminConsole"] = "yes";
                base.Engine.StringVariables["InstallDataPoint"] = "yes";
                base.Engine.StringVariables["InstallDecisionPoint"] = "yes";
                base.Engine.StringVariables["InstallIIS"] = "yes";
                base.Engine.StringVariables["InstallWebServer"] = "yes";
                base.Engine.StringVariables["InstallToadForOracle"] = "yes";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";
                base.Engine.StringVariables["InstallVCRedistX64"] = "no";
                base.Engine.StringVariables["InstallVCRedistX86"] = "no";

                string productname = "Toad™ Intelligence Central Web Server";

                if (m_iis_package_info.OptionText == OptionTextType.Install)
                {
                    m_OperationMessage = m_iis_package_info.OptionText + " " + productname;
                    // This handler does not call SetOperationMessage inside its branches; the
                    // message is posted once, after the whole if chain.
                    m_iis_package_info.OptionText = OptionTextType.Installing;
                    m_reminder_view_model.iis_option_text = OptionTextType.Installing;
                    DisableControl();
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);
                }
                else if (m_iis_package_info.OptionText == OptionTextType.Upgrade)
                {
                    m_OperationMessage = m_iis_package_info.OptionText + " " + productname;
                    m_iis_package_info.OptionText = OptionTextType.Upgrading;
                    m_reminder_view_model.iis_option_text = OptionTextType.Upgrading;
                    DisableControl();
                    // The service is stopped before Detect and Plan. InstalledVersion is cleared
                    // to null and InstalledProductCode to an empty string, so the package info no
                    // longer records an installed copy, and the upgrade then runs as a plain
                    // Install plan.
                    var svcOperator = new ServiceOperator();
                    svcOperator.StopService("RALLEREXWebServer");
                    m_iis_package_info.InstalledVersion = null;
                    m_iis_package_info.InstalledProductCode = String.Empty;
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);
                }
                else if (m_iis_package_info.OptionText != OptionTextType.Remove)
                {
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<Int32>(EnableControl), 0);
                }

                // Runs on every path that gets this far. On the Remove and else paths
                // m_OperationMessage was not reassigned, so the message from the previous
                // operation is posted again.
                InstallerType.SetOperationMessage(m_OperationMessage);
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("iis_option_click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("iis_option_click() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Handles the web server option. When both the IIS and web server packages are set to
        /// Install or Upgrade, the whole click is passed to iis_option_click. Otherwise this method
        /// drives the web server package itself, the same way the IIS handler drives IIS, and it
        /// adds a Remove path.
        /// </summary>
        public void webserver_option_click()
        {
            try
            {
                // For example, IIS at Upgrade and web server at Install hands the click to
                // iis_option_click and returns. IIS at Remove and web server at Install falls
                // through to the web server's own Install branch below.
                if (m_iis_package_info.OptionText == OptionTextType.Install || m_iis_package_info.OptionText == OptionTextType.Upgrade)
                {
                    if (m_webserver_package_info.OptionText == OptionTextType.Install || m_webserver_package_info.OptionText == OptionTextType.Upgrade)
                    {
                        iis_option_click();
                        return;
                    }
                }
                // This baseline leaves out InstallIIS and InstallToadForOracle, so those two keep
                // whatever value they already had.
                base.Engine.StringVariables["InstallTeamServer"] = "yes";
                base.Engine.StringVariables["InstallAdminConsole"] = "yes";
                base.Engine.StringVariables["InstallDataPoint"] = "yes";
                base.Engine.StringVariables["InstallDecisionPoint"] = "yes";
                base.Engine.StringVariables["InstallWebServer"] = "yes";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";
                base.Engine.StringVariables["InstallVCRedistX64"] = "no";
                base.Engine.StringVariables["InstallVCRedistX86"] = "no";

                string productname = "Toad™ Intelligence Central Web Server";

                if (m_webserver_package_info.OptionText == OptionTextType.Install)
                {
                    m_OperationMessage = m_webserver_package_info.OptionText + " " + productname;
                    m_webserver_package_info.OptionText = OptionTextType.Installing;
                    m_reminder_view_model.webserver_option_text = OptionTextType.Installing;
                    DisableControl();
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);
                }
                else if (m_webserver_package_info.OptionText == OptionTextType.Upgrade)
                {
                    m_OperationMessage = m_webserver_package_info.OptionText + " " + productname;
                    m_webserver_package_info.OptionText = OptionTextType.Upgrading;
                    m_reminder_view_model.webserver_option_text = OptionTextType.Upgrading;
                    DisableControl();

                    // Uses the same stop, clear and reinstall sequence as the IIS upgrade, applied
                    // to m_webserver_package_info.
                    var svcOperator = new ServiceOperator();
                    svcOperator.StopService("RALLEREXWebServer");
                    m_webserver_package_info.InstalledVersion = null;
                    m_webserver_package_info.InstalledProductCode = String.Empty;
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);
                }
                else if (m_webserver_package_info.OptionText == OptionTextType.Remove)
                {
                    m_OperationMessage = m_webserver_package_info.OptionText + " " + productname;
                    m_webserver_package_info.OptionText = OptionTextType.Removing;
                    m_reminder_view_model.webserver_option_text = OptionTextType.Removing;
                    DisableControl();
                    // Only InstallWebServer is set to no before the Modify plan.
                    base.Engine.StringVariables["InstallWebServer"] = "no";
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Modify);
                }
                else
                {
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<Int32>(EnableControl), 0);
                }
                // Posted after the chain, as in iis_option_click; on the else path it repeats the
                // previous message.
                InstallerType.SetOperationMessage(m_OperationMessage);
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("webserver_option_click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("webserver_option_click() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Handles the option for m_toadfororacle_package_info. Install plans through the engine
        /// and Upgrade hands the package to UpgradeMsiPackage on a new thread. Remove acts only
        /// after a flagged RALLEREX or Data Point removal.
        /// </summary>
        public void toadfororacle_option_click()
        {
            try
            {
                // This baseline leaves out InstallIIS, which keeps its previous value.
                base.Engine.StringVariables["InstallTeamServer"] = "yes";
                base.Engine.StringVariables["InstallAdminConsole"] = "yes";
                base.Engine.StringVariables["InstallDataPoint"] = "yes";
                base.Engine.StringVariables["InstallDecisionPoint"] = "yes";
                base.Engine.StringVariables["InstallWebServer"] = "yes";
                base.Engine.StringVariables["InstallToadForOracle"] = "yes";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";
                base.Engine.StringVariables["InstallVCRedistX64"] = "no";
                base.Engine.StringVariables["InstallVCRedistX86"] = "no";
                string productname = "Toad™ For Oracle";

                if (m_toadfororacle_package_info.OptionText == OptionTextType.Install)
                {
                    m_OperationMessage = m_toadfororacle_package_info.OptionText + " " + productname;
                    m_toadfororacle_package_info.OptionText = OptionTextType.Installing;
                    m_reminder_view_model.toadfororacle_option_text = OptionTextType.Installing;
                    DisableControl();
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);
                    // Here the progress window opens after Plan is requested, while the Upgrade
                    // branch opens it before the thread starts.
                    m_main_window.ShowInstallProgressWindow();
                }
                else if (m_toadfororacle_package_info.OptionText == OptionTextType.Upgrade)
                {
                    m_OperationMessage = m_toadfororacle_package_info.OptionText + " " + productname;
                    m_toadfororacle_package_info.OptionText = OptionTextType.Upgrading;
                    m_reminder_view_model.toadfororacle_option_text = OptionTextType.Upgrading;
                    DisableControl();
                    m_main_window.ShowInstallProgressWindow();
                    Thread t1 = new Thread(() =>
                    {
                        UpgradeMsiPackage(m_toadfororacle_package_info);
                    });
                    t1.Start();
                }
                else if (m_toadfororacle_package_info.OptionText == OptionTextType.Remove)
                {
                    // Toad for Oracle is removed only as a follow-on to removing RALLEREX or Data
                    // Point; a direct Remove click with neither flag set does nothing and leaves
                    // the controls as they are.
                    if (m_is_just_removed_rallerex == true || m_is_just_removed_tdp == true)
                    {
                        // Both flags are cleared whichever one caused this path, so one earlier
                        // removal allows exactly one follow-on removal here.
                        m_is_just_removed_rallerex = false;
                        m_is_just_removed_tdp = false;
                        m_OperationMessage = m_toadfororacle_package_info.OptionText + " " + productname;
                        m_toadfororacle_package_info.OptionText = OptionTextType.Removing;
                        m_reminder_view_model.toadfororacle_option_text = OptionTextType.Removing;
                        DisableControl();
                        // Only InstallToadForOracle is set to no before Modify; the RALLEREX
                        // removal progress window opens last.
                        base.Engine.StringVariables["InstallToadForOracle"] = "no";
                        base.Engine.Detect();
                        base.Engine.Plan(LaunchAction.Modify);
                        m_main_window.ShowRemoveRALLEREXProgressWindow();
                    }
                }
                else
                {
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<Int32>(EnableControl), 0);
                }

                // On the Remove path with neither flag set, m_OperationMessage was not reassigned,
                // so the message stored by the previous operation is posted again.
                InstallerType.SetOperationMessage(m_OperationMessage);
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("toadfororacle_option_click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("toadfororacle_option_click() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// The Int32 parameter is ignored; these overloads have the Action&lt;Int32&gt; shape that
        /// this class uses with BootstrapperDispatcher.Invoke. The Data Point folder variable is
        /// written first, so it is already set before the click handler starts any engine work.
        /// </summary>
        public void tdp_option_click(Int32 a)
        {
            SetTDPInstallFolder();
            tdp_option_click();
        }

        /// <summary>
        /// Ignores its argument and forwards to the parameterless handler; no install folder is set
        /// up.
        /// </summary>
        public void webserver_option_click(Int32 a)
        {
            webserver_option_click();
        }

        /// <summary>
        /// Ignores its argument and forwards to the parameterless rallerex_option_click.
        /// </summary>
        public void rallerex_option_click(Int32 a)
        {
            rallerex_option_click();
        }

        /// <summary>
        /// Writes BurnVariableTOInstallDir before running the click handler, in the same order as
        /// the Data Point overload.
        /// </summary>
        public void toadfororacle_option_click(Int32 a)
        {
            SetTOInstallFolder();
            toadfororacle_option_click();
        }

        /// <summary>
        /// Builds the Data Point folder from the RALLEREX drive letter and the package's major.minor
        /// version. For example, drive D and version 5.2 of a ".x64.msi" package give D:\Program
        /// Files\Fabrikam\Toad Data Point 5.2\; any other package goes under Program Files (x86).
        /// </summary>
        private void SetTDPInstallFolder()
        {
            string exepath = string.Empty;
            string driver = RegistryOperator.GetRALLEREXInstallDriver();
            // If the RALLEREX drive cannot be read, the folder falls back to drive C.
            if (string.IsNullOrEmpty(driver) == true)
            {
                Log.WriteLog("SetTDPInstallFolder() GetRALLEREXInstallDriver() result=null, set default driver=C");
                driver = "C";
            }

            string version = m_tdp_package_info.PackageVersion.Major.ToString() + "." + m_tdp_package_info.PackageVersion.Minor.ToString();
            // Contains does a case-sensitive ordinal match, so an ID holding ".X64.MSI" in
            // capitals, or no ".x64.msi" at all, selects the Program Files (x86) folder.
            if (m_tdp_package_info.PackageId.Contains(".x64.msi") == true)
                exepath = driver + @":\Program Files\Fabrikam\Toad Data Point " + version + @"\";
            else
                exepath = driver + @":\Program Files (x86)\Fabrikam\Toad Data Point " + version + @"\";

            Log.WriteLog("SetTDPInstallFolder() result=" + exepath);
            // The path is stored in the Burn variable and then read back from the engine for the
            // log, so the log shows the value the engine actually holds.
            base.Engine.StringVariables["BurnVariableTDPInstallDir"] = exepath;
            Log.WriteLog("SetTDPInstallFolder() BurnVariableTDPInstallDir=" + base.Engine.StringVariables["BurnVariableTDPInstallDir"]);
        }

        /// <summary>
        /// Builds the Toad for Oracle folder under Program Files on the RALLEREX drive, for example
        /// C:\Program Files\Fabrikam\Toad for Oracle 16.1\ for version 16.1. There is no x86
        /// variant.
        /// </summary>
        private void SetTOInstallFolder()
        {
            string exepath = string.Empty;
            string driver = RegistryOperator.GetRALLEREXInstallDriver();
            // Uses the same fallback to drive C as SetTDPInstallFolder when no drive is returned.
            if (string.IsNullOrEmpty(driver) == true)
            {
                Log.WriteLog("SetTOInstallFolder() GetRALLEREXInstallDriver() result=null, set default driver=C");
                driver = "C";
            }

            string version = m_toadfororacle_package_info.PackageVersion.Major.ToString() + "." + m_toadfororacle_package_info.PackageVersion.Minor.ToString();
            exepath = driver + @":\Program Files\Fabrikam\Toad for Oracle " + version + @"\";

            Log.WriteLog("SetTOInstallFolder() result=" + exepath);
            // Written to the engine and then read back for the log, as in SetTDPInstallFolder.
            base.Engine.StringVariables["BurnVariableTOInstallDir"] = exepath;
            Log.WriteLog("SetTOInstallFolder() BurnVariableTOInstallDir=" + base.Engine.StringVariables["BurnVariableTOInstallDir"]);
        }


        /// <summary>
        /// Uninstalls the bundle. The controls are disabled first, then six component flags are set
        /// to no (InstallIIS is not among them), and Plan(Uninstall) is requested without a Detect
        /// call in this method. The Int32 argument is ignored.
        /// </summary>
        public void btn_uninstall_click(Int32 a)
        {
            try
            {
                DisableControl();
                base.Engine.StringVariables["InstallTeamServer"] = "no";
                base.Engine.StringVariables["InstallAdminConsole"] = "no";
                base.Engine.StringVariables["InstallDataPoint"] = "no";
                base.Engine.StringVariables["InstallDecisionPoint"] = "no";
                base.Engine.StringVariables["InstallWebServer"] = "no";
                base.Engine.StringVariables["InstallToadForOracle"] = "no";
                base.Engine.Plan(LaunchAction.Uninstall);
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("btn_uninstall_click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("btn_uninstall_click() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Shuts down BootstrapperDispatcher synchronously, which ends its message processing; the
        /// argument is ignored.
        /// </summary>
        public void btn_close_click(Int32 a)
        {
            try
            {
                BootstrapperDispatcher.InvokeShutdown();
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("btn_close_click() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("btn_close_click() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Takes a completed plan to Apply. Status is an HRESULT, so zero or a positive value means
        /// planning succeeded. A negative status is only logged: no Apply is made, and nothing here
        /// re-enables the controls.
        /// </summary>
        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            try
            {

                WriteParameterToLogfile("OnPlanComplete");
                WriteLog("OnPlanComplete Environment.UserName={0}", Environment.UserName);
                Log.WriteLog("OnPlanComplete {0}", ListObjectProperties(e));
                if (e.Status >= 0)
                {
                    Log.WriteLog("OnPlanComplete---2 {0}", ListObjectProperties(e));
                    try
                    {
                        // The window handle is fetched on the dispatcher thread, which owns the
                        // window, through a synchronous Invoke. m_main_window_handle is then
                        // logged and passed to Apply as the parent window for the engine's run.
                        BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(GetMainWindowHandle), 0);
                        Log.WriteLog("OnPlanComplete m_main_window_handle={0}", m_main_window_handle);
                        base.Engine.Apply(m_main_window_handle);
                    }
                    catch (Exception exception1)
                    {
                        // A failure of the handle fetch or of Apply is only logged by its message;
                        // unlike the outer catch, it shows no error to the user.
                        Log.WriteLog("OnPlanComplete Exception={0}", exception1.Message.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("OnPlanComplete() catch exception: {0}", (sf == null) ? "null" : sf.ToString());
                }
                Log.WriteLog("OnPlanComplete() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }
    }
}
