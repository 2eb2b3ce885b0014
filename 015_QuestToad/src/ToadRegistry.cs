using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Quest.Common;
using Quest.Common.Map;
using Quest.Common.Attributes;
using Quest.Common.Enums;
using Microsoft.Win32;
using System.Collections;

namespace Quest.Toad
{
    /// <summary>
    /// Static registry helper class
    /// </summary>
    public static class ToadRegistry
    {
        /// <summary>
        /// Value name of string value to get application installation directory 
        /// </summary>
        public const string ValueName_INSTALLDIR = "INSTALLDIR";

        /// <summary>
        /// SOFTWARE Key In HKLocalMachine registry
        /// </summary>
        public const string Key_SOFTWARE = "SOFTWARE";

        /// <summary>
        /// Quest Product company Key In HKLocalMachine registry
        /// </summary>
        public const string Key_Quest_Software = "Quest Software";

        /// <summary>
        /// Toad for Data Analytics True application key name in HKLocalMachine registry when it is installed
        /// </summary>
        public const string Key_AnalystAppName1 = "Toad for Data Analysis";

        /// <summary>
        /// Toad for Data Analytics Trial application key name in HKLocalMachine registry when it is installed
        /// </summary>
        public const string Key_AnalystAppNameTrial1 = "Toad for Data Analysis Trial";

        /// <summary>
        /// Toad for Data Analytics True application key name in HKLocalMachine registry with new name when it is installed (from 3.4.x)
        /// </summary>
        public const string Key_AnalystAppName2 = "Toad for Data Analysts";

        /// <summary>
        /// Toad for Data Analytics Trial application key name in HKLocalMachine registry with new new name when it is installed (from 3.4.x)
        /// </summary>
        public const string Key_AnalystAppNameTrial2 = "Toad for Data Analysts Trial";

        /// <summary>
        /// Toad for Sybase True application key name in HKLocalMachine registry when it is installed
        /// </summary>
        public const string Key_SybaseAppName1 = "Toad for Sybase";

        /// <summary>
        /// Toad for Data Analytics Development only debug prefix with '-' delimeter (' - ') to mark all debug installation directories
        /// </summary>
        public const string KeyPrefix_Dev = "Dev - ";

        /// <summary>
        /// Thread safe cache of application registry key names
        /// </summary>
        private static readonly ConcurrentDictionary<ToadAppId, string> s_condicAppKeys;

        /// <summary>
        /// The cache is created once per process, so registry key names computed here stay valid
        /// for the process lifetime; changing a constant above needs a restart to take effect.
        /// </summary>
        static ToadRegistry()
        {
            s_condicAppKeys = new ConcurrentDictionary<ToadAppId, string>();
        }

        /// <summary>
        /// Calculate subkey name for specifid application short name and installation enum
        /// </summary>
        /// <param name="identity">enum representing installation type</param>
        /// <param name="applicationShortName">short application name like 'Toad for Oracle'</param>
        /// <returns></returns>
        public static string AppKeyName(int identity, string applicationShortName)
        {
            // Stays null for Commercial and any identity not listed below, so the bare short name
            // becomes the key name.
            string sBetaTrial = null;

            // TrialExtended shares the Trial suffix and both extended and limited freeware share
            // the Freeware suffix, so these identities map to the same registry key.
            switch (identity)
            {
                case (int)ApplicationIdentity.Beta:
                    sBetaTrial = "Beta";
                    break;
                case (int)ApplicationIdentity.Trial:
                case (int)ApplicationIdentity.TrialExtended:
                    sBetaTrial = "Trial";
                    break;
                case (int)ApplicationIdentity.Freeware:
                case (int)ApplicationIdentity.FreewareExtended:
                case (int)ApplicationIdentity.FreewareLimited:
                    sBetaTrial = "Freeware";
                    break;
            };
            
            // A single space joins name and suffix, e.g. "Toad for Oracle" with Trial gives "Toad
            // for Oracle Trial"; the trailing semicolon after the switch is an empty statement and
            // has no effect.
            if (sBetaTrial != null)
            {
                // Toad for Data Analytics - iff [Trial|Beta] IS PART of  ' ' and is delimiter {BUG#69834 : Register Toad for Data Analytics Trial from SettingsDlg}
                return string.Join(" ", applicationShortName, sBetaTrial);
            }
            return applicationShortName;
        }

