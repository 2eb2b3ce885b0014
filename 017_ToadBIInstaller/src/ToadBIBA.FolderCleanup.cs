/*
 * Part of the bootstrapper application that checks the user's elevation and removes leftover
 * default install folders during setup. Each delete method first checks that the folder exists. It
 * then asks a companion check whether the installed component points at the default location; that
 * component is found through a WMI service query or a registry lookup. Only then does it delete
 * the folder and try the parent, which goes only when empty. Each step is logged, and exceptions
 * are logged frame by frame and swallowed, so a failed cleanup is not raised to the caller.
 * UninstallAdminConsole passes the registry uninstall string to the main window's confirmation
 * dialog, and GetBootstrapperDispatcher lets such windows reach the UI dispatcher.
 */
using Microsoft.Tools.WindowsInstallerXml;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Threading;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Management;
using System.ServiceProcess;
using System.DirectoryServices;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;
using Microsoft.VisualBasic.Devices;
using System.Security;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.VisualBasic;

namespace ToadBIInstaller
{
    public partial class ToadBIBA : BootstrapperApplication
    {
        private IntPtr m_main_window_handle = IntPtr.Zero;
        private ReminderViewModel m_reminder_view_model = new ReminderViewModel();

        /// <summary>
        /// One PackageInfo per bundled component, each created up front as an empty instance rather
        /// than left null.
        /// </summary>
        private PackageInfo m_rallerex_package_info = new PackageInfo();
        private PackageInfo m_ticac_package_info = new PackageInfo();
        private PackageInfo m_tdp_package_info = new PackageInfo();
        private PackageInfo m_decision_point_package_info = new PackageInfo();
        private PackageInfo m_iis_package_info = new PackageInfo();
        private PackageInfo m_webserver_package_info = new PackageInfo();
        private PackageInfo m_toadfororacle_package_info = new PackageInfo();

        private string m_OperationMessage = string.Empty;

