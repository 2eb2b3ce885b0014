/*
 * Probes the Windows registry to tell whether the Teradata .NET data provider or a Teradata ODBC
 * driver is installed, and which ODBC driver name to use. Each combined check first looks in the
 * registry view that matches the process bitness, then in the opposite view, so a 64-bit process
 * can still detect a 32-bit install and vice versa. Provider checks read the InstallPath of a
 * version subkey and may load the provider assembly for inspection. ODBC checks read the driver's
 * Driver value and require that file to exist. Most failures are caught and reported as false with
 * an error message.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using Quest.Toad.Db;

namespace Quest.Toad.Teradata.TDProviderUtils
{
    public static class Utils
    {
        /// <summary>
        /// Path of the provider assembly relative to the InstallPath read from the registry;
        /// Path.Combine joins the two.
        /// </summary>
        static private string dllName = @"bin\Teradata.Client.Provider.dll";
        /// <summary>
        /// Registry key under HKEY_LOCAL_MACHINE whose subkeys are provider versions, each expected
        /// to carry an InstallPath value.
        /// </summary>
        static private string tdProviderKeyName = @"SOFTWARE\Teradata\.Net Data Provider for Teradata";
        static private string installPathValueName = @"InstallPath";
        static private DatabaseVersion minProviderVersion = new DatabaseVersion("13.11.01");
        /// <summary>
        /// Exact ODBC driver key, checked first.
        /// </summary>
        static private string odbcDriverPath = @"SOFTWARE\ODBC\ODBCINST.INI\Teradata";
        /// <summary>
        /// Parent key that is scanned for driver names starting with "Teradata" when the exact key
        /// is missing.
        /// </summary>
        static private string odbcDriverPath16 = @"SOFTWARE\ODBC\ODBCINST.INI";

        /// <summary>
        /// Tries the process's own registry view first and stops on success. Otherwise the result
        /// and message come from the opposite view, so the initial message is replaced by whatever
        /// that second check reports.
        /// </summary>
        internal static bool IsTDClientInstalled(bool tryLoad, out string errorMessage)
        {
            errorMessage = @"Teradata .Net Data Provider is not found.";
            bool res = IsTDClientInstalledTheSameBitness(tryLoad, out errorMessage);
            if (res)
                return true;
            res = IsTDClientInstalledTheDifferentBitness(tryLoad, out errorMessage);
            return res;
        }

        internal static bool IsTDClientInstalledTheSameBitness(bool tryLoad, out string errorMessage)
        {
            // Registry.LocalMachine opens the view that matches the process bitness, which is why
            // this counts as the same-bitness check.
            errorMessage = "Teradata .Net Data Provider is not found.";
            var localMachine = Registry.LocalMachine;
            if (localMachine == null)
            {
                return false;
            }
            var dataProvider = localMachine.OpenSubKey(tdProviderKeyName);
            return IsTDClientInstalled(dataProvider, tryLoad, out errorMessage);
        }

        internal static bool IsTDClientInstalledTheDifferentBitness(bool tryLoad, out string errorMessage)
        {
            var dataProvider = GetDataProviderKeyDifferentBitness();
            return IsTDClientInstalled(dataProvider, tryLoad, out errorMessage);
        }

        /// <summary>
        /// With tryLoad false, only the registry is consulted and the DLL file itself is not
        /// examined. With tryLoad true, the assembly is loaded reflection-only, which reads its
        /// metadata without running it, and a missing file yields the FileNotFoundException
        /// message.
        /// </summary>
        private static bool IsTDClientInstalled(RegistryKey dataProvider, bool tryLoad, out string errorMessage)
        {
            errorMessage = @"Teradata .Net Data Provider is not found.";
            try
            {
                if (dataProvider == null)
                {
                    return false;
                }
                string[] vrsesion = dataProvider.GetSubKeyNames();
                if (vrsesion == null || vrsesion.Length == 0)
                {
                    return false;
                }
                RegistryKey kakVersion;
                string path = null;
                // Every version subkey is visited and path is overwritten each time, so the
                // InstallPath of the last subkey that opens is the one used. A subkey without that
                // value makes ToString throw, and the outer catch then reports false with the
                // exception message.
                foreach (var version in vrsesion)
                {
                    kakVersion = dataProvider.OpenSubKey(version);
                    if (kakVersion != null)
                    {
                        path = kakVersion.GetValue(installPathValueName).ToString();
                    }
                }
                if (string.IsNullOrEmpty(path))
                {
                    return false;
                }
                try
                {
                    string dllPath = Path.Combine(path, dllName);

                    if (tryLoad)
                    {
                        var result = Assembly.ReflectionOnlyLoadFrom(dllPath);
                        if (result == null)
                        {
                            return false;
                        }
                    }
                }
                catch (FileNotFoundException ex)
                {
                    errorMessage = ex.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the same bitness first. If both views fail, the same-bitness message is kept
        /// unless it is empty, in which case the other view's message is used. The underlying check
        /// sets a message only when it catches an exception, so a plain "not found" usually returns
        /// false with an empty message.
        /// </summary>
        public static bool IsODBCClientInstalled(out string errorMessage)
        {
            string driverName;
            var res = IsODBCClientInstalledTheSameBitness(out errorMessage, out driverName);
            if (res)
            {
                return true;
            }
            string odbcErrorMessage;
            var res2 = IsODBCClientInstalledDifferentBitness(out odbcErrorMessage);
            if (res2)
            {
                return true;
            }
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = odbcErrorMessage;
            }
            return false;
        }

        public static bool IsODBCClientInstalledTheSameBitness(out string errorMessage, out string driverName)
        {
            return IsODBCClientInstalled(out errorMessage, out driverName, true);
        }

        public static bool IsODBCClientInstalled(out string errorMessage, out string driverName, bool theSameBitness)
        {
            driverName = string.Empty;
            errorMessage = string.Empty;
            try
            {
                // Maps the flag to a view: in a 64-bit process, same bitness gives Registry64 and
                // opposite gives Registry32; in a 32-bit process it is the reverse.
                var theBitness = theSameBitness? Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32
                    : Environment.Is64BitProcess ? RegistryView.Registry32 : RegistryView.Registry64;

                var odbcDriver = GetRegistryKey(odbcDriverPath, theBitness);

                // When the plain "Teradata" key is absent, falls back to the first driver key
                // whose name starts with "Teradata" and reports that key's name as driverName;
                // otherwise driverName is "Teradata".
                if (odbcDriver == null)
                {
                    driverName = string.Empty;
                    string teradataName;
                    odbcDriver = GetResitryKeyTeradata16AndUp(theBitness, out teradataName);
                    driverName = teradataName;
                }
                else
                {
                    driverName = @"Teradata";
                }

                if (odbcDriver == null)
                {
                    return false;
                }

                // The Driver value is the path of the driver file, and the check passes only if
                // that file exists. A key without a Driver value throws in ToString and is
                // reported as false through the outer catch.
                var driverPath = odbcDriver.GetValue("Driver").ToString();
                if (string.IsNullOrEmpty(driverPath))
                {
                    return false;
                }
                try
                {
                    if (!File.Exists(driverPath))
                    {
                        return false;
                    }
                }
                catch (FileNotFoundException ex)
                {
                    errorMessage = ex.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens ODBCINST.INI in the given view and returns the first subkey, in the registry's
        /// enumeration order, whose name begins with "Teradata" ignoring case; driverName is that
        /// subkey's name. If none matches, it returns null with an empty driverName. If
        /// ODBCINST.INI itself cannot be opened, GetSubKeyNames throws and the caller's catch turns
        /// that into false.
        /// </summary>
        private static RegistryKey GetResitryKeyTeradata16AndUp(RegistryView bitness, out string driverName)
        {
            driverName = string.Empty;
            var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, bitness);
            localMachine = localMachine.OpenSubKey(odbcDriverPath16);
            var interstingNames = localMachine.GetSubKeyNames();
            foreach (var name in interstingNames)
            {
                if (name.StartsWith(DbProviders.Teradata, true, CultureInfo.InvariantCulture))
                {
                    var odbcDriver = localMachine.OpenSubKey(name);
                    driverName = name;
                    return odbcDriver;
                }

            }
            return null;
        }

        /// <summary>
        /// The name of the Teradata ODBC driver to use: the plain "Teradata" driver when it is
        /// registered, else the first "Teradata..." driver (16.x and up), else "Teradata".
        /// </summary>
        public static string GetBestOdbcDriverForTeradata()
        {
            string errorMessage;
            string driverName;
            // Only the process's own registry view is consulted here, so a driver registered only
            // for the other bitness is not returned.
            if (IsODBCClientInstalled(out errorMessage, out driverName, true) && !string.IsNullOrEmpty(driverName))
            {
                return driverName;
            }
            return DbProviders.Teradata;
        }

        /// <summary>
        /// Checks the opposite view and discards the driver name.
        /// </summary>
        public static bool IsODBCClientInstalledDifferentBitness(out string error)
        {
            string driverName;
            var result = IsODBCClientInstalled(out error, out driverName, false);
            return result;
        }

        /// <summary>
        /// Opens the key under HKEY_LOCAL_MACHINE in the requested view; OpenSubKey returns null
        /// when the path does not exist, which callers treat as not installed.
        /// </summary>
        private static RegistryKey GetRegistryKey(string path, RegistryView bitness)
        {
            var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, bitness);
            localMachine = localMachine.OpenSubKey(path);
            return localMachine;
        }

        /// <summary>
        /// Picks the view opposite to the process: a 64-bit process gets Registry32, a 32-bit one
        /// gets Registry64.
        /// </summary>
        private static RegistryKey GetDataProviderKeyDifferentBitness()
        {
            var theBitness = Environment.Is64BitProcess ? RegistryView.Registry32 : RegistryView.Registry64;
            var dataProvider = GetRegistryKey(tdProviderKeyName, theBitness);
            return dataProvider;
        }
    }
}