        /// <summary>
        /// Calculate subkey name for specifid application short name as special debug variant with prefix
        /// </summary>
        /// <param name="sApplicationShortName">application short name that can be converted to HKLocalMachine by <see cref="ToadRegistry.RegistryKeyNameApp"/></param>
        /// <returns>Development variant of the registry key name</returns>
        public static string RegistrySubKeyNameDev(string sApplicationShortName)
        {
            // Example: "Toad for Oracle" becomes "Dev - Toad for Oracle";
            // ExtractApplicationShortNameFromDevIfNeed reverses this.
            return KeyPrefix_Dev + sApplicationShortName;
        }

        /// <summary>
        /// Extract application in development mode the same short name that can be used later in <see cref="ToadRegistry.RegistryKeyNameApp"/>
        /// </summary>
        /// <param name="sRegistrySubKeyNameDev">the same as '<paramref name="sRegistrySubKeyNameDev"/>' value or any application short name which is not converted in '<paramref name="sRegistrySubKeyNameDev"/>'</param>
        /// <returns>application short name that can be used to get HKLocalMachine key with help of <see cref="ToadRegistry.RegistryKeyNameApp"/></returns>
        public static string ExtractApplicationShortNameFromDevIfNeed(string sRegistrySubKeyNameDev)
        {
            // The prefix test ignores case, so "dev - X" is stripped too; a null argument throws
            // here, and a name without the prefix comes back unchanged.
            string sAppShortName = sRegistrySubKeyNameDev.StartsWith(KeyPrefix_Dev, StringComparison.CurrentCultureIgnoreCase) ?
                       sRegistrySubKeyNameDev.Remove(0,KeyPrefix_Dev.Length) :
                       sRegistrySubKeyNameDev;
            return sAppShortName;
        }

        /// <summary>
        /// sequence iterator of HKLocalMachine application key supported st the moment
        /// </summary>
        public static IEnumerable<int> AppIndentities
        {
            // Order matters to callers that stop at the first match: Freeware is tried before
            // Commercial, Trial and Beta; the extended and limited variants are not yielded.
            get
            {
                yield return (int)ApplicationIdentity.Freeware;
                yield return (int)ApplicationIdentity.Commercial;
                yield return (int)ApplicationIdentity.Trial;
                yield return (int)ApplicationIdentity.Beta;

            }
        }

        /// <summary>
        /// list of obsolete key name of HKLocalMachine application (there are no ApplicationIdentity for them)
        /// </summary>
        public static IEnumerable<string> ObsoleteAppKeyNames
        {
            get
            {
                // These names have no ApplicationIdentity value, so they cannot be produced by
                // AppKeyName and must be matched literally.
                yield return Key_AnalystAppName1;
                yield return Key_AnalystAppNameTrial1;
                yield return Key_AnalystAppName2;
                yield return Key_AnalystAppNameTrial2;
                yield return Key_SybaseAppName1;
            }
        }

        /// <summary>
        /// Calculate registry key for application short name (in a nutshell: application-subkey-name)
        /// </summary>
        /// <param name="enumToadShortAppName"><see cref="System.Enum:" value="EnumToadShortAppName.ToString()"/> value for short application name like 'Toad for Oracle'( use <seealso cref="AttributeUtils.GetStringEn"/> to get application name as string) </param>
        /// <param name="nAppIdentitity"><see cref="System.Enum:" value="ApplicationIdentity"/> value to get right subkey up to <seealso cref="ApplicationIdentity"/> type of installation </param>
        /// <param name="versionAppShort">Toad version without build number(3.4, 4.0, ...). Could be omited; Register his own commands for appropriate version and minor compatible versions </param>
        /// <returns><see cref="Microsoft.Win32.RegistryKey"/></returns>
        public static string RegistryKeyNameApp(EnumToadShortAppName enumToadShortAppName, int nAppIdentitity, Version versionAppShort = null)
        {
            // Building a ToadAppId lets both overloads share the same cache entry for equal app,
            // identity and version.
            ToadAppId toadAppId = new ToadAppId
            {
                App = enumToadShortAppName,
                Identity = nAppIdentitity,
                Version = versionAppShort
            };
            return RegistryKeyNameApp(toadAppId);
        }

        /// <summary>
        /// Calculate registry key for application short name (in a nutshell: application-subkey-name)
        /// </summary>
        /// <param name="toadAppId">structure contains full information about toad application</param>
        /// <returns><see cref="Microsoft.Win32.RegistryKey"/></returns>
        public static string RegistryKeyNameApp(ToadAppId toadAppId)
        {
            string sRegistryKey = null; ;
            // Two threads can compute the same key at once; TryAdd keeps the first and the loser's
            // value is equal, so the race only costs a repeated computation.
            if (s_condicAppKeys.TryGetValue(toadAppId, out sRegistryKey) == false)
            {
                string sShortName = AttributeUtils.GetStringEn(toadAppId.App);
                // Passing a null subkey name forces AppKeyName to be used, so Identity must be set
                // here or Value on the nullable throws.
                sRegistryKey = RegistryKeyNameApp(null, toadAppId.Identity, sShortName, null, toadAppId.Version);
                s_condicAppKeys.TryAdd(toadAppId, sRegistryKey);
            }
            return sRegistryKey;
        }