        /// <summary>
        /// Tests the current process token for the Administrators role. Under UAC, an
        /// administrator's filtered token gives false here until the process is elevated, and
        /// GetUACSetting relies on that difference.
        /// </summary>
        private bool IsRunAsAdmin()
        {
            bool isRunAsAdmin = false;
            isRunAsAdmin = (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
            Log.WriteLog("IsRunAsAdmin()={0}", isRunAsAdmin.ToString());
            return isRunAsAdmin;
        }

        /// <summary>
        /// Only logs; it infers the UAC state by combining group membership, checked by SID, with
        /// the elevated role check. A member who is elevated is logged as UAC off, a member who is
        /// not elevated as UAC on, and a non-member logs nothing.
        /// </summary>
        private void GetUACSetting()
        {
            bool isLogonUserInAdminGroup = IsLogonUserInAdministratorsGroupCheckByAdminSID();
            bool isRunAsAdmin = IsRunAsAdmin();
            if (isLogonUserInAdminGroup == true)
            {
                if(isRunAsAdmin == true)
                {
                    Log.WriteLog("CheckIfUserInAdministratorsGroup() UAC off");
                }
                else
                {
                    Log.WriteLog("CheckIfUserInAdministratorsGroup() UAC on");
                }
            }
        }

        /// <summary>
        /// Removes the empty RALLEREX folder under the Torritix tree in 64-bit Program Files, then the
        /// Torritix parent if that is now empty too. Any failure is logged and swallowed, so setup
        /// goes on.
        /// </summary>
        private void DeleteTorritixRALLEREXEmptyFolder()
        {
            try
            {
                // ProgramW6432 names the 64-bit Program Files folder even from a 32-bit process.
                // If the variable is missing, GetEnvironmentVariable gives null, Path.Combine
                // throws, and the catch below logs it.
                string defaultInstallDir = System.IO.Path.Combine(Environment.GetEnvironmentVariable("ProgramW6432"), @"Torritix\Toad Intelligence Central");
                DirectoryInfo di = new DirectoryInfo(defaultInstallDir);
                if (di.Exists)
                {
                    Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() default path '{0}' exists", defaultInstallDir);
                    // GetFileSystemInfos counts files and subfolders alike, so a folder holding
                    // only an empty subfolder still counts as not empty and is kept.
                    if (di.GetFileSystemInfos().Length == 0)
                    {
                        Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() default path '{0}' empty", defaultInstallDir);
                        // Deletion also requires the running RALLEREX service to point at the default
                        // install path, not a custom location.
                        if (this.IsRALLEREXUpgradeUsingDefaultInstallDir())
                        {
                            Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() delete default path '{0}'", defaultInstallDir);
                            // The folder was just seen empty; the recursive flag only matters if
                            // something was written there between the check and the delete.
                            Directory.Delete(defaultInstallDir, true);

                            // The parent is tried only after its child was removed, and it is
                            // deleted only if nothing else is left in it.
                            defaultInstallDir = System.IO.Path.Combine(Environment.GetEnvironmentVariable("ProgramW6432"), @"Torritix");

                            di = new DirectoryInfo(defaultInstallDir);
                            if (di.Exists)
                            {
                                Log.WriteLog("2 DeleteTorritixRALLEREXEmptyFolder() default path '{0}' exists", defaultInstallDir);
                                if (di.GetFileSystemInfos().Length == 0)
                                {
                                    Log.WriteLog("2 DeleteTorritixRALLEREXEmptyFolder() delete default path '{0}'", defaultInstallDir);
                                    Directory.Delete(defaultInstallDir, true);
                                }
                                else
                                {
                                    Log.WriteLog("2 DeleteTorritixRALLEREXEmptyFolder() default path '{0}' not empty", defaultInstallDir);
                                }
                            }
                            else
                            {
                                Log.WriteLog("2 DeleteTorritixRALLEREXEmptyFolder() default path '{0}' not exists", defaultInstallDir);
                            }

                        }
                        else
                        {
                            Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() IsRALLEREXUpgradeUsingDefaultInstallDir() not using default path");
                        }
                    }
                    else
                    {
                        Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() default path '{0}' not empty", defaultInstallDir);
                    }
                }
                else
                {
                    Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() default path '{0}' not exists", defaultInstallDir);
                }
            }
            catch (Exception ex)
            {
                // Logs each stack frame on its own line, with file and line details where symbols
                // allow, and then the full exception text.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() catch exception:\r\n{0}", ex.ToString());
            }
        }

        /// <summary>
        /// True only when the ToadIntelligenceCentral service's executable path starts with the
        /// default mysqld.exe path under LorleFen. Comparison ignores case. A missing service gives
        /// an empty path and so false.
        /// </summary>
        private bool IsRALLEREXUpgradeUsingDefaultInstallDir()
        {
            bool ret = false;
            string mysql_service_path = string.Empty;
            // GetPathOfService gives an empty string both when no service matches and when the
            // query fails, so either case ends with false.
            mysql_service_path = this.GetPathOfService("ToadIntelligenceCentral");
            Log.WriteLog("1 IsRALLEREXUpgradeUsingDefaultInstallDir() RALLEREXInstallDir={0}", mysql_service_path);
            if (!string.IsNullOrEmpty(mysql_service_path))
            {
                // Service paths are often quoted and may carry arguments, so quotes are stripped
                // before the prefix test. For example, "X\bin\mysqld.exe" --opt becomes
                // X\bin\mysqld.exe --opt, which still starts with the default path.
                mysql_service_path = mysql_service_path.Replace("\"", "");
                Log.WriteLog("2 IsRALLEREXUpgradeUsingDefaultInstallDir() RALLEREXInstallDir={0}", mysql_service_path);
                string defaultInstallExePath = System.IO.Path.Combine(Environment.GetEnvironmentVariable("ProgramW6432"), @"LorleFen\Toad Intelligence Central\bin\mysqld.exe");
                // IndexOf returning 0 works as a case-insensitive starts-with test, so trailing
                // service arguments do not stop a match.
                if (mysql_service_path.IndexOf(defaultInstallExePath, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ret = true;
                }
            }
            Log.WriteLog("3 IsRALLEREXUpgradeUsingDefaultInstallDir() result={0}", ret);
            return ret;
        }

        private string GetPathOfService(string serviceName)
        {
            try
            {
                // Backslashes are escaped before single quotes for the WQL string literal. Doing
                // quotes first would double the backslashes the quote escaping adds. A null name
                // is queried as an empty one.
                string escapedServiceName = (serviceName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
                var serviceSearcher = new ManagementObjectSearcher(new WqlObjectQuery(string.Format("SELECT * FROM Win32_Service WHERE Name = '{0}'", escapedServiceName)));
                // Returns the PathName of the first match. Name is the key of Win32_Service, so at
                // most one object is expected. A null PathName would make ToString throw, and the
                // catch turns that into an empty result.
                foreach (ManagementObject serviceObject in serviceSearcher.Get())
                {
                    return serviceObject.GetPropertyValue("PathName").ToString();
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("GetPathOfService() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("GetPathOfService() catch exception:\r\n{0}", ex.ToString());
            }
            // Reached when the query returned no service or threw.
            return string.Empty;
        }

        /// <summary>
        /// Unlike the RALLEREX variant, the Admin Console folder is deleted recursively without first
        /// checking it is empty. Only the default-path check guards it. It uses the 32-bit Program
        /// Files folder.
        /// </summary>
        private void DeleteTorritixAdminConsoleEmptyFolder()
        {
            try
            {
                // ProgramFiles(x86) is the 32-bit Program Files folder. On 32-bit Windows the
                // variable is absent, Path.Combine then throws on null, and the catch logs it.
                string defaultInstallDir = System.IO.Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles(x86)"), @"Torritix\Toad Intelligence Central Admin Console");
                DirectoryInfo di = new DirectoryInfo(defaultInstallDir);
                if (di.Exists)
                {
                    Log.WriteLog("DeleteTorritixAdminConsoleEmptyFolder() default path '{0}' exists", defaultInstallDir);
                    if (IsAdminConsoleUpgradeUsingDefaultInstallDir())
                    {
                        Log.WriteLog("DeleteTorritixAdminConsoleEmptyFolder() delete default path '{0}'", defaultInstallDir);
                        Directory.Delete(defaultInstallDir, true);

                        defaultInstallDir = System.IO.Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles(x86)"), @"Torritix");

                        di = new DirectoryInfo(defaultInstallDir);
                        if (di.Exists)
                        {
                            Log.WriteLog("2 DeleteTorritixAdminConsoleEmptyFolder() default path '{0}' exists", defaultInstallDir);
                            // Unlike the child folder, the parent is removed only when it has no
                            // files or subfolders left.
                            if (di.GetFileSystemInfos().Length == 0)
                            {
                                Log.WriteLog("2 DeleteTorritixAdminConsoleEmptyFolder() delete default path '{0}'", defaultInstallDir);
                                Directory.Delete(defaultInstallDir, true);
                            }
                            else
                            {
                                Log.WriteLog("2 DeleteTorritixAdminConsoleEmptyFolder() default path '{0}' not empty", defaultInstallDir);
                            }
                        }
                        else
                        {
                            Log.WriteLog("2 DeleteTorritixAdminConsoleEmptyFolder() default path '{0}' not exists", defaultInstallDir);
                        }

                    }
                    else
                    {
                        Log.WriteLog("DeleteTorritixAdminConsoleEmptyFolder() IsAdminConsoleUpgradeUsingDefaultInstallDir() not using default path");
                    }
                }
                else
                {
                    Log.WriteLog("DeleteTorritixAdminConsoleEmptyFolder() default path '{0}' not exists", defaultInstallDir);
                }
            }
            catch (Exception ex)
            {
                // Same frame-by-frame logging as the RALLEREX cleanup; the failure is swallowed so
                // setup continues.
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("DeleteTorritixRALLEREXEmptyFolder() catch exception:\r\n{0}", ex.ToString());
            }
        }

        /// <summary>
        /// True when the registry-recorded Admin Console path, with quotes removed, starts with the
        /// default LorleFen Admin Console folder, ignoring case. An empty or missing registry value
        /// gives false.
        /// </summary>
        public static bool IsAdminConsoleUpgradeUsingDefaultInstallDir()
        {
            bool ret = false;
            string AdminConsoleInstallDir = string.Empty;
            AdminConsoleInstallDir = RegistryOperator.GetAdminConsoleInstalledPath();
            Log.WriteLog("1 IsAdminConsoleUpgradeUsingDefaultInstallDir() AdminConsoleInstallDir={0}", AdminConsoleInstallDir);
            if (!string.IsNullOrEmpty(AdminConsoleInstallDir))
            {
                // Quotes are removed so that a quoted registry value can still match the unquoted
                // default folder.
                AdminConsoleInstallDir = AdminConsoleInstallDir.Replace("\"", "");
                Log.WriteLog("2 IsAdminConsoleUpgradeUsingDefaultInstallDir() AdminConsoleInstallDir={0}", AdminConsoleInstallDir);
                string defaultInstallExePath = System.IO.Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles(x86)"), @"LorleFen\Toad Intelligence Central Admin Console");
                // Works as a case-insensitive starts-with test, so a recorded path that differs
                // only in letter case, or adds a subfolder below the default folder, still counts
                // as the default.
                if (AdminConsoleInstallDir.IndexOf(defaultInstallExePath, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ret = true;
                }
            }
            Log.WriteLog("3 IsAdminConsoleUpgradeUsingDefaultInstallDir() result={0}", ret);
            return ret;
        }

        public void UninstallAdminConsole(int a)
        {
            try
            {
                Log.WriteLog("UninstallAdminConsole()");
                var uninstall_string = RegistryOperator.GetAdminConsoleUninstallString();
                // Only a null uninstall string skips the dialog; an empty string still passes this
                // check and opens it.
                if (uninstall_string != null)
                {
                    m_main_window.ShowUninstallAdminConsoleConfirmWindow(uninstall_string);
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(ex, true);
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    Log.WriteLog("UninstallAdminConsole() catch exception: " + (sf == null ? "null" : sf.ToString()));
                }
                Log.WriteLog("UninstallAdminConsole() catch exception:\r\n{0}", ex.ToString());
                // Invoke marshals ShowErrorMessage onto the bootstrapper dispatcher's thread and
                // blocks until it returns, so the message is shown from the UI thread whichever
                // thread failed.
                this.BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(this.m_main_window.ShowErrorMessage), ex.Message);
            }
        }

        /// <summary>
        /// Exposes the UI dispatcher so windows such as the Admin Console uninstall dialog can
        /// marshal calls from their worker threads.
        /// </summary>
        public Dispatcher GetBootstrapperDispatcher()
        {
            return BootstrapperDispatcher;
        }
    }
}
