/*
 * Handles the WiX bootstrapper's related-bundle detect and plan callbacks, and after detection
 * finishes it chains follow-up actions from one package to the next. Operations recorded for
 * related bundles during detection are read back during planning, so that bundles being upgraded
 * or updated are marked for removal. OnDetectComplete picks the installer variant from which
 * package IDs are empty and handles pending uninstall requests. It then runs the follow-up steps
 * in a fixed order. Each step reads and clears "just installed" or "just removed" flags held in
 * fields and checks the option texts of the reminder view model. UI work is passed through
 * BootstrapperDispatcher.Invoke, and uninstall entries in the registry are scanned to read
 * installed versions or to remove an older web-server product through msiexec.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Markup;
 
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using System.Management;
using System.Drawing;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;
using System.DirectoryServices;

namespace ToadBIInstaller
{
	public partial class ToadBIBA : BootstrapperApplication
	{
        #region local handlers
        /// <summary>
        /// Map from a related-product key to the operation the engine reported for it during
        /// detection. The comparer ignores case, so keys that differ only in letter case share one
        /// entry. A later report for the same key overwrites the earlier one.
        /// </summary>
        private readonly Dictionary<string, RelatedOperation> m_related_bundle_operations = new Dictionary<string, RelatedOperation>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Plan callback for a related bundle. It can only change e.State to Absent. When no
        /// operation was recorded for e.BundleId, or the recorded one is neither MajorUpgrade nor
        /// MinorUpdate, the state the engine proposed is left as it is.
        /// </summary>
        private void OnPlanRelatedBundle(object sender, PlanRelatedBundleEventArgs e)
        {
            try
            {
                WriteParameterToLogfile("OnPlanRelatedBundle");
                Log.WriteLog("OnPlanRelatedBundle---1 {0}", ListObjectProperties(e));

                RelatedOperation related_operation;
                // TryGetValue keeps a bundle that was never seen in detection from throwing. Such
                // a bundle simply keeps its planned state.
                if (m_related_bundle_operations.TryGetValue(e.BundleId, out related_operation) &&
                    (related_operation == RelatedOperation.MajorUpgrade || related_operation == RelatedOperation.MinorUpdate))
                {
                    // Absent asks the engine to plan removal of the related bundle, so the older
                    // bundle is taken off as part of this run.
                    e.State = RequestState.Absent;
                }

                // Logging e again after the change puts the before and after states side by side
                // in the log.
                Log.WriteLog("OnPlanRelatedBundle---2 {0}", ListObjectProperties(e));
            }
            catch (Exception ex)
            {
                // The frames are logged one at a time first, and then the whole exception text.
                // The log therefore holds file and line details even when the message alone would
                // be vague. The same pattern is used in every catch below.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("OnPlanRelatedBundle() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("OnPlanRelatedBundle() catch exception:\r\n{0}", ex.ToString());
                // Invoke runs ShowErrorMessage on the dispatcher's thread and waits for it to
                // finish, because the main window is a WPF object owned by that thread.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

 
        /// <summary>
        /// Detect callback for each related product. It only records what the engine reported.
        /// Nothing is planned here; OnPlanRelatedBundle reads the map later.
        /// </summary>
        private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            try
            {
                WriteParameterToLogfile("OnDetectRelatedBundle");
                Log.WriteLog("OnDetectRelatedBundle {0}", ListObjectProperties(e));

                // This is remembered for OnPlanRelatedBundle, which runs after detection. The
                // operation is kept per related bundle; the single field holds the last one reported.
                m_related_bundle_operation = e.Operation;
                // The indexer adds a new entry or replaces an existing one, so detecting the same
                // product twice does not throw.
                m_related_bundle_operations[e.ProductCode] = e.Operation;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("OnDetectRelatedBundle() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("OnDetectRelatedBundle() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

 
        /// <summary>
        /// Runs once detection is over and sets up the session. It first sets the installer
        /// variant, then serves a pending uninstall-confirm or quiet-uninstall request. Next it
        /// runs the chained follow-ups and finally resizes the UI. Any exception ends the rest of
        /// the sequence and is shown to the user.
        /// </summary>
        private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            try
            {
#region Initialize the Installer Type
                WriteParameterToLogfile("OnDetectComplete");
                Log.WriteLog("OnDetectComplete {0}", ListObjectProperties(e));

                // Picks the installer variant from which package IDs are empty. The order of these
                // tests matters: when RALLEREX and TICAC are both absent, the result is Data Point
                // Professional no matter what else is present. The last branch is reached when
                // Decision Point is present.
                if (string.Empty == m_rallerex_package_info.PackageId && string.Empty == m_ticac_package_info.PackageId)
                {
                    InstallerType.SetInstallerType(InstallerType.INSTALLER_TYPE.ToadDataPointProfessionalInstaller);
                    // The version used for registration comes from the package that defines this
                    // variant. Here TDP's PackageVersion is used because the RALLEREX and TICAC
                    // packages are absent.
                    InstallerType.SetRegistrationProductVersion(m_tdp_package_info.PackageVersion.ToString());
                }
                else if(string.Empty == m_decision_point_package_info.PackageId && string.Empty == m_webserver_package_info.PackageId)
                {
                    InstallerType.SetInstallerType(InstallerType.INSTALLER_TYPE.ToadIntelligenceCentralServerInstaller);
                    InstallerType.SetRegistrationProductVersion(m_rallerex_package_info.PackageVersion.ToString());
                }
                else if(string.Empty == m_decision_point_package_info.PackageId && string.Empty != m_webserver_package_info.PackageId)
                {
                    InstallerType.SetInstallerType(InstallerType.INSTALLER_TYPE.ToadIntelligenceCentralWebServerInstaller);
                    InstallerType.SetRegistrationProductVersion(m_webserver_package_info.PackageVersion.ToString());
                }
                else
                {
                    // No registration product version is set in this branch, so whatever value
                    // InstallerType already holds stays in place.
                    InstallerType.SetInstallerType(InstallerType.INSTALLER_TYPE.ToadBISuiteInstaller);
                }
        #endregion rule 1-5

        #region rule 2: Uninstall confirm
                // The flag is cleared before anything is dispatched, so the confirm logic runs at
                // most once even if detection completes again later.
                if (m_is_show_uninstall_confirm_window)
                {
                    m_is_show_uninstall_confirm_window = false;
                    // If every installed-version text is empty, the confirm window is skipped and
                    // uninstall starts straight away. If any product shows an installed version,
                    // the user is asked first.
                    if (m_reminder_view_model.rallerex_installed_version_text == string.Empty &&
                        m_reminder_view_model.ticac_installed_version_text == string.Empty &&
                        m_reminder_view_model.tdp_installed_version_text == string.Empty &&
                        m_reminder_view_model.decision_point_installed_version_text == string.Empty &&
                        m_reminder_view_model.webserver_installed_version_text == string.Empty &&
                        m_reminder_view_model.toadfororacle_installed_version_text == string.Empty)
                    {
                        Log.WriteLog("OnDetectComplete invoke btn_uninstall_click");
                        // IS_UNINSTALL is set before btn_uninstall_click runs, so the handler and
                        // anything it triggers see uninstall mode.
                        IS_UNINSTALL = true;
                        BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.btn_uninstall_click), 0);
                    }
                    else
                    {
                        Log.WriteLog("OnDetectComplete invoke ShowUninstallConfirmWindow");
                        // ShowUninstallConfirmWindow runs on the dispatcher thread. Invoke waits
                        // for it, so the follow-up steps below do not start until it returns.
                        BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.ShowUninstallConfirmWindow), 0);
                    }
                }
        #endregion rule 2

        #region rule 3: Uninstall quiet
                // This is a quiet uninstall request. It goes straight to the uninstall handler
                // with no confirm window, and the flag is cleared so it happens once.
                if (m_is_uninstall_quiet)
                {
                    Log.WriteLog("OnDetectComplete invoke btn_uninstall_click");
                    m_is_uninstall_quiet = false;
                    IS_UNINSTALL = true;
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.btn_uninstall_click), 0);
                }
        #endregion rule 3
                // This must run before InstallTDP. Both test m_is_just_installed_rallerex, and
                // InstallTDP may set it to false, after which this removal would no longer happen.
                RemoveOldVersionWebServer();
                // InstallTDP may set m_is_need_show_tdp_install_fail_window, and
                // InstallToadForOracle reads it further down. Keeping this order lets that message
                // be shown in the same pass.
                InstallTDP();
                // InstallRALLEREX runs before InstallWebServer. When both products are pending,
                // RALLEREX takes the shared IIS flag and the web server step finds it already
                // cleared.
                InstallRALLEREX();
                InstallWebServer();
                // InstallToadForOracle runs last of the chained steps, so it sees the TDP flags as
                // the earlier steps left them.
                InstallToadForOracle();
                // The variant passed in is the one chosen at the top of this method. ResizeUI only
                // acts on its first call.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<InstallerType.INSTALLER_TYPE>(this.ResizeUI), InstallerType.GetInstallerType());
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("OnDetectComplete() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("OnDetectComplete() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }
        #endregion

        #region main logic functions

        /// <summary>
        /// Adapts the main window to the installer variant. The resize happens once per session:
        /// after m_resize_ui exists, later calls do nothing, even with a different installerType.
        /// </summary>
        private void ResizeUI(InstallerType.INSTALLER_TYPE installerType)
        {
            try
            {

                // m_resize_ui being null acts as the "not yet resized" marker. The package details
                // are logged only on this first pass.
                if (null == m_resize_ui)
                {
                    Log.WriteLog("ResizeUI() installerType={0}", installerType.ToString());
                    Log.WriteLog("ResizeUI() m_rallerex_package_info={0}", ListObjectProperties(m_rallerex_package_info));
                    Log.WriteLog("ResizeUI() m_ticac_package_info={0}", ListObjectProperties(m_ticac_package_info));
                    Log.WriteLog("ResizeUI() m_tdp_package_info={0}", ListObjectProperties(m_tdp_package_info));
                    Log.WriteLog("ResizeUI() m_decision_point_package_info={0}", ListObjectProperties(m_decision_point_package_info));
                    Log.WriteLog("ResizeUI() m_iis_package_info={0}", ListObjectProperties(m_iis_package_info));
                    Log.WriteLog("ResizeUI() m_webserver_package_info={0}", ListObjectProperties(m_webserver_package_info));
                    Log.WriteLog("ResizeUI() m_toadfororacle_package_info={0}", ListObjectProperties(m_toadfororacle_package_info));
                    

                    // m_resize_ui is assigned before Resize runs. If Resize throws, the object
                    // stays in place and no later call retries the resize.
                    m_resize_ui = new ResizeUI(m_main_window);
                    m_resize_ui.Resize(installerType);
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("ResizeUI() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("ResizeUI() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }


        /// <summary>
        /// Removes a trial registry key after a product has just been installed and was not then
        /// marked for removal. At most one branch runs per call, and the data point flag is checked
        /// before the decision point flag. Each flag is cleared when its branch runs, so the same
        /// key is not deleted twice.
        /// </summary>
        private void DeleteTrialKey()
        {
            try
            {
                Log.WriteLog("DeleteTrialKey() m_is_just_installed_toad_data_point={0}, m_reminder_view_model.tdp_option_text={1}",
                    m_is_just_installed_toad_data_point.ToString(), m_reminder_view_model.tdp_option_text);
                Log.WriteLog("DeleteTrialKey() m_is_just_installed_toad_decision_point={0}, m_reminder_view_model.decision_point_option_text={1}",
                    m_is_just_installed_toad_decision_point.ToString(), m_reminder_view_model.decision_point_option_text);
                // Comparing the option text with Remove skips the deletion when the product now
                // shows Remove.
                if (m_is_just_installed_toad_data_point && m_reminder_view_model.tdp_option_text != OptionTextType.Remove)
                {
                    m_is_just_installed_toad_data_point = false;
                    // This is the same test OnDetectComplete uses to choose the Professional
                    // variant. With RALLEREX and TICAC both absent, the Professional edition's key
                    // is deleted; otherwise the general data point key is deleted.
                    if (string.Empty == m_rallerex_package_info.PackageId && string.Empty == m_ticac_package_info.PackageId)
                    {
                        RegistryOperator.DeleteToadDataPointProfessionalEditionsInstallerDataPointTrialKey();
                    }
                    else
                    {
                        RegistryOperator.DeleteToadDataPointTrialKey();
                    }
                }
                else if (m_is_just_installed_toad_decision_point && m_reminder_view_model.decision_point_option_text != OptionTextType.Remove)
                {
                    // The flag is cleared even in the case where no key is deleted because the
                    // variant is not Professional.
                    m_is_just_installed_toad_decision_point = false;
                    // Only the Professional variant has a decision point trial key to delete. For
                    // the other variants this branch just consumes the flag.
                    if (string.Empty == m_rallerex_package_info.PackageId && string.Empty == m_ticac_package_info.PackageId)
                    {
                        RegistryOperator.DeleteToadDataPointProfessionalEditionsInstallerDecisionPointTrialKey();
                    }
                }
                else
                {
                    // Neither flag applied, or the product's option reads Remove, so only a log
                    // line is written.
                    Log.WriteLog("DeleteTrialKey() else");
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("DeleteTrialKey() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("DeleteTrialKey() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Runs after a RALLEREX install that has just finished, when RALLEREX's option now reads Remove.
        /// This re-triggers the TDP install if TDP is still pending and not already installed at
        /// the target version or newer.
        /// </summary>
        private void InstallTDP()
        {
            try
            {
                Log.WriteLog("InstallTDP m_is_just_installed_rallerex={0}, m_reminder_view_model.tdp_option_text={1}, m_reminder_view_model.rallerex_option_text={2}",
                        m_is_just_installed_rallerex.ToString(), m_reminder_view_model.tdp_option_text, m_reminder_view_model.rallerex_option_text);
                Log.WriteLog("InstallTDP m_is_just_removed_rallerex={0}", m_is_just_removed_rallerex.ToString());
                // The flag is cleared only inside the inner branch. If TDP is not pending,
                // m_is_just_installed_rallerex stays true for RemoveOldVersionWebServer in a later
                // detection pass.
                if (m_is_just_installed_rallerex && m_reminder_view_model.rallerex_option_text == OptionTextType.Remove)
                {
                    if (m_reminder_view_model.tdp_option_text == OptionTextType.Install || m_reminder_view_model.tdp_option_text == OptionTextType.Upgrade)
                    {
                        Log.WriteLog("InstallTDP() set m_is_just_installed_rallerex = false");
                        // The flag is cleared before the version checks, so a failure below (for
                        // example, an unparsable version text) does not retrigger this step next
                        // time.
                        m_is_just_installed_rallerex = false;
                        // This returns null when no matching uninstall entry is found. A null
                        // value always leads to the install click below.
                        Version installed_tdp_version = SearchInstalledTDP();
                        if (null != installed_tdp_version)
                        {
                            Log.WriteLog("InstallTDP installed_tdp_version={0}", installed_tdp_version.ToString());
                        }
                        Version to_be_install_tdp_version = new Version(m_reminder_view_model.tdp_version_text);
                        if (null != installed_tdp_version && installed_tdp_version >= to_be_install_tdp_version)
                        {
                            return;
                        }
                        else
                        {
                            // The flag is set before the click. It tells InstallToadForOracle to
                            // report an error if TDP's option still reads Install or Upgrade when
                            // that step runs.
                            m_is_need_show_tdp_install_fail_window = true;
                            Log.WriteLog("InstallTDP set m_is_need_show_tdp_install_fail_window=true");
                            Log.WriteLog("InstallTDP invoke tdp_option_click");
                            // tdp_option_click is run on the dispatcher thread. Invoke waits until
                            // the click handler returns.
                            BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.tdp_option_click), 0);
                        }
                    }
                }
                // After RALLEREX is removed while its option reads Install again, TDP's option is
                // clicked once more.
                if (m_is_just_removed_rallerex && m_reminder_view_model.rallerex_option_text == OptionTextType.Install && m_reminder_view_model.tdp_option_text == OptionTextType.Remove)
                {
                    Log.WriteLog("InstallTDP invoke tdp_option_click");
                    // Unlike the install branch, this one checks no version and clears no flag, so
                    // it fires on every pass while all three conditions hold.
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.tdp_option_click), 0);
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("InstallTDP() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("InstallTDP() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Follow-up for IIS. Once IIS was just installed and its option reads Remove, a RALLEREX
        /// option still showing Install or Upgrade is clicked. The click runs only when both
        /// conditions hold.
        /// </summary>
        private void InstallRALLEREX()
        {
            try
            {
                Log.WriteLog("InstallRALLEREX() m_is_just_installed_iis={0}, m_reminder_view_model.rallerex_option_text={1}, m_reminder_view_model.iis_option_text={2}",
                    m_is_just_installed_iis.ToString(), m_reminder_view_model.rallerex_option_text, m_reminder_view_model.iis_option_text);
                // InstallRALLEREX and InstallWebServer both test m_is_just_installed_iis and then clear
                // it. Whichever one runs first takes the IIS follow-up.
                if (m_is_just_installed_iis && m_reminder_view_model.iis_option_text == OptionTextType.Remove)
                {
                    // If RALLEREX is not pending, the IIS flag is left set, so InstallWebServer
                    // can still act on it.
                    if (m_reminder_view_model.rallerex_option_text == OptionTextType.Install || m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrade)
                    {
                        Log.WriteLog("InstallRALLEREX() set m_is_just_installed_iis = false");
                        // The flag is cleared before the click is dispatched. Even if the click
                        // fails, the IIS follow-up is not repeated for RALLEREX.
                        m_is_just_installed_iis = false;
                        Log.WriteLog("InstallRALLEREX() invoke rallerex_option_click");
                        BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.rallerex_option_click), 0);
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("InstallRALLEREX() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("InstallRALLEREX catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// The same IIS follow-up as InstallRALLEREX, but for the web server option. It only acts
        /// when the flag is still set after InstallRALLEREX ran.
        /// </summary>
        private void InstallWebServer()
        {
            try
            {
                Log.WriteLog("OnDetectComplete m_is_just_installed_iis={0}, m_reminder_view_model.webserver_option_text={1}, m_reminder_view_model.iis_option_text={2}",
                    m_is_just_installed_iis.ToString(), m_reminder_view_model.webserver_option_text, m_reminder_view_model.iis_option_text);
                // The conditions match InstallRALLEREX's, so when RALLEREX is not pending, an IIS
                // install completed in this session leads to the web server install.
                if (m_is_just_installed_iis && m_reminder_view_model.iis_option_text == OptionTextType.Remove)
                {
                    if (m_reminder_view_model.webserver_option_text == OptionTextType.Install || m_reminder_view_model.webserver_option_text == OptionTextType.Upgrade)
                    {
                        Log.WriteLog("InstallWebServer() set m_is_just_installed_iis = false");
                        // Clearing the flag here also stops a later detection pass from repeating
                        // this click.
                        m_is_just_installed_iis = false;
                        Log.WriteLog("OnDetectComplete invoke webserver_option_click");
                        BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.webserver_option_click), 0);
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("InstallWebServer() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("InstallWebServer() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Removes the older web-server product, but only right after RALLEREX was installed in this
        /// session. Otherwise the two flags below make it return without doing anything.
        /// </summary>
        private void RemoveOldVersionWebServer()
        {
            // This logging and the guard below sit outside the try, so an exception from
            // m_reminder_view_model here reaches the caller's catch in OnDetectComplete.
            Log.WriteLog("RemoveOldVersionWebServer() m_is_just_installed_rallerex={0}, m_reminder_view_model.rallerex_option_text={1}.",
                m_is_just_installed_rallerex.ToString(),m_reminder_view_model.rallerex_option_text);
            // The guard passes only when RALLEREX was just installed and its option now reads
            // Remove, which the UI shows for an installed product.
            if (!m_is_just_installed_rallerex || !(m_reminder_view_model.rallerex_option_text == OptionTextType.Remove))
            {
                Log.WriteLog("RemoveOldVersionWebServer() m_is_just_installed_rallerex={0}, m_reminder_view_model.rallerex_option_text={1}, don't remove old version web server, return.",
                m_is_just_installed_rallerex.ToString(), m_reminder_view_model.rallerex_option_text);
                return;
            }
            try
            {
                string serilizeName = "ToadIntelligenceCentralWebServer";
                // Reading Status throws InvalidOperationException when no service with this name
                // exists. The catch below only logs it; unlike most catches in this class, no
                // error message is shown.
                ServiceController service = new ServiceController();
                service.ServiceName = serilizeName;

                Log.WriteLog("RemoveOldVersionWebServer() The Services {0} status is {1}.", serilizeName, service.Status.ToString());
                // The older product is removed only while the new web server service is running,
                // so the machine is not left without either one.
                if (service.Status != ServiceControllerStatus.Running)
                {
                    Log.WriteLog("RemoveOldVersionWebServer() new service not running, don't remove old version web server, return.");
                    return;
                }

                // The 32-bit and 64-bit registry views hold separate uninstall lists on 64-bit
                // Windows, so the same scan runs over each view in turn.
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,RegistryView.Registry32))
                {
#region Get the registry key value
                    Log.WriteLog("RemoveOldVersionWebServer() RegistryView.Registry32");
                    RemoveOldVersionWebServer(hklm);
#endregion
                }

                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
#region Get the registry key value
                    Log.WriteLog("RemoveOldVersionWebServer() RegistryView.Registry64");
                    RemoveOldVersionWebServer(hklm);
#endregion

                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("RemoveOldVersionWebServer() catch exception: " + ((null == sf) ? "null" : sf.ToString()));
                }
                Log.WriteLog("RemoveOldVersionWebServer() catch exception:\r\n{0}", ex.ToString());
            }
        }

        /// <summary>
        /// Scans one registry view's uninstall entries and silently uninstalls every matching web
        /// server entry through msiexec, waiting for each one. The first exception ends the scan of
        /// this view but still lets the caller go on to the other view.
        /// </summary>
        private void RemoveOldVersionWebServer(RegistryKey hklm)
        {
            object product_name = null;
            object product_publisher = null;
            object product_version = null;
            object product_uninstallstring = null;
            RegistryKey regKeyOfApp = null;
            try
            {
                string regOfApp = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
                // OpenSubKey returns null if the key is missing, and GetSubKeyNames then throws
                // into the catch below. That ends this view only.
                regKeyOfApp = hklm.OpenSubKey(regOfApp);
                // Every matching entry is processed, not just the first, so several old copies can
                // be removed in one pass.
                foreach (string key_name in regKeyOfApp.GetSubKeyNames())
                {
                    RegistryKey regKeyOfAppSubKey = regKeyOfApp.OpenSubKey(key_name);
                    product_name = regKeyOfAppSubKey.GetValue("DisplayName");
                    product_publisher = regKeyOfAppSubKey.GetValue("Publisher");
                    product_version = regKeyOfAppSubKey.GetValue("DisplayVersion");
                    product_uninstallstring = regKeyOfAppSubKey.GetValue("UninstallString");
                    // An entry matches only if all four values are present, the publisher starts
                    // with "LorleFen" and the display name starts with "Toad Intelligence Central
                    // Web Server". Both tests ignore case and are prefix matches.
                    if (product_name != null && product_publisher != null && product_version != null && product_uninstallstring != null
                        && product_publisher.ToString().IndexOf("LorleFen", StringComparison.OrdinalIgnoreCase) == 0
                        && product_name.ToString().IndexOf("Toad Intelligence Central Web Server", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        Log.WriteLog("RemoveOldVersionWebServer(RegistryKey hklm) DisplayName={0}, Publisher={1}, DisplayVersion={2}",
                            product_name.ToString(), product_publisher.ToString(), product_version.ToString());
                        string uninstallstring = product_uninstallstring.ToString();
                        // Everything from the first "{" onward is taken. For example, "MsiExec.exe
                        // /X{GUID}" gives "{GUID}". With no "{", Substring(-1) throws and the scan
                        // of this view stops in the catch.
                        string productcode = uninstallstring.Substring(uninstallstring.IndexOf("{"));
                        Guid product_guid;
                        // TryParse rejects anything that is not a bare GUID, such as a product
                        // code followed by extra text. Such an entry is logged and skipped rather
                        // than passed to msiexec.
                        if (!Guid.TryParse(productcode, out product_guid))
                        {
                            Log.WriteLog("RemoveOldVersionWebServer(RegistryKey hklm) unexpected product code={0}", productcode);
                            continue;
                        }
                        // With /X followed by the product code, msiexec uninstalls that product.
                        // /quiet runs it with no UI. The leading space only separates the
                        // arguments.
                        string arg = " /X" + productcode + " /quiet";
                        Log.WriteLog("RemoveOldVersionWebServer(RegistryKey hklm) arg={0}", arg);
                        ProcessStartInfo processstartinfoMSI = new ProcessStartInfo("msiexec.exe", arg);
                        // With UseShellExecute set to true, CreateNoWindow has no effect. The
                        // msiexec /quiet switch is what keeps the removal silent.
                        processstartinfoMSI.UseShellExecute = true;
                        processstartinfoMSI.CreateNoWindow = true;
                        Process msiexec_process = Process.Start(processstartinfoMSI);
                        // WaitForExit blocks this thread until msiexec finishes, so each removal
                        // completes before the next entry and before OnDetectComplete moves on.
                        // The exit code is not read.
                        msiexec_process.WaitForExit();
                        Log.WriteLog("RemoveOldVersionWebServer(RegistryKey hklm) WaitForExit() done.");
                    }
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("RemoveOldVersionWebServer(RegistryKey hklm) catch exception: " + ((null == sf) ? "null" : sf.ToString()));
                }
                Log.WriteLog("RemoveOldVersionWebServer(RegistryKey hklm) catch exception:\r\n{0}", ex.ToString());
            }
        }

        /// <summary>
        /// Follow-up for the Oracle tool. After TDP was just installed and the tool is pending, it
        /// may report an earlier TDP failure and then clicks the tool's option. After RALLEREX or
        /// TDP has just been removed, it can click the option again. The two cases are exclusive
        /// because of else-if.
        /// </summary>
        private void InstallToadForOracle()
        {
            try
            {
                Log.WriteLog("InstallToadForOracle m_is_just_installed_toad_data_point={0}, m_reminder_view_model.toadfororacle_option_text={1}, m_reminder_view_model.toad_data_point_option_text={2}",
                    m_is_just_installed_toad_data_point.ToString(), m_reminder_view_model.toadfororacle_option_text, m_reminder_view_model.tdp_option_text);
                Log.WriteLog("InstallToadForOracle m_is_just_removed_rallerex={0}, m_is_just_removed_tdp={1}, m_reminder_view_model.rallerex_option_text={2}, m_reminder_view_model.toadfororacle_option_text={3}",
                    m_is_just_removed_rallerex.ToString(), m_is_just_removed_tdp.ToString(), m_reminder_view_model.rallerex_option_text, m_reminder_view_model.toadfororacle_option_text);
                // The flag is m_is_just_installed_toad_data_point, the same one DeleteTrialKey
                // reads. Clearing it here means DeleteTrialKey no longer sees it set.
                if (m_is_just_installed_toad_data_point &&
                    (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Install || m_reminder_view_model.toadfororacle_option_text == OptionTextType.Upgrade))
                {
                    Log.WriteLog("InstallToadForOracle() set m_is_just_installed_toad_data_point = false");
                    // The flag is cleared first, so this follow-up runs at most once per install,
                    // even if the steps below throw.
                    m_is_just_installed_toad_data_point = false;
                    Version installed_toadfororacle_version = SearchInstalledToadForOracle();
                    if (null != installed_toadfororacle_version)
                    {
                        Log.WriteLog("OnDetectComplete installed_toadfororacle_version={0}", installed_toadfororacle_version.ToString());
                    }
                    Version to_be_install_toadfororacle_version = new Version(m_reminder_view_model.toadfororacle_version_text);
                    // As in InstallTDP, when the installed version is equal or newer, the method
                    // returns early. That also skips the TDP failure message below.
                    if (null != installed_toadfororacle_version && installed_toadfororacle_version >= to_be_install_toadfororacle_version)
                    {
                        return;
                    }
                    else
                    {
                        // TDP's option still showing Install or Upgrade here means TDP is not
                        // shown as installed, even though InstallTDP asked for it.
                        if (m_reminder_view_model.tdp_option_text == OptionTextType.Install || m_reminder_view_model.tdp_option_text == OptionTextType.Upgrade)
                        {
                            // This flag is set only by InstallTDP and cleared here, so the message
                            // appears once per retry that InstallTDP started.
                            if (m_is_need_show_tdp_install_fail_window)
                            {
                                m_is_need_show_tdp_install_fail_window = false;
                                Log.WriteLog("InstallToadForOracle(), set m_is_need_show_tdp_install_fail_window = false");
                                // A fixed text is shown instead of an exception message, because
                                // no exception exists at this point.
                                string errorMessage = "Fatal error during installation.";
                                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), errorMessage);
                            }
                        }
                        Log.WriteLog("InstallToadForOracle invoke toadfororacle_option_click");
                        BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.toadfororacle_option_click), 0);
                    }
                }
                else if (m_is_just_removed_rallerex || m_is_just_removed_tdp)
                {
                    // This branch clears neither removal flag, so it can fire again on later
                    // passes while the option texts still match.
                    if (m_reminder_view_model.rallerex_option_text == OptionTextType.Install && m_reminder_view_model.toadfororacle_option_text == OptionTextType.Remove)
                    {
                        Log.WriteLog("InstallToadForOracle invoke toadfororacle_option_click");
                        BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(this.toadfororacle_option_click), 0);
                    }
                }

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("InstallToadForOracle() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("InstallToadForOracle() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Returns the version of the first uninstall entry whose publisher starts with "LorleFen"
        /// and whose name starts with "LorleFen Toad Data Point". It returns null if no entry
        /// matches or the lookup fails.
        /// </summary>
        private Version SearchInstalledTDP()
        {
            // Reads the installed TDP version from the machine's uninstall list. The method
            // returns at the first match in the order GetSubKeyNames lists the entries.
            Version installed_tdp_version;
            object product_name = null;
            object product_publisher = null;
            object product_version = null;
            // The Wow6432Node path exists only on 64-bit Windows, where it holds 32-bit programs.
            // On 32-bit Windows it is missing, and the native path is used instead.
            RegistryKey regKeyOfApp = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall");
            if (null == regKeyOfApp)
            {
                regKeyOfApp = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall");
            }
            try
            {
                // Only the view chosen above is searched. When Wow6432Node exists, the native
                // uninstall list is never checked.
                foreach (string key_name in regKeyOfApp.GetSubKeyNames())
                {
                    RegistryKey regKeyOfAppSubKey = regKeyOfApp.OpenSubKey(key_name);
                    product_name = regKeyOfAppSubKey.GetValue("DisplayName");
                    product_publisher = regKeyOfAppSubKey.GetValue("Publisher");
                    product_version = regKeyOfAppSubKey.GetValue("DisplayVersion");
                    if (product_name != null && product_publisher != null && product_version != null
                        && product_publisher.ToString().IndexOf("LorleFen", StringComparison.OrdinalIgnoreCase) == 0
                        && product_name.ToString().IndexOf("LorleFen Toad Data Point", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        Log.WriteLog("SearchInstalledTDP DisplayName={0}, DisplayVersion={1}", product_name.ToString(), product_version.ToString());
                        // A DisplayVersion that Version cannot parse throws into the catch. The
                        // error is logged and shown, and the method then returns null as if
                        // nothing matched.
                        installed_tdp_version = new Version(product_version.ToString());
                        return installed_tdp_version;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("SearchInstalledTDP() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("SearchInstalledTDP() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
            // This Close runs only when no entry matched or the search failed. The matching path
            // returns before reaching it.
            regKeyOfApp.Close();

            return null;
        }

        /// <summary>
        /// Searches only the native uninstall key. The publisher may start with "LorleFen Inc" or
        /// "Dell", and the name must start with TOAD_ORACLE_APP_NAME.
        /// </summary>
        private Version SearchInstalledToadForOracle()
        {
            object product_name = null;
            object product_publisher = null;
            object product_version = null;
            // The Wow6432Node view is never opened, so a 32-bit install recorded only there is not
            // found.
            RegistryKey regKeyOfApp = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall");
            try
            {
                foreach (string key_name in regKeyOfApp.GetSubKeyNames())
                {
                    RegistryKey regKeyOfAppSubKey = regKeyOfApp.OpenSubKey(key_name);
                    product_name = regKeyOfAppSubKey.GetValue("DisplayName");
                    product_publisher = regKeyOfAppSubKey.GetValue("Publisher");
                    product_version = regKeyOfAppSubKey.GetValue("DisplayVersion");
                    // All three values must be present. The publisher must start with either of
                    // the two prefixes, and the display name must start with TOAD_ORACLE_APP_NAME.
                    // Each test ignores case and must match at position 0.
                    if (product_name != null && product_publisher != null && product_version != null
                        && (product_publisher.ToString().IndexOf("LorleFen Inc", StringComparison.OrdinalIgnoreCase) == 0
                        || product_publisher.ToString().IndexOf("Dell", StringComparison.OrdinalIgnoreCase) == 0)
                        && product_name.ToString().IndexOf(TOAD_ORACLE_APP_NAME, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        Log.WriteLog("SearchInstalledToadForOracle DisplayName={0}, DisplayVersion={1}", product_name.ToString(), product_version.ToString());
                        // Parsing works as in SearchInstalledTDP: a malformed version string goes
                        // to the catch, which shows the error and then returns null.
                        Version installed_version = new Version(product_version.ToString());
                        return installed_version;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("SearchInstalledToadForOracle() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("SearchInstalledToadForOracle() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
            regKeyOfApp.Close();

            return null;
        }

        /// <summary>
        /// Shows the upgrade prompt as a modal dialog on top of the main window. It must be called
        /// on the UI thread, for example through BootstrapperDispatcher.Invoke like the other UI
        /// actions here.
        /// </summary>
        private void ShowUpgradeTDPPromptWindow(int a)
        {
            try
            {
                UpgradeTDPPromptWindow upgradetdpWin = new UpgradeTDPPromptWindow();
                // Setting Owner keeps the prompt above the main window and centred against it when
                // the window's startup location asks for the owner.
                upgradetdpWin.Owner = m_main_window;
                // ShowDialog blocks until the prompt closes. The dialog result is not read, so
                // closing the prompt has no effect on the next step.
                upgradetdpWin.ShowDialog();
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("ShowUpgradeTDPPromptWindow() catch exception: {0}", (null == sf) ? "null" : sf.ToString());
                }
                Log.WriteLog("ShowUpgradeTDPPromptWindow() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        #endregion main logic functions
    }
}
