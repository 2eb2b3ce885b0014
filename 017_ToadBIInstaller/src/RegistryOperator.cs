/*
 * Reads and writes machine-wide and per-user registry entries for an installer. The public trial
 * Write and Delete methods store their data in static fields and then call a private worker. That
 * worker resolves the current user and the owners of running explorer.exe processes to SIDs and
 * changes a key under each user's HKEY_USERS hive. The lookup methods try the 32-bit registry view
 * first, then the 64-bit view, and return the first non-empty hit. They read an uninstall entry's
 * install location or uninstall command, a service's drive letter, runtime install flags and the
 * .NET Framework release number. Most failures are logged and become an empty, null or false
 * result.
 */
using System;
using Microsoft.Win32;
using System.Management;
using System.IO;

namespace ToadBIInstaller
{
    class RegistryOperator
    {
        /// <summary>
        /// Name of the trial subkey, read by both WriteTrialKey(string) and DeleteTrialKey(string).
        /// Each public entry point assigns it just before calling a private worker, so a worker
        /// always uses the value the most recent entry point stored.
        /// </summary>
        static string m_trial_key = string.Empty;
        /// <summary>
        /// Written as the ProductName and ProductVersion values; only the Write entry points assign
        /// these two fields, and the Delete path never reads them.
        /// </summary>
        static string m_produce_name = string.Empty;
        static string m_produce_version= string.Empty;
 

        /// <summary>
        /// Runs a WMI query for processes with the given executable name and collects the user part
        /// of each process owner. Results go into a fixed ten-slot array padded with empty strings,
        /// which callers filter by skipping empty entries.
        /// </summary>
        private static string[] GetProcessOwner(string processName)
        {
            ManagementObjectSearcher searcher;

            // Doubles backslashes and escapes double quotes so the name can sit inside the quoted
            // WQL literal; a null name becomes an empty string, which matches no process.
            string escaped_name = (processName ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            searcher = new ManagementObjectSearcher("Select * from Win32_Process Where Name = \"" + escaped_name + "\"");
            ManagementObjectCollection moc = searcher.Get();

            // Pre-filling every slot with an empty string lets callers treat unused slots as "no
            // owner" without null checks.
            string[] sa_owner_name = new string[10]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty };
            
            int n_real_name = 0;
            foreach (ManagementObject mo in moc)
            {
                // GetOwner fills this array with the owner's user name at index 0 and domain at
                // index 1; only the user name is kept.
                object[] oa_name = new object[] { string.Empty, string.Empty };

                // A return value of 0 means the owner was found; processes whose owner can't be
                // read are skipped without taking a slot.
                if (Convert.ToInt32(mo.InvokeMethod("GetOwner", oa_name)) == 0)
                {
                    // Owners past the tenth are counted but not stored, so at most ten names are
                    // returned. One user with several explorer processes can fill several slots
                    // with the same name.
                    if (n_real_name < sa_owner_name.Length)
                    {
                        sa_owner_name[n_real_name] = (string)oa_name[0];
                        Log.WriteLog("RegistryOperator GetProcessOwner find user_name={0}",sa_owner_name[n_real_name]);
                    }

                    n_real_name++;
                }
            }
            
            return sa_owner_name;
        }

        /// <summary>
        /// Assigns all three fields and only then runs the per-user write. The order matters
        /// because WriteTrialKey(string) reads these fields rather than taking parameters.
        /// </summary>
        static public void WriteToadDataPointTrialKey()
        {           
            m_trial_key = "TRIAL_LICENSE_KEY_PLACEHOLDER";
            m_produce_name = "Toad Data Point";
            m_produce_version = "3.8";

            WriteTrialKey();
        }

        /// <summary>
        /// Makes the same three assignments as WriteToadDataPointTrialKey, so both entry points
        /// write identical registry data.
        /// </summary>
        static public void WriteToadDataPointProfessionalEditionsInstallerDataPointTrialKey()
        {
            m_trial_key = "TRIAL_LICENSE_KEY_PLACEHOLDER";       
            m_produce_name = "Toad Data Point";
            m_produce_version = "3.8";

            WriteTrialKey();
        }

        static public void WriteToadDataPointProfessionalEditionsInstallerDecisionPointTrialKey()
        {

        }