        /// <summary>
        /// Calculate registry key for appSubKeyName/ApplicationIdentity/appShortName/appShortVersion(up to 'versionAppShort'-parameter) composition
        /// </summary>
        /// <param name="sAppSubKeyName">existing sub key; could be omited if 'nnAppIdentity'/'sAppShortName' is presented</param>
        /// <param name="nnAppIndentity"><see cref="System.Enum:" value="ApplicationIdentity"/> value to get right subkey up to <seealso cref="ApplicationIdentity"/> type of installation </param>
        /// <param name="sAppShortName">Could be omited because of sAppSubKeyName</param>
        /// <param name="sAppShortVersion">if presented then sub key 'sAppShortVersion' will be added else attribute ignored</param>
        /// <param name="versionAppShort">Toad version without build number(3.4, 4.0, ...). Could be omited if 'sAppShortVersion' is present; Register his own commands for appropriate version and minor compatible versions </param>
        /// <returns><see cref="Microsoft.Win32.RegistryKey"/></returns>
        public static string RegistryKeyNameApp(string sAppSubKeyName = null,
                                                int? nnAppIndentity = null,
                                                string sAppShortName = null,
                                                string sAppShortVersion = null,
                                                Version versionAppShort = null)
        {
            // When no subkey name is given, nnAppIndentity must have a value, otherwise reading
            // Value throws InvalidOperationException.
            if(sAppSubKeyName == null)
            {
                sAppSubKeyName = AppKeyName(nnAppIndentity.Value, sAppShortName);
            }
            // An explicit sAppShortVersion wins over versionAppShort; the Version is only used as
            // a fallback.
            if (sAppShortVersion == null && versionAppShort != null)
            {
                sAppShortVersion = versionAppShort.ToString(2);// from 'A.B.C' to 'A.B'
            }

            // Example result: SOFTWARE\Quest Software\Toad for Oracle Trial, and with version 4.0
            // appended, SOFTWARE\Quest Software\Toad for Oracle Trial\4.0.
            string sRegistryKey = string.Join( @"\",
                                               Key_SOFTWARE,
                                               Key_Quest_Software,
                                               sAppSubKeyName);
            if (sAppShortVersion != null)
            {
                sRegistryKey = string.Join(@"\", sRegistryKey, sAppShortVersion);
            }
            return sRegistryKey;
        }

        /// <summary>
        /// Calculate string value in HKLocalMachine for specific application installation key with help of argument '<paramref name="enumToadShortAppName"/>'
        /// </summary>
        /// <param name="sRegistryValueName">HKLocalMachine value name</param>
        /// <param name="enumToadShortAppName"><see cref="System.Enum:" value="EnumToadShortAppName.ToString()"/> value for application name like 'Toad for Oracle'( use <seealso cref="AttributeUtils.GetStringEn"/> to get application name as string) </param>
        /// <param name="nAppIdentitity"><see cref="System.Enum:" value="ApplicationIdentity"/> value to get right subkey up to <seealso cref="ApplicationIdentity"/> type of installation </param>
        /// <param name="versionAppShort">Toad version without build number(3.4, 4.0, ...). Could be omited; Register his own commands for appropriate version and minor compatible versions </param>
        /// <returns>string HKLocalMachine value or null if key OR value is not exist under Admin rights OR under current logon user</returns>
        public static string StringValue(string sRegistryValueName, EnumToadShortAppName enumToadShortAppName, int nAppIdentitity, Version versionAppShort = null)
        {
            // Same ToadAppId shape as RegistryKeyNameApp so the lookup reuses the cached key name.
            ToadAppId toadAppId = new ToadAppId
            {
                App = enumToadShortAppName,
                Identity = nAppIdentitity,
                Version = versionAppShort
            };
            return StringValue(sRegistryValueName, toadAppId);
        }

        /// <summary>
        /// Open subkey for specific bit version of Registry.LocalMachine
        /// </summary>
        /// <param name="keyName">Registry.LocalMachine subkey FULL name (not extract from any subkey!)</param>
        /// <param name="is64bit"><type>true</type> for x64 version of Registry.LocalMachine and <type>false</type> for WOW6432Node</param>
        /// <returns><see cref="RegistryKey"/> of requested version or null is key was not found</returns>
        private static RegistryKey OpenLocalMachineSubKey(string keyName, bool is64bit)
        {
            // The view is chosen explicitly so a 32-bit process can still reach the 64-bit hive
            // and the reverse; without it, registry redirection would hide one of them.
            var localMachineHive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                                                           is64bit ? 
                                                                     RegistryView.Registry64 : 
                                                                     RegistryView.Registry32);
            var key = localMachineHive.OpenSubKey(keyName);
            return key;
        }

