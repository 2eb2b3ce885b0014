/*
 * Handles the bootstrapper's detection results, removes or upgrades installed MSI packages by
 * running msiexec, and probes the machine for network access, OS bitness, a Windows hotfix and
 * administrator rights. Each detection result goes through OnDetectPackageComplete into a
 * per-package PackageInfo and the reminder view model, and then RefreshUI runs on the dispatcher.
 * UpgradeMsiPackage calls UninstallInstalledMsiPackage and then reads the m_uninstall_failed flag
 * that call sets. On failure it reverts the view model's in-progress texts and detects again; on
 * success it clears the installed data, detects and plans an Install. Most methods catch their own
 * exceptions, log every stack frame and then either show the message on the dispatcher or return a
 * fallback value.
 */
using System.Windows.Threading;

namespace ToadBIInstaller
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;
    using System.Xml.Linq;
    using System.Windows;
    using System.Windows.Interop;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using System.Reflection;
    using System.Security.Principal;
    using System.Management;
    using System.Collections;
    using System.Net;
    using System.Threading;
    using System.DirectoryServices;
    using Microsoft.VisualBasic;
using System.ServiceProcess;
    /// <summary>
    /// Bootstrapper application for WPF user interface.
    /// </summary>
    public partial class ToadBIBA : BootstrapperApplication
    {
        /// <summary>
        /// UninstallInstalledMsiPackage clears this flag at its start and sets it in its catch.
        /// UpgradeMsiPackage reads it right after that call, because the uninstall method swallows
        /// its own exceptions and this flag is the only failure signal it hands back.
        /// </summary>
        private bool m_uninstall_failed = false;

        #region Internal Methods

        /// <summary>
        /// Forces creation of the main window's Win32 handle through
        /// WindowInteropHelper.EnsureHandle, which creates it even before the window is shown, and
        /// stores it in m_main_window_handle. If this fails, the field keeps its earlier value and
        /// the user sees the error message.
        /// </summary>
        private void GetMainWindowHandle(int a)
        {
            try
            {
                IntPtr handle = new WindowInteropHelper(m_main_window).EnsureHandle();
                Log.WriteLog("OnPlanComplete GetMainWindowHandle mainWindowHandle={0}", handle);
                m_main_window_handle = handle;
            }
            catch (Exception ex)
            {
                // This is the shared error pattern. A StackTrace built with true keeps file and
                // line data where symbols allow. Each frame is logged on its own line, then the
                // full exception text, and the message is then shown through Dispatcher.Invoke,
                // which runs the dialog call on the dispatcher's thread and blocks until it
                // returns.
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("GetMainWindowHandle() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("GetMainWindowHandle() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Applies one package's detection result. It copies the package ID and detected state into
        /// the matching PackageInfo, mirrors that object's option and version text into the
        /// reminder view model, and then refreshes the UI on the dispatcher.
        /// </summary>
        private void OnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            try {
                WriteParameterToLogfile("OnDetectPackageComplete");
                Log.WriteLog("OnDetectPackageComplete {0}", ListObjectProperties(e));

                // still installing, no need to update UI
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Installing ||
                    m_reminder_view_model.rallerex_option_text == OptionTextType.Removing ||
                    m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrading ||
                    m_reminder_view_model.ticac_option_text == OptionTextType.Installing ||
                    m_reminder_view_model.ticac_option_text == OptionTextType.Removing ||
                    m_reminder_view_model.ticac_option_text == OptionTextType.Upgrading ||
                    m_reminder_view_model.tdp_option_text == OptionTextType.Installing ||
                    m_reminder_view_model.tdp_option_text == OptionTextType.Removing ||
                    m_reminder_view_model.tdp_option_text == OptionTextType.Upgrading ||
                    m_reminder_view_model.decision_point_option_text == OptionTextType.Installing ||
                    m_reminder_view_model.decision_point_option_text == OptionTextType.Removing ||
                    m_reminder_view_model.decision_point_option_text == OptionTextType.Upgrading ||
                    m_reminder_view_model.iis_option_text == OptionTextType.Installing ||
                    m_reminder_view_model.iis_option_text == OptionTextType.Removing ||
                    m_reminder_view_model.iis_option_text == OptionTextType.Upgrading ||
                    m_reminder_view_model.webserver_option_text == OptionTextType.Installing ||
                    m_reminder_view_model.webserver_option_text == OptionTextType.Removing ||
                    m_reminder_view_model.webserver_option_text == OptionTextType.Upgrading ||
                    m_reminder_view_model.toadfororacle_option_text == OptionTextType.Installing ||
                    m_reminder_view_model.toadfororacle_option_text == OptionTextType.Removing ||
                    m_reminder_view_model.toadfororacle_option_text == OptionTextType.Upgrading
                )
                {
                    // While any of the seven option texts is Installing, Removing or Upgrading,
                    // detection results are dropped so the text of an operation in progress is
                    // kept. UpgradeMsiPackage's failure path clears these states before calling
                    // Engine.Detect, so results that reach this handler afterwards are applied.
                    return;
                }
                else
                {
                    // IndexOf(...) == 0 is a case-insensitive starts-with test. The branches are
                    // tried in order and the first matching prefix wins. An ID that matches none
                    // of the seven prefixes changes no package data, but RefreshUI still runs.
                    string packageId = e.PackageId;

                    if (packageId.IndexOf(PackageIdType.RALLEREX, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // PackageId and State are assigned before OptionText and PackageVersion
                        // are read, so those reads happen on the updated object. The other six
                        // branches follow the same order.
                        m_rallerex_package_info.PackageId = e.PackageId;
                        m_rallerex_package_info.State = e.State;
                        m_reminder_view_model.rallerex_option_text = m_rallerex_package_info.OptionText;
                        m_reminder_view_model.rallerex_version_text = m_rallerex_package_info.PackageVersion.ToString();
                    }
                    else if(packageId.IndexOf(PackageIdType.TICAC, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_ticac_package_info.PackageId = e.PackageId;
                        m_ticac_package_info.State = e.State;
                        m_reminder_view_model.ticac_option_text = m_ticac_package_info.OptionText;
                        m_reminder_view_model.ticac_version_text = m_ticac_package_info.PackageVersion.ToString();
                    }
                    else if(packageId.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_tdp_package_info.PackageId = e.PackageId;
                        m_tdp_package_info.State = e.State;
                        m_reminder_view_model.tdp_option_text = m_tdp_package_info.OptionText;
                        m_reminder_view_model.tdp_version_text = m_tdp_package_info.PackageVersion.ToString();
                    }
                    else if (packageId.IndexOf(PackageIdType.DECISON_POINT, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_decision_point_package_info.PackageId = e.PackageId;
                        m_decision_point_package_info.State = e.State;
                        m_reminder_view_model.decision_point_option_text = m_decision_point_package_info.OptionText;
                        m_reminder_view_model.decision_point_version_text = m_decision_point_package_info.PackageVersion.ToString();
                    }
                    else if (packageId.IndexOf(PackageIdType.IIS, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_iis_package_info.PackageId = e.PackageId;
                        m_iis_package_info.State = e.State;
                        m_reminder_view_model.iis_option_text = m_iis_package_info.OptionText;
                        m_reminder_view_model.iis_version_text = m_iis_package_info.PackageVersion.ToString();
                    }
                    else if (packageId.IndexOf(PackageIdType.WEBSERVER, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_webserver_package_info.PackageId = e.PackageId;
                        m_webserver_package_info.State = e.State;
                        m_reminder_view_model.webserver_option_text = m_webserver_package_info.OptionText;
                        m_reminder_view_model.webserver_version_text = m_webserver_package_info.PackageVersion.ToString();
                    }
                    else if (packageId.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_toadfororacle_package_info.PackageId = e.PackageId;
                        m_toadfororacle_package_info.State = e.State;
                        m_reminder_view_model.toadfororacle_option_text = m_toadfororacle_package_info.OptionText;
                        m_reminder_view_model.toadfororacle_version_text = m_toadfororacle_package_info.PackageVersion.ToString();
                    }

                    // Invoke holds this callback until RefreshUI has finished on the dispatcher
                    // thread. The int argument is a fixed 0.
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(RefreshUI), 0);
                }
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("OnDetectPackageComplete() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("OnDetectPackageComplete() catch exception:\r\n{0}", ex.ToString());
                // Assignments made before the failure stay in place, and the user sees only the
                // exception message.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Writes to the bootstrapper engine's own log at Verbose level and prefixes the format
        /// with "BundleLog---" before formatting, so WriteLog("x={0}", 5) logs "BundleLog---x=5".
        /// The text always goes through string.Format, so literal braces in it must be doubled.
        /// </summary>
        public void WriteLog(string format, params object[] args)
        {
            try
            {
                format = "BundleLog---" + format;
                this.Engine.Log(LogLevel.Verbose, string.Format(format, args));
            }
            catch (Exception ex)
            {
                // Failures here are written through the separate Log class, so this method does
                // not call itself again.
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("WriteLog() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("WriteLog() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Builds a one-line dump of an object's properties as TypeDescriptor reports them, each
        /// written as Name=Value and followed by a space. An object with PackageId "A" and State
        /// Absent gives "PackageId=A State=Absent ". On failure it returns an empty string, so the
        /// caller's log line still formats.
        /// </summary>
        public string ListObjectProperties(Object o)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(o))
                {
                    string name = descriptor.Name;
                    Object value = descriptor.GetValue(o);
                    // AppendFormat writes a null value as an empty string, giving "Name= ".
                    sb.AppendFormat("{0}={1} ", name, value);
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("ListObjectProperties() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("ListObjectProperties() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
                return "";
            }
        }

        /// <summary>
        /// This method is static and reaches the engine through g_ba, so it can succeed only once
        /// that field holds an instance with a working engine. WixBundleLog is the Burn variable
        /// that holds the bundle's log file path. Failures are only logged, with no dialog, and
        /// return an empty string.
        /// </summary>
        public static string GetLogPath()
        {
            try
            {
                return g_ba.Engine.StringVariables["WixBundleLog"];
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("GetLogPath() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("GetLogPath() catch exception:\r\n{0}", ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Removes the product recorded in package_info.InstalledProductCode by running msiexec and
        /// waiting for it to exit. It never throws: failure is reported only through
        /// m_uninstall_failed and an error dialog.
        /// </summary>
        private void UninstallInstalledMsiPackage(PackageInfo package_info)
        {
            try 
            {
                // Cleared first so that a failure from an earlier call cannot be mistaken for a
                // failure of this one.
                m_uninstall_failed = false;
                Log.WriteLog("UninstallInstalledMsiPackage {0}", ListObjectProperties(package_info));

                // When nothing is recorded as installed there is nothing to remove. This return
                // counts as success and leaves m_uninstall_failed false.
                if (package_info.InstalledProductCode == String.Empty ||
                    package_info.InstalledVersion == null)
                {
                    return;
                }

                // With a product code C the command line becomes " /XC /quiet": /X removes the
                // product and /quiet suppresses msiexec's own UI.
                string uninstall_arguments = " /X" + package_info.InstalledProductCode + " /quiet";
                Log.WriteLog("UninstallInstalledMsiPackage arg={0}", uninstall_arguments);
                ProcessStartInfo info = new ProcessStartInfo("msiexec.exe", uninstall_arguments);
                // Elevation through the runas verb is requested only when the account name is not
                // "administrator" (compared ignoring case), and then only for the two package
                // prefixes tested below. Every other package runs msiexec with the current token.
                if (!Environment.UserName.Equals("administrator", StringComparison.OrdinalIgnoreCase))
                {
                    if (package_info.PackageId.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase) == 0 ||
                        package_info.PackageId.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        info.Verb = "runas";
                    }
                }
                // Process.Start applies the runas verb only when UseShellExecute is true. If the
                // user declines the elevation prompt, Process.Start throws and the catch below
                // marks the uninstall as failed.
                info.UseShellExecute = true;
                info.CreateNoWindow = true;
                Process process = Process.Start(info);
                // WaitForExit blocks the calling thread until msiexec ends, so ExitCode is valid
                // on the next line.
                process.WaitForExit();
                Log.WriteLog("UninstallInstalledMsiPackage exitCode={0}", process.ExitCode);
                // 3010 and 1641 mean success with a restart required or started.
                if (process.ExitCode != 0 && process.ExitCode != 3010 && process.ExitCode != 1641)
                {
                    // Win32Exception built from the exit code takes its message from the system's
                    // text for that error number, and that text is what the dialog shows.
                    throw new Win32Exception(process.ExitCode);
                }
            }
            catch (Exception ex)
            {
                // Every failure sets the flag that UpgradeMsiPackage checks, whether it is a start
                // failure, a declined prompt or a bad exit code.
                m_uninstall_failed = true;
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("UninstallInstalledMsiPackage() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("UninstallInstalledMsiPackage() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Upgrades a package by removing the installed product first. On success it clears the
        /// package's installed data, detects again and plans an Install. On failure it reverts
        /// every in-progress option text, detects again and makes no plan.
        /// </summary>
        private void UpgradeMsiPackage(PackageInfo package_info)
        {
            try
            {
                Log.WriteLog("UpgradeMsiPackage {0}", ListObjectProperties(package_info));
                string uninstallInstallDir = String.Empty;
                try
                {
                    // For a TICAC package, the existing install directory is read from the
                    // registry and stored in a Burn variable before the uninstall runs. A null or
                    // empty path leaves the variable as it was.
                    if (package_info.PackageId.IndexOf(PackageIdType.TICAC, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        uninstallInstallDir = RegistryOperator.GetAdminConsoleInstallPath();
                        Log.WriteLog("UpgradeMsiPackage() AdminConsoleInstallDir={0}", uninstallInstallDir);
                        if (!string.IsNullOrEmpty(uninstallInstallDir))
                        {
                            Engine.StringVariables["BurnVariableAdminConsoleExistingDir"] = uninstallInstallDir;
                        }
                    }
                    else if (package_info.PackageId.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase) == 0)
                    {

                    }
                    else if (package_info.PackageId.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
                    {

                    }

                    // UninstallInstalledMsiPackage catches its own exceptions. The handler below
                    // runs when the code before this call throws or the uninstall reports failure.
                    UninstallInstalledMsiPackage(package_info);
                    // Throwing here sends a failure that was only reported through the flag into
                    // the same rollback handler as a real exception.
                    if (m_uninstall_failed)
                    {
                        throw new InvalidOperationException("Uninstall of the installed package did not complete.");
                    }
                }
                catch (Exception ex)
                {
                    // Rollback maps each in-progress text back to a resting one: Installing and
                    // Upgrading become Remove, and Removing becomes Install. The three checks for
                    // each package run in sequence, but a text changes at most once. For example,
                    // Installing becomes Remove and then fails both the Removing and the Upgrading
                    // tests.
                    Log.WriteLog("UninstallInstalledMsiPackage Exception.Message={0}", ex.Message);
                    if (m_reminder_view_model.rallerex_option_text == OptionTextType.Installing)
                    {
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


                    // No text is left in an in-progress state, so OnDetectPackageComplete's early
                    // return no longer blocks detection results. Returning here skips the Install
                    // plan entirely.
                    Engine.Detect();                   
                    return;
                }

                // Clearing the installed data makes any repeated UninstallInstalledMsiPackage call
                // on this object return early instead of running msiexec again. Detection then
                // runs again before the Install plan is requested.
                package_info.InstalledVersion = null;
                package_info.InstalledProductCode = String.Empty;
                Engine.Detect();
                Engine.Plan(LaunchAction.Install);
            }
            catch (Exception ex)
            {
                // Reached by failures outside the inner try, including ones thrown inside the
                // rollback handler and ones from the final Detect and Plan calls.
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("UpgradeMsiPackage() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("UpgradeMsiPackage() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Tests reachability by opening a read stream to a fixed web address. Opening it is enough
        /// to return true; the stream is disposed unread. Any exception, such as a name-resolution
        /// or timeout failure, returns false. The call blocks until the request succeeds or fails.
        /// </summary>
        public bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new WebClient())
                using (client.OpenRead("http://www.microsoft.com/"))
                {
                    Log.WriteLog("CheckForInternetConnection() return true.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("CheckForInternetConnection() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("CheckForInternetConnection() catch exception:\r\n{0}", ex.ToString());
                Log.WriteLog("CheckForInternetConnection() return false.");
                return false;
            }
        }

        /// <summary>
        /// Asks WinINet's InternetGetConnectedState for the system's reported connection state
        /// instead of making a request. The flags written to Desc are not examined, the reserved
        /// argument is 0, and any exception returns false.
        /// </summary>
        public bool IsConnectedToInternet()
        {
            try
            {
                int Desc;
                bool ret = InternetGetConnectedState(out Desc, 0);
                Log.WriteLog("IsConnectedToInternet()->InternetGetConnectedState() return={0}", ret.ToString());
                if (!ret)
                {
                    Log.WriteLog("IsConnectedToInternet(): No Internet connection");
                }
                return ret;
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("IsConnectedToInternet() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("IsConnectedToInternet() catch exception:\r\n{0}", ex.ToString());
                Log.WriteLog("IsConnectedToInternet() return false.");
                return false;
            }
        }

        /// <summary>
        /// The warning is shown only when RALLEREX is about to be installed or upgraded, its package ID
        /// contains "_x64_", and the OS is not 64-bit.
        /// </summary>
        public bool IsShowNeed64BitOSMessage()
        {
            try
            {
                bool bMessageShow = false;
                if (m_rallerex_package_info.OptionText == OptionTextType.Install ||
                    m_rallerex_package_info.OptionText == OptionTextType.Upgrade )
                {
                    // The ID match is case-sensitive, so "_X64_" would not count as a 64-bit
                    // package.
                    bool isRallerexPackage64Bit = m_rallerex_package_info.PackageId.Contains("_x64_");
                    // Windows defines PROCESSOR_ARCHITEW6432 for a 32-bit process running on a
                    // 64-bit OS. A non-empty value is therefore taken to mean a 64-bit OS.
                    bool isOS64Bit = !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"));

                    Log.WriteLog("IsShowNeed64BitOSMessage()---isRallerexPackage64Bit={0}, isOS64Bit={1}", isRallerexPackage64Bit, isOS64Bit);
                    if (isRallerexPackage64Bit && !isOS64Bit)
                    {
                        bMessageShow = true;
                    }
                }
                return bMessageShow;
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("IsShowNeed64BitOSMessage() catch exception: {0}", sf == null ? "null" : sf.ToString());
                }
                Log.WriteLog("IsShowNeed64BitOSMessage() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
                // After showing the error, false suppresses the 64-bit warning.
                return false;
            }
        }

        private void WriteParameterToLogfile(string caller_function_name)
        {
        }

        /// <summary>
        /// Runs SetTOAutomationApplication on a new thread and returns at once without waiting for
        /// it. The thread is not marked as background, so it keeps the process alive until it ends.
        /// This try covers only creating and starting the thread, not exceptions thrown inside it.
        /// </summary>
        private void StartSetTOAutomationApplicationThread()
        {
            Log.WriteLog("call StartSetTOAutomationApplicationThread()");
            try
            {
                Thread thread;
                thread = new Thread(new ThreadStart(SetTOAutomationApplication));
                thread.Start();
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("StartSetTOAutomationApplicationThread() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("StartSetTOAutomationApplicationThread() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);
            }
        }
   
        /// <summary>
        /// Passes when the WMI operating system version has a major number above 6. Otherwise it
        /// passes only when Win32_QuickFixEngineering lists either hotfix ID named in the query.
        /// For example, "10.0.19045" has Major 10 and passes without a query, while "6.1.7601" has
        /// Major 6 and passes only if the query returns a row. Any exception leaves the result
        /// false.
        /// </summary>
        private bool IsCheckKB2999226InstalledPassed()
        {
            bool bPassed = false;

            try
            {
                Version os_version = null;
                ManagementClass os_management_class = new ManagementClass("Win32_OperatingSystem");
                ManagementObjectCollection res = os_management_class.GetInstances();
                // If several instances report a Version, the last one read is used.
                foreach (ManagementObject mo in res)
                {
                    foreach (PropertyData p in mo.Properties)
                    {
                        if (p.Name == "Version")
                        {
                            Log.WriteLog("IsCheckKB2999226InstalledPassed() Win32_OperatingSystem.Version={0}", p.Value.ToString());
                            os_version = new Version(p.Value.ToString());
                        }
                    }
                }

                if (os_version.Major > 6)
                {
                    Log.WriteLog("IsCheckKB2999226InstalledPassed() Win32_OperatingSystem.Version={0}, don't need to install KB2999226", os_version.ToString());
                    bPassed = true;
                }
                else
                {
                    ManagementObjectSearcher refNames = new ManagementObjectSearcher("Select * from Win32_QuickFixEngineering where HotFixID = 'Q2999226' OR HotFixID = 'KB2999226'");
                    ManagementObjectCollection result = refNames.Get();
                    // Any returned row sets the result; an empty result leaves it false.
                    foreach (ManagementObject mo in result)
                    {
                        Log.WriteLog("IsCheckKB2999226InstalledPassed() KB2999226 installed");
                        bPassed = true;
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("IsCheckKB2999226InstalledPassed() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("IsCheckKB2999226InstalledPassed() catch exception:\r\n{0}", ex.ToString());
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), ex.Message);          
            }
            
            return bPassed;
        }

        /// <summary>
        /// Extracts the log collector executable and starts it without waiting. The extraction call
        /// is outside the try, so an exception from it reaches the caller. Only a Process.Start
        /// failure is caught, and it is logged without a dialog.
        /// </summary>
        private void RunToadIntelligenceCentralServerLogCollector()
        {           
            string log_collector_path = ExtractToadIntelligenceCentralServerLogCollector();

            try
            {
                Process.Start(log_collector_path);
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("CheckStatus() Start() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("CheckStatus() Start() catch exception:\r\n{0}", ex.ToString());
            }
        }

        /// <summary>
        /// Runs four diagnostics in this order, and each writes its findings to a log. This method
        /// returns nothing, so the outcome is visible only in the logs.
        /// </summary>
        private void CheckIfUserInAdministratorsGroup()
        {
            GetSystemInformation("Win32_ComputerSystem");
            IsLogonUserInAdministratorsGroupCheckByName();
            IsLogonUserInAdministratorsGroupCheckByAdminSID();
            GetUACSetting();
        }

        /// <summary>
        /// Dumps the properties of every instance of the named WMI class as one engine-log entry
        /// through this class's WriteLog. Each property is one Name:Value line, and the block sits
        /// between two marker lines. Errors go to the same engine log and are not shown to the
        /// user.
        /// </summary>
        private void GetSystemInformation(string managementClassName)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("\n\n------------------------------------------------Systeminfo------------------------------------------------\n");
                ManagementClass management_class = new ManagementClass(managementClassName);
                ManagementObjectCollection instances = management_class.GetInstances();
                foreach (ManagementObject mo in instances)
                {
                    foreach (PropertyData p in mo.Properties)
                    {
                        // Nameless and null-valued properties are skipped, so ToString is never
                        // called on null.
                        if (string.IsNullOrEmpty(p.Name) || p.Value == null)
                            continue;
                        sb.Append(p.Name);
                        sb.Append(":");
                        sb.Append(p.Value.ToString());
                        sb.Append("\n");
                    }
                }
                sb.Append("\n------------------------------------------------Systeminfo------------------------------------------------\n\n");
                WriteLog(sb.ToString());
            }
            catch (Exception e)
            {
                WriteLog("\nError occured :" + e.Message);
                WriteLog("{0}", e);
            }
        }

        /// <summary>
        /// Enumerates the local Administrators group through the WinNT ADSI provider. It returns
        /// true when a member's name equals Environment.UserName exactly under a case-sensitive ==,
        /// comparing short names only. All member names are logged comma-separated, and any
        /// exception leaves the result false.
        /// </summary>
        private bool IsLogonUserInAdministratorsGroupCheckByName()
        {
            bool bRet = false;
            Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByName()---1");

            try
            {
                string AdministratorsName = Environment.UserName;
                StringBuilder sb = new StringBuilder();
                DirectoryEntry AdministratorsGroup = new DirectoryEntry("WinNT://" + Environment.MachineName); 
                // Invoke("members") returns the group's member COM objects, and each is wrapped in
                // a DirectoryEntry to read its name.
                foreach (object retVal in (IEnumerable)AdministratorsGroup.Children.Find("administrators", "group").Invoke("members", null))
                {
                    DirectoryEntry obVal = new DirectoryEntry(retVal);
                    sb.Append(obVal.Name + ",");
                    if (AdministratorsName == obVal.Name)
                    {
                        bRet = true;
                    }
                }
                Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByName() Environment.UserName={0}", AdministratorsName);
                Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByName() AdministratorsGroup:{0}", sb.ToString());
                Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByName()={0}", bRet.ToString());
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByName() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByName() catch exception:\r\n{0}", ex.ToString());
            }

            Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByName()---2");
            return bRet;
        }
    
        /// <summary>
        /// Decides administrator membership from the process token rather than by name. Under a UAC
        /// limited token the check uses the linked full token, because the limited token holds the
        /// Administrators group only as deny-only and IsInRole would report false. Otherwise the
        /// process token is duplicated at identification level, because the role check needs an
        /// impersonation token. Handles and buffers are released in finally, and any failure
        /// returns false.
        /// </summary>
        private bool IsLogonUserInAdministratorsGroupCheckByAdminSID()
        {
            bool bRet = false;
            SafeTokenHandle safeTokenHandle = null;
            SafeTokenHandle safeTokenHandleClone = null;
            IntPtr ptrTokenInformation = IntPtr.Zero;
            IntPtr ptrLinkedToken = IntPtr.Zero;
            int infoLength = 0;
            Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByAdminSID()---1");

            try
            {
                // TOKEN_QUERY | TOKEN_DUPLICATE
                if (!NativeMethods.OpenProcessToken(System.Diagnostics.Process.GetCurrentProcess().Handle, 0x000Au, out safeTokenHandle))
                {
                    throw new Win32Exception();
                }

                // TokenElevationType is queried only when the OS major version is 6 or higher.
                // Earlier versions go straight to DuplicateToken.
                if (System.Environment.OSVersion.Version.Major >= 6)
                {
                    // The elevation type is a 4-byte enumeration value, so an int-sized buffer
                    // holds it.
                    infoLength = sizeof(int);
                    ptrTokenInformation = Marshal.AllocHGlobal(infoLength);
                    if (ptrTokenInformation == IntPtr.Zero)
                    {
                        throw new Win32Exception();
                    }
                    if (!NativeMethods.GetTokenInformation(safeTokenHandle, TOKEN_INFORMATION_CLASS.TokenElevationType, ptrTokenInformation, infoLength, out infoLength))
                    {
                        throw new Win32Exception();
                    }
                    // Only the Limited type leads to the linked token. Default and Full leave
                    // safeTokenHandleClone null, so the process token is duplicated below.
                    if (Marshal.ReadInt32(ptrTokenInformation) == (int)TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited)
                    {
                        // TokenLinkedToken returns a handle, so the buffer is pointer-sized: 8
                        // bytes in a 64-bit process and 4 in a 32-bit one.
                        infoLength = IntPtr.Size;
                        ptrLinkedToken = Marshal.AllocHGlobal(infoLength);
                        if (ptrLinkedToken == IntPtr.Zero)
                        {
                            throw new Win32Exception();
                        }
                        if (!NativeMethods.GetTokenInformation(safeTokenHandle, TOKEN_INFORMATION_CLASS.TokenLinkedToken, ptrLinkedToken, infoLength, out infoLength))
                        {
                            throw new Win32Exception();
                        }
                        // The new SafeTokenHandle takes ownership of the handle read from the
                        // buffer, and finally closes it.
                        safeTokenHandleClone = new SafeTokenHandle(Marshal.ReadIntPtr(ptrLinkedToken));
                    }
                }

                // Duplication runs only when no linked token was obtained.
                if (safeTokenHandleClone == null && !NativeMethods.DuplicateToken(safeTokenHandle, SECURITY_IMPERSONATION_LEVEL.SecurityIdentification, out safeTokenHandleClone))
                {
                    throw new Win32Exception();
                }

                // IsInRole tests this token for the built-in Administrators group SID.
                WindowsIdentity identity = new WindowsIdentity(safeTokenHandleClone.DangerousGetHandle());
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                bRet = principal.IsInRole(WindowsBuiltInRole.Administrator);
                Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByAdminSID()={0}", bRet.ToString());
            }
            catch (Exception ex)
            {
                StackTrace ste = new StackTrace(ex, true);
                for (int i = 0; i < ste.FrameCount; i++)
                {
                    StackFrame sf = ste.GetFrame(i);
                    Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByAdminSID() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByAdminSID() catch exception:\r\n{0}", ex.ToString());
            }
            finally
            {
                // Tokens and unmanaged buffers are released on every path, including after an
                // early throw. Each one is released only if it was actually obtained, and then
                // reset.
                if (safeTokenHandle != null)
                {
                    safeTokenHandle.Close();
                    safeTokenHandle = null;
                }

                if (safeTokenHandleClone != null)
                {
                    safeTokenHandleClone.Close();
                    safeTokenHandleClone = null;
                }

                if (ptrTokenInformation != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrTokenInformation);
                    ptrTokenInformation = IntPtr.Zero;
                }

                if (ptrLinkedToken != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrLinkedToken);
                    ptrLinkedToken = IntPtr.Zero;
                }
            }

            Log.WriteLog("IsLogonUserInAdministratorsGroupCheckByAdminSID()---2");
            return bRet;
        }
        #endregion
    }
}