        /// <summary>
        /// Applies WriteTrialKey(string) first to the account running this process and then to each
        /// distinct slot returned for explorer.exe owners. The same user may be processed more than
        /// once; that is harmless because existing keys are reopened and the same values are
        /// overwritten.
        /// </summary>
        static private void WriteTrialKey()
        {            
            try
            {
                string user_name = System.Environment.UserName;
                Log.WriteLog("RegistryOperator WriteTrialKey find user_name={0}", user_name);
                // The account name is translated to its SID string because HKEY_USERS keys each
                // loaded profile by SID rather than by name.
                WriteTrialKey(new System.Security.Principal.NTAccount(user_name).Translate(typeof(System.Security.Principal.SecurityIdentifier)).Value);

                string[] sa_explorer_owner = RegistryOperator.GetProcessOwner("explorer.exe");
                foreach (string var_owner_name in sa_explorer_owner)
                {
                    // Empty slots are the unused padding from GetProcessOwner.
                    if (var_owner_name != string.Empty)
                    {
                        Log.WriteLog("RegistryOperator WriteTrialKey find user_name={0}", var_owner_name);
                        WriteTrialKey(new System.Security.Principal.NTAccount(var_owner_name).Translate(typeof(System.Security.Principal.SecurityIdentifier)).Value);
                    }
                }
            }
            catch (Exception ex)
            {
                // One try block wraps the whole sequence, so an exception for one user (for
                // example a name that fails to translate) also skips every user after it in the
                // loop.
                Log.WriteLog("RegistryOperator WriteTrialKey Exception.Message={0}", ex.Message);
            }
        }

        /// <summary>
        /// Walks HKEY_USERS\&lt;sid&gt;\Software and creates the GUID-named key, then Local, then
        /// the trial subkey where missing. It then sets three string values on the trial subkey.
        /// Each numbered log line marks the step at which it stopped.
        /// </summary>
        static private void WriteTrialKey(string sid)
        {                                        
            // Only profiles whose hives are currently loaded appear under HKEY_USERS, so users who
            // are not logged on produce "return 1" and are skipped.
            RegistryKey user_keys = Registry.Users.OpenSubKey(sid.ToString(), true);
            if (null == user_keys)
            {
                Log.WriteLog("RegistryOperator WriteTrialKey return 1");
                return;
            }

            // Software is only opened, never created; a hive without it is left untouched.
            RegistryKey software_keys = user_keys.OpenSubKey(@"Software", true);
            if (null == software_keys)
            {
                Log.WriteLog("RegistryOperator WriteTrialKey return 2");
                return;
            }

            // Opened writable and created when missing. Together with the next two steps, this
            // makes repeated calls reuse the same key path instead of failing.
            RegistryKey quest_keys = software_keys.OpenSubKey(@"{08439167-4CA5-48E9-A810-A3A7C0B80B06}", true);
            if (null == quest_keys)
            {
                quest_keys = software_keys.CreateSubKey(@"{08439167-4CA5-48E9-A810-A3A7C0B80B06}");
                if (null == quest_keys)
                {
                    Log.WriteLog("RegistryOperator WriteTrialKey return 3");
                    return;
                }
            }

            RegistryKey local_keys = quest_keys.OpenSubKey(@"Local",true);
            if (null == local_keys)
            {
                local_keys = quest_keys.CreateSubKey(@"Local");
                if (null == local_keys)
                {
                    Log.WriteLog("RegistryOperator WriteTrialKey return 4");
                    return;
                }
            }

            // The subkey name comes from m_trial_key, set by the calling entry point.
            RegistryKey trial_keys = local_keys.OpenSubKey(m_trial_key, true);
            if (null == trial_keys)
            {
                trial_keys = local_keys.CreateSubKey(m_trial_key);
                if (null == trial_keys)
                {
                    Log.WriteLog("RegistryOperator WriteTrialKey return 5");
                    return;
                }
            }

            // SetValue replaces any existing values, so a second run for the same user leaves the
            // same three values.
            trial_keys.SetValue("ProductName", m_produce_name);
            trial_keys.SetValue("ProductVersion", m_produce_version);
            trial_keys.SetValue("SiteMessage", "Trial Version");
        }