        /// <summary>
        /// Open subkey for <see cref="RegistryHive.LocalMachine"/> with depending on <see cref="Environment.Is64BitOperatingSystem"/> and <see cref="Environment.Is64BitProcess"/> values
        /// </summary>
        /// <param name="keyName">subkey FULL name (not extract from any subkey!)</param>
        /// <returns><see cref="RegistryKey"/> of requested version or null is key was not found</returns>
        private static RegistryKey OpenLocalMachineSubKey( string keyName)
        {
            RegistryKey key = null;
            // The view matching the process bitness is tried first and the other view only when
            // the key is absent; a 32-bit OS has only one view.
            if (Environment.Is64BitOperatingSystem)
            {
                if (Environment.Is64BitProcess)
                {
                    // seek 64bit application before x32/WOW6432Node - 64bit process and 64bit OS
                    key = OpenLocalMachineSubKey(keyName, is64bit: true) ?? OpenLocalMachineSubKey(keyName, is64bit: false);
                }
                else
                {
                    // 32bit process on 64bit OS
                    key = OpenLocalMachineSubKey(keyName, is64bit: false) ?? OpenLocalMachineSubKey(keyName, is64bit: true);
                }
            }
            // 32bit process on 32bit OS
            else key = OpenLocalMachineSubKey(keyName,is64bit: false);

            return key;

        }

        private static RegistryKey OpenSubKey(RegistryHive hive, string keyName, bool is64Bit)
        {
            var x64RegBaseKey = RegistryKey.OpenBaseKey(hive,
                                                        is64Bit ?
                                                                  RegistryView.Registry64 :
                                                                  RegistryView.Registry32);
            var key = x64RegBaseKey.OpenSubKey(keyName);
            return key;
        }

        /// <summary>
        /// Open subkey for the specified hive with respect to <see cref="Environment.Is64BitOperatingSystem"/> and <see cref="Environment.Is64BitProcess"/> values
        /// </summary>
        /// <param name="keyName">subkey FULL name (not extract from any subkey!)</param>
        /// <returns><see cref="RegistryKey"/> of requested version or null is key was not found</returns>
        private static RegistryKey OpenSubKey(RegistryHive hive, string keyName)
        {
            RegistryKey key;
            // The CurrentUser lookup follows the same order as the LocalMachine one: own bitness
            // first, then the opposite view.
            if (Environment.Is64BitOperatingSystem == false)
            {
                key = OpenSubKey(hive, keyName, is64Bit: false);
            }
            else
            {
                // 32bit or 64bit process on 64bit OS
                key = OpenSubKey(hive, keyName, is64Bit: Environment.Is64BitProcess) ??
                      OpenSubKey(hive, keyName, is64Bit: !Environment.Is64BitProcess);
            }
            return key;
        }


        /// <summary>
        /// Calculate string value in HKLocalMachine for specific application installation key with help of argument '<paramref name="toadAppId"/>'
        /// </summary>
        /// <param name="sRegistryValueName">HKLocalMachine value name</param>
        /// <param name="toadAppId">structure contains full information about toad application</param>
        /// <returns>string HKLocalMachine value or null if key OR value is not exist under Admin rights OR under current logon user</returns>
        public static string StringValue(string sRegistryValueName, ToadAppId toadAppId )
        {
            string sRegistryKey = null;
            string sRegistryValue = null;
            sRegistryKey = RegistryKeyNameApp(toadAppId);
            // LocalMachine is read first; the per-user hive is consulted only when the
            // machine-wide value is missing or empty.
            using (var keyLocalMachineSubKey = OpenLocalMachineSubKey(sRegistryKey))
            {
                if (keyLocalMachineSubKey != null)
                {
                    // The cast throws InvalidCastException if the value exists but is not a
                    // string.
                    sRegistryValue = (string)keyLocalMachineSubKey.GetValue(sRegistryValueName);
                }
            }
            if (string.IsNullOrEmpty(sRegistryValue))
            {
                using (var sKeyCuSubKey = OpenSubKey(RegistryHive.CurrentUser, sRegistryKey))
                {
                    if (sKeyCuSubKey != null)
                    {
                        sRegistryValue = (string)sKeyCuSubKey.GetValue(sRegistryValueName);
                    }
                }
            }
            return sRegistryValue;
        }


    }
}