        /// <summary>
        /// Only the subkey name is needed for deletion; the product fields keep whatever the last
        /// Write call stored.
        /// </summary>
        static public void DeleteToadDataPointTrialKey()
        {
            m_trial_key = "TRIAL_LICENSE_KEY_PLACEHOLDER";

            DeleteTrialKey();
        }

        /// <summary>
        /// Uses the same subkey name as DeleteToadDataPointTrialKey.
        /// </summary>
        static public void DeleteToadDataPointProfessionalEditionsInstallerDataPointTrialKey()
        {
            m_trial_key = "TRIAL_LICENSE_KEY_PLACEHOLDER";

            DeleteTrialKey();
        }

        static public void DeleteToadDataPointProfessionalEditionsInstallerDecisionPointTrialKey()
        {

        }

        /// <summary>
        /// Mirrors WriteTrialKey(): the current account first, then each explorer.exe owner, each
        /// translated to a SID. An exception stops the remaining users and is only logged.
        /// </summary>
        static private void DeleteTrialKey()
        {
            try
            {
                string user_name = System.Environment.UserName;
                Log.WriteLog("RegistryOperator DeleteTrialKey find user_name={0}", user_name);
                DeleteTrialKey(new System.Security.Principal.NTAccount(user_name).Translate(typeof(System.Security.Principal.SecurityIdentifier)).Value);

                string[] sa_explorer_owner = RegistryOperator.GetProcessOwner("explorer.exe");
                foreach (string var_owner_name in sa_explorer_owner)
                {
                    if (var_owner_name != string.Empty)
                    {
                        Log.WriteLog("RegistryOperator DeleteTrialKey find user_name={0}", var_owner_name);
                        DeleteTrialKey(new System.Security.Principal.NTAccount(var_owner_name).Translate(typeof(System.Security.Principal.SecurityIdentifier)).Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog("RegistryOperator DeleteTrialKey Exception.Message={0}", ex.Message);
            }

        }

        /// <summary>
        /// Opens the same key chain as the write path but creates nothing; a missing level means
        /// there is nothing to delete, so it logs and returns.
        /// </summary>
        static private void DeleteTrialKey(string sid)
        {
            RegistryKey user_keys = Registry.Users.OpenSubKey(sid.ToString(), true);
            if (null == user_keys)
            {
                Log.WriteLog("RegistryOperator DeleteTrialKey return 1");
                return;
            }

            RegistryKey software_keys = user_keys.OpenSubKey(@"Software", true);
            if (null == software_keys)
            {
                Log.WriteLog("RegistryOperator DeleteTrialKey return 2");
                return;
            }

            RegistryKey quest_keys = software_keys.OpenSubKey(@"{08439167-4CA5-48E9-A810-A3A7C0B80B06}", true);
            if (null == quest_keys)
            {
                Log.WriteLog("RegistryOperator DeleteTrialKey return 3");
                return;
            }

            RegistryKey local_keys = quest_keys.OpenSubKey(@"Local",true);
            if (null == local_keys)
            {
                Log.WriteLog("RegistryOperator DeleteTrialKey return 4");
                return;
            }

            // Removes the trial subkey and all of its children. DeleteSubKeyTree throws when the
            // subkey doesn't exist; the caller's catch logs this, and any users not yet processed
            // are skipped.
            local_keys.DeleteSubKeyTree(m_trial_key);
        }

        /// <summary>
        /// Both checks pass a path under Wow6432Node, and only the final x86 or x64 segment
        /// differs.
        /// </summary>
        public static bool IsVCRedist2015or2017X86Installed()
        {
            return IsVCRedist2015or2017XXXInstalled(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\x86");
        }
        public static bool IsVCRedist2015or2017X64Installed()
        {
            return IsVCRedist2015or2017XXXInstalled(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\x64");
        }
        /// <summary>
        /// Returns true only when the key exists and its Installed value converts to 1. The Version
        /// value is read only for the log and never affects the result. Other outcomes, including a
        /// missing key, a missing value or a conversion error, return false.
        /// </summary>
        static private bool IsVCRedist2015or2017XXXInstalled(string keyname)
        {
            try
            {
                // The key is opened through Registry.LocalMachine's default view, with the
                // Wow6432Node segment written literally in the path.
                RegistryKey localMachine_registry64 = Registry.LocalMachine;
                RegistryKey key64 = localMachine_registry64.OpenSubKey(keyname);

                if (key64 != null)
                {
                    object value = key64.GetValue("Installed");
                    if (value != null)
                    {
                        int n = Convert.ToInt32(value);
                        if (1 == n)
                        {
                            try
                            {
                                // The inner try keeps a bad Version value from turning a confirmed
                                // install into false.
                                object oVersion = key64.GetValue("Version");
                                if (oVersion != null)
                                {
                                    string sVersion = oVersion.ToString();
                                    if (sVersion.Length > 0 && sVersion.ToLower()[0] == 'v')
                                    {
                                        sVersion = sVersion.Substring(1);
                                    }

                                    Version version;
                                    if (Version.TryParse(sVersion, out version))
                                    {
                                        Log.WriteLog("RegistryOperator IsVCRedist2015or2017XXXInstalled Install VC version: {0}", version.ToString());
                                    }
                                    else
                                    {
                                        Log.WriteLog("RegistryOperator IsVCRedist2015or2017XXXInstalled Version.TryParse {0} fail", sVersion);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.WriteLog("RegistryOperator IsVCRedist2015or2017XXXInstalled log installed VC version Exception: " + ex.Message);
                            }

                            // Reached whenever Installed is 1, whether or not the version parsed.
                            return true;
                        }
                        

                        
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog("RegistryOperator IsVCRedist2015or2017XXXInstalled Exception: " + ex.Message);
            }

            return false;          
        }

        /// <summary>
        /// 获取注册表里安装的Admin Console的路径
        /// </summary>

        static public string GetAdminConsoleInstallPath()
        {
            // Finds the uninstall entry's InstallLocation in the 32-bit view, then the 64-bit
            // view. It strips quotes and takes the parent through Path.GetDirectoryName. If the
            // result equals one specific folder under Program Files (x86), that result is
            // rewritten before being returned.
            string strAdminConsoleInstallPath = null;

            // The 32-bit view is checked first, so an entry present in both views is taken from
            // the 32-bit one.
            using (RegistryKey localRegistry32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                strAdminConsoleInstallPath = GetAdminConsoleInstallPathFromHKLM(localRegistry32);
                if (!String.IsNullOrEmpty(strAdminConsoleInstallPath))
                {
                    Log.WriteLog("GetAdminConsoleInstallPath() GetAdminConsoleInstallPathFromHKLM={0}", strAdminConsoleInstallPath);
                    strAdminConsoleInstallPath = strAdminConsoleInstallPath.Replace("\"", "");
                    // GetDirectoryName drops the last path segment. For "C:\A\B\" this gives
                    // "C:\A\B", but for "C:\A\B" (no trailing separator) it gives "C:\A". The
                    // outcome depends on how InstallLocation was recorded.
                    strAdminConsoleInstallPath = System.IO.Path.GetDirectoryName(strAdminConsoleInstallPath);
                    // The comparison target is built from the ProgramFiles(x86) environment
                    // variable. The Equals check below ignores case, so a path with different
                    // casing still matches.
                    string strTorritixPath = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("ProgramFiles(x86)"), "Torritix\\Toad Intelligence Central Admin Console");
                    // When the result equals the "Torritix" folder under Program Files (x86), that
                    // segment is rewritten to "Contoso Labs"; any other location is returned
                    // unchanged.
                    if (strAdminConsoleInstallPath.Equals(strTorritixPath, StringComparison.OrdinalIgnoreCase))
                    {
                        Log.WriteLog("GetAdminConsoleInstallPath() replace \"Torritix\" to \"Contoso Labs\"");
                        // String.Replace is case-sensitive and changes every occurrence. A path
                        // that matched only case-insensitively keeps its original segment.
                        strAdminConsoleInstallPath = strAdminConsoleInstallPath.Replace("Torritix", "Contoso Labs");
                    }

                    return strAdminConsoleInstallPath;
                }
            }


            // Repeats the same normalisation on the 64-bit view, only when the 32-bit view gave
            // nothing.
            using (RegistryKey localRegistry64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                strAdminConsoleInstallPath = GetAdminConsoleInstallPathFromHKLM(localRegistry64);
                if (!String.IsNullOrEmpty(strAdminConsoleInstallPath))
                {
                    Log.WriteLog("GetAdminConsoleInstallPath() GetAdminConsoleInstallPathFromHKLM={0}", strAdminConsoleInstallPath);
                    strAdminConsoleInstallPath = strAdminConsoleInstallPath.Replace("\"", "");
                    strAdminConsoleInstallPath = System.IO.Path.GetDirectoryName(strAdminConsoleInstallPath);
                    string strTorritixPath = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("ProgramFiles(x86)"), "Torritix\\Toad Intelligence Central Admin Console");
                    if (strAdminConsoleInstallPath.Equals(strTorritixPath, StringComparison.OrdinalIgnoreCase))
                    {
                        Log.WriteLog("GetAdminConsoleInstallPath() replace \"Torritix\" to \"Contoso Labs\"");
                        strAdminConsoleInstallPath = strAdminConsoleInstallPath.Replace("Torritix", "Contoso Labs");
                    }

                    return strAdminConsoleInstallPath;
                }
            }

            // Reached only when both views gave nothing; the value is whatever the 64-bit lookup
            // returned, null or an empty string.
            return strAdminConsoleInstallPath;
        }

        /// <summary>
        /// Scans the Uninstall subkeys of the given view and returns the InstallLocation of the
        /// first subkey whose DisplayName exactly matches, using a case-sensitive ordinal
        /// comparison. It returns null when no subkey matches. A match whose InstallLocation is
        /// absent also yields null.
        /// </summary>
        static private string GetAdminConsoleInstallPathFromHKLM(RegistryKey hklm)
        {
            string regpath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            using (RegistryKey key = hklm.OpenSubKey(regpath))
            {

                foreach (var subkeyname in key.GetSubKeyNames())
                {
                    using (RegistryKey subkey = key.OpenSubKey(subkeyname))
                    {
                        // The direct cast throws if DisplayName is stored as a non-string type.
                        // There is no catch here, so the exception propagates to the public
                        // caller, unlike the uninstall-string scan that skips such entries.
                        var displayname = (string)subkey.GetValue("DisplayName");
                        if (!String.IsNullOrEmpty(displayname) && displayname.Equals("Toad Intelligence Central Admin Console"))
                        {
                            return (string)subkey.GetValue("InstallLocation");
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取注册表里安装的Admin Console的路径
        /// </summary>

        static public string GetAdminConsoleInstalledPath()
        {
            // Same two-view lookup as GetAdminConsoleInstallPath, but it returns InstallLocation
            // exactly as stored, without quote stripping, parent extraction or folder rewriting.
            string strAdminConsoleInstallPath = null;

            using (RegistryKey localRegistry32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                strAdminConsoleInstallPath = GetAdminConsoleInstallPathFromHKLM(localRegistry32);
                if (!String.IsNullOrEmpty(strAdminConsoleInstallPath))
                {
                    Log.WriteLog("GetAdminConsoleInstalledPath() GetAdminConsoleInstallPathFromHKLM={0}", strAdminConsoleInstallPath);
                    return strAdminConsoleInstallPath;
                }
            }


            using (RegistryKey localRegistry64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                strAdminConsoleInstallPath = GetAdminConsoleInstallPathFromHKLM(localRegistry64);
                if (!String.IsNullOrEmpty(strAdminConsoleInstallPath))
                {
                    Log.WriteLog("GetAdminConsoleInstallPath() GetAdminConsoleInstallPathFromHKLM={0}", strAdminConsoleInstallPath);
                    return strAdminConsoleInstallPath;
                }
            }


            return strAdminConsoleInstallPath;
        }


        /// <summary>
        /// 获取TIC服务的安装路径
        /// </summary>
        static public string GetRALLEREXInstallDriver()
        {
            // Returns the drive letter of the ToadIntelligenceCentral service's ImagePath, trying
            // the 32-bit view and then the 64-bit view.
            string driver = string.Empty;

            using (RegistryKey localRegistry32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                driver = GetRALLEREXInstallDriverFromHKLM(localRegistry32);
                if (!string.IsNullOrEmpty(driver))
                {
                    return driver;
                }
            }


            using (RegistryKey localRegistry64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                driver = GetRALLEREXInstallDriverFromHKLM(localRegistry64);
                if (!string.IsNullOrEmpty(driver))
                {
                    return driver;
                }
            }


            // Reached when neither view produced a letter; the value may be empty or null, because
            // the helper can return null.
            return driver;
        }

        /// <summary>
        /// Reads ImagePath from the service's registry key and returns the single character before
        /// the first colon. If the service key is missing, the NullReferenceException from
        /// OpenSubKey's null result is caught and logged, and the method falls through to the final
        /// return.
        /// </summary>
        static private string GetRALLEREXInstallDriverFromHKLM(RegistryKey hklm)
        {
            string driver = string.Empty;

            try
            {
                string regpath = @"SYSTEM\CurrentControlSet\services\ToadIntelligenceCentral";
                // If the ImagePath value is absent, the cast yields null and that null is what the
                // method returns at its end.
                driver = (string)hklm.OpenSubKey(regpath).GetValue("ImagePath");
                if (!string.IsNullOrEmpty(driver))
                {
                    Log.WriteLog("GetRALLEREXInstallDriverFromHKLM ImagePath=" + driver);
                    
                    string driverLetter = string.Empty;
                    // For an ImagePath of "\"C:\Svc\a.exe\"", the colon is at index 2, so the
                    // substring at index 1 gives "C".
                    int index = driver.IndexOf(":");

                    // A colon at index 0, or no colon at all, leaves driverLetter empty, so a
                    // non-empty ImagePath can still produce an empty result.
                    if (index > 0)
                    {
                        driverLetter = driver.Substring(index - 1, 1);
                    }

                    return driverLetter;
                }

            }
            catch (Exception ex)
            {
                // Each stack frame of the exception is logged separately, followed by the full
                // exception text.
                var trace = new System.Diagnostics.StackTrace(ex, true);

                for (int i = 0; i < trace.FrameCount; i++)
                {
                    var frame = trace.GetFrame(i);

                    Log.WriteLog("GetRALLEREXInstallDriverFromHKLM catch exception: " + (null == frame ? "null" : frame.ToString()));
                }

                Log.WriteLog("GetRALLEREXInstallDriverFromHKLM catch exception:\r\n{0}", ex.ToString());
            }

            return driver;
        }

        /// <summary>
        /// 判断是否安装了.Net Framework 4.7.1及以上
        /// </summary>
        static public bool IsDotnetFramework471Installed()
        {
            // Reads the Release DWORD under the NDP\v4\Full key in the 32-bit view and passes it
            // to CheckFor471PlusVersion. A missing key or value, or any exception, leaves the
            // result false.
            bool isInstalled = false;

            try
            {

                RegistryKey localRegistry32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                using (RegistryKey ndpKey = localRegistry32.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    if (ndpKey != null && ndpKey.GetValue("Release") != null)
                    {
                        // A REG_DWORD value comes back as a boxed int, so the direct cast works. A
                        // value stored as another type would throw and be caught below, leaving
                        // false.
                        isInstalled=CheckFor471PlusVersion((int)ndpKey.GetValue("Release"));
                    }
                    else
                    {
                        isInstalled = false;
                        Log.WriteLog("IsDotnetFramework471Installed .NET Framework Version 4.7.1 or later is not detected.");
                    }
                }
            }
            catch (Exception ex)
            {
                var trace = new System.Diagnostics.StackTrace(ex, true);

                for (int i = 0; i < trace.FrameCount; i++)
                {
                    var frame = trace.GetFrame(i);

                    Log.WriteLog("IsDotnetFramework471Installed catch exception: " + (null == frame ? "null" : frame.ToString()));
                }

                Log.WriteLog("IsDotnetFramework471Installed catch exception:\r\n{0}", ex.ToString());
            }


            Log.WriteLog("IsDotnetFramework471Installed ret={0}", isInstalled.ToString());
            return isInstalled;
        }

        // Checking the version using >= will enable forward compatibility, 
        // however you should always compile your code on newer versions of
        // the framework to ensure your app works the same.
        static private  bool CheckFor471PlusVersion(int releaseKey)
        {
            bool ret = false;
            if (releaseKey >= 461808)
            {
                ret = true;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.7.2 or later", releaseKey.ToString());
            }
            else if (releaseKey >= 461308)
            {
                ret = true;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.7.1 or later", releaseKey.ToString());
            }
            else if (releaseKey >= 460798)
            {
                ret = false;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.7 or later", releaseKey.ToString());
            }
            else if (releaseKey >= 394802)
            {
                ret = false;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.6.2 or later", releaseKey.ToString());
            }
            else if (releaseKey >= 394254)
            {
                ret = false;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.6.1 or later", releaseKey.ToString());
            }
            else if (releaseKey >= 393295)
            {
                ret = false;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.6 or later", releaseKey.ToString());
            }
            else if (releaseKey >= 379893)
            {
                ret = false;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.5.2 or later", releaseKey.ToString());
            }
            else if (releaseKey >= 378675)
            {
                ret = false;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.5.1 or later", releaseKey.ToString());
            }
            else if (releaseKey >= 378389)
            {
                ret = false;
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: 4.5 or later", releaseKey.ToString());
            }
            // This code should never execute. A non-null release key should mean
            // that 4.5 or later is installed.
            else
            {
                Log.WriteLog("CheckFor47PlusVersion releaseKey={0}, .NET Framework Version: No 4.5 or later version detected", releaseKey.ToString());
            }

            Log.WriteLog("CheckFor47PlusVersion ret={0}", ret.ToString());
            return ret;
        }

        /// <summary>
        /// Same first-match scan over Uninstall subkeys as GetAdminConsoleInstallPathFromHKLM, but
        /// it returns UninstallString. Each subkey is handled inside its own try, so an unreadable
        /// entry is logged and the scan moves on.
        /// </summary>
        static private string GetAdminConsoleUninstallStringFromHKLM(RegistryKey hklm)
        {
            string strUninstallString = null;
            string regpath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            using (RegistryKey key = hklm.OpenSubKey(regpath))
            {

                foreach (var subkeyname in key.GetSubKeyNames())
                {
                    using (RegistryKey subkey = key.OpenSubKey(subkeyname))
                    {
                        try
                        {
                            object oDisplayName = subkey.GetValue("DisplayName");
                            object oUninstallString = subkey.GetValue("UninstallString");

                            // Convert.ToString turns a missing value into an empty string rather
                            // than null, so the null-or-empty check covers absent and empty
                            // DisplayName values alike.
                            string strDisplayName = Convert.ToString(oDisplayName);
                            if (!String.IsNullOrEmpty(strDisplayName) && strDisplayName.Equals("Toad Intelligence Central Admin Console"))
                            {
                                // A matching entry without UninstallString returns an empty
                                // string, which the caller treats as not found and so moves on to
                                // the next view.
                                strUninstallString = Convert.ToString(oUninstallString);
                                return strUninstallString;
                            }
                        }
                        catch (Exception ex)
                        {
                            var trace = new System.Diagnostics.StackTrace(ex, true);

                            for (int i = 0; i < trace.FrameCount; i++)
                            {
                                var frame = trace.GetFrame(i);

                                Log.WriteLog("GetAdminConsoleUninstallStringFromHKLM() catch exception: " + (null == frame ? "null" : frame.ToString()));
                            }

                            Log.WriteLog("GetAdminConsoleUninstallStringFromHKLM() catch exception:\r\n{0}", ex.ToString());
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取注册表里安装的Admin Console的卸载命令
        /// </summary>

        static public string GetAdminConsoleUninstallString()
        {
            // Returns the uninstall command from the 32-bit view, or from the 64-bit view when the
            // first gives nothing. Only a non-empty result ends the search early.
            string strUninstallString = null;

            using (RegistryKey localRegistry32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                strUninstallString = GetAdminConsoleUninstallStringFromHKLM(localRegistry32);
                if (!String.IsNullOrEmpty(strUninstallString))
                {
                    Log.WriteLog("GetAdminConsoleUninstallString() GetAdminConsoleUninstallStringFromHKLM={0}", strUninstallString);
                    return strUninstallString;
                }
            }


            using (RegistryKey localRegistry64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                strUninstallString = GetAdminConsoleUninstallStringFromHKLM(localRegistry64);
                if (!String.IsNullOrEmpty(strUninstallString))
                {
                    Log.WriteLog("GetAdminConsoleUninstallString() GetAdminConsoleUninstallStringFromHKLM={0}", strUninstallString);
                    return strUninstallString;
                }
            }


            // Reached when both views fail; this is null when no entry matched, or an empty string
            // when a match had no uninstall command.
            return strUninstallString;
        }
    }
}
