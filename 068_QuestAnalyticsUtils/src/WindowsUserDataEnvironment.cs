/*
 * Static helpers for the desktop host. They build and create per-user folders under the temp,
 * local application data, roaming application data and documents locations; inspect running
 * processes, registered ODBC drivers and COM registrations; and supply network and culture
 * settings. Folder getters create a missing folder before returning it, so callers can write at
 * once. Init must run before IsMSExcelInstalled is read, since only Init fills it; the other
 * checks run fresh on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using Quest.Analytics.StringResources;

namespace Quest.Analytics.Utils
{
    using Microsoft.Win32;

    public static class WindowsUserDataEnvironment
    {
        /// <summary>
        /// Flag values that tell SHAddToRecentDocs how to read pv. SHARD_PATHW means a
        /// wide-character path, which matches the LPWStr marshaling below.
        /// </summary>
        private enum ShellAddRecentDocs : int
        {
            SHARD_PIDL = 0x00000001,
            SHARD_PATHA = 0x00000002,
            SHARD_PATHW = 0x00000003
        }

        [DllImport("shell32.dll")]
        public static extern void SHAddToRecentDocs(UInt32 uFlags, [MarshalAs(UnmanagedType.LPWStr)] string pv);

        public static void Init()
        {
            IsMSExcelInstalledOnPC();
        }

        public static string GetUserDataPath()
        {
            // Uses the temp environment variable. CreateDirectory also builds any missing parent
            // folders of the fixed subpath.
            string tempPath = Environment.GetEnvironmentVariable("temp");
            tempPath = Path.Combine(tempPath, "Torritix\\Toad Decision Point");
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            return tempPath;
        }

        public static string GetBoardsStoragePath()
        {
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            appDataPath = Path.Combine(appDataPath, "Torritix\\Toad Decision Point\\Boards");
            if (!Directory.Exists(appDataPath))
            {
                Directory.CreateDirectory(appDataPath);
            }
            return appDataPath;
        }

        public static string GetBoardsThumbnailCachePath()
        {
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            appDataPath = Path.Combine(appDataPath, "Torritix\\Toad Decision Point\\Thumbs");
            if (!Directory.Exists(appDataPath))
            {
                Directory.CreateDirectory(appDataPath);
            }
            return appDataPath;
        }

        public static string GetAssemblyFolder()
        {
            // Folder of the process's entry executable rather than of this library; the script
            // compiler and the exe path below depend on it.
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        public static string GetCmdArgsFileDataPath()
        {
            // Only builds the path; the file is not created or checked.
            string tempPath = Environment.GetEnvironmentVariable("temp") + "\\TDPCmdLineAgrsData.txt";
            return tempPath;
        }

        /// <summary>
        /// Counts every process whose name starts with the fixed prefix, including the current one
        /// if it matches. The comparison is case-sensitive.
        /// </summary>
        public static int CheckNoOfQBISApplicationRunning()
        {
            int retVal = 0;
            Process[] workingProcesses =  Process.GetProcesses();
            foreach (Process pr in workingProcesses)
            {
                if (pr.ProcessName.StartsWith("ToadDecisionPoint"))
                {
                    retVal++;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Filled only by Init and false until then.
        /// </summary>
        public static bool IsMSExcelInstalled { get; set; }

        private static bool IsMSExcelInstalledOnPC()
        {
            try
            {
               // GetTypeFromProgID returns null when the ProgID is not registered, so null means
               // not installed. Any exception also counts as not installed.
               Type officeAppType  =  Type.GetTypeFromProgID("Excel.Application");
               if (officeAppType == null)
               {
                   IsMSExcelInstalled = false;
                   return false;
               }
               else
               {
                   IsMSExcelInstalled = true;
                   return true;
               }
            }
            catch
            {
                IsMSExcelInstalled = false;
                return false;
            }
        }

        public static bool IsMSOutlookInstalledOnPC() {
            try
            {
                Type officeAppType = Type.GetTypeFromProgID("Outlook.Application");
                if (officeAppType == null)
                {
                 
                    return false;
                }
                else
                {
                  
                    return true;
                }
            }
            catch
            {
                
                return false;
            }
        }

        public static bool IsMSAccessInstalledOnPC()
        {
            try
            {
                // Presence is judged from the ODBC driver list. Any registry error, including a
                // missing key, counts as absent.
                if (GetListOfAccessDrivers().Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        // this method is used to display datetime values in specific format
        public static void SetCurrentThreadDisplayDateTimeFormat()
        {
            // Clones the culture because the current one may be read-only; only the calling thread
            // changes. Short dates show a two-digit day, an abbreviated month name and a
            // four-digit year, and long times use a 24-hour clock.
            CultureInfo ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            ci.DateTimeFormat.ShortDatePattern = "dd-MMM-yyyy";
            ci.DateTimeFormat.LongTimePattern = "HH:mm:ss";
            Thread.CurrentThread.CurrentCulture = ci;
        }

        
        public static string GetIPAddress()
        {
            IPHostEntry host;
            string localIP = "127.0.0.1";
            host = Dns.GetHostEntry(Dns.GetHostName());
            // localIP is overwritten on each match, so the last IPv4 entry wins and IPv6 entries
            // are skipped. With no IPv4 entry, the loopback default is returned.
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                }
            }
            return localIP;
        }
        /// <summary>
        /// Gathers ports at or above preferredPort from active TCP connections, TCP listeners and
        /// UDP listeners, then walks up from preferredPort to the first free one. Example:
        /// preferredPort 8080 with 8080, 8081 and 8083 in use returns 8082. The result reflects
        /// only the moment of the check, since nothing reserves the port.
        /// </summary>
        public static int GetNextAvailablePort(int preferredPort)
        {
            System.Net.NetworkInformation.IPGlobalProperties ipGlobalProperties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();

            System.Net.NetworkInformation.TcpConnectionInformation[] tcpConnsInfoArray = ipGlobalProperties.GetActiveTcpConnections();
            List<int> usedPorts = tcpConnsInfoArray.Where(t => t.LocalEndPoint.Port >= preferredPort)
                                                    .Select(t => t.LocalEndPoint.Port)
                                                    .ToList();
            IPEndPoint[] tcpListenersInfoArray = ipGlobalProperties.GetActiveTcpListeners();
            usedPorts.AddRange(tcpListenersInfoArray.Where(n => n.Port >= preferredPort)
                                                    .Select(n => n.Port));

            IPEndPoint[] udpListenerInfoArray = ipGlobalProperties.GetActiveUdpListeners();
            usedPorts.AddRange(udpListenerInfoArray.Where(n => n.Port >= preferredPort)
                                                    .Select(n => n.Port));

            int port;
            for (port = preferredPort; usedPorts.Contains(port); port++)
            {
            }
            return port;
        }

        public static string GetTempDirectory() {
            // Raw value of the temp variable, or null if it is not set.
            string tempPath = Environment.GetEnvironmentVariable("temp");
            return tempPath;
        }
        /// <summary>
        /// An existing folder is returned as the joined string, and a new one as the absolute
        /// FullName, so the two results can differ in form for relative input.
        /// </summary>
        public static string GetAppMediaDirectory(string workBookTempFolder) {
            string imageFolderPath = workBookTempFolder +"\\Media";
            if (Directory.Exists(imageFolderPath))
            {
                return imageFolderPath;
            }
            else
            {
                DirectoryInfo di = Directory.CreateDirectory(imageFolderPath);
                return di.FullName;
            }
        }

        public static string IISExpressAddress { get; set; }

        public static void AddFileToRecentFilesList(string fileName)
        {
            // Null or blank names are skipped before the shell call.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                SHAddToRecentDocs((UInt32)ShellAddRecentDocs.SHARD_PATHW, fileName);
            }
        }

        public static string GetDefaultWBStorePath()
        {
            string myDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            myDocumentsPath = Path.Combine(myDocumentsPath, "Torritix\\Toad Decision Point");
            if (!Directory.Exists(myDocumentsPath))
            {
                Directory.CreateDirectory(myDocumentsPath);
            }
            return myDocumentsPath;
        }

        public static void RemoveTDPServerInfoFile()
        {
            try
            {
                // The file name carries the current process id, so only this process's file is
                // removed; process 1234 gives TDPAppServer_1234.info. Any error is ignored.
                int procId = Process.GetCurrentProcess().Id;
                string fileName = string.Format("TDPAppServer_{0}.info", procId.ToString());
                string filePath = Path.Combine(GetUserDataPath(), fileName);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch { }
        }

        public static bool IsPhantomJsProccessRunning()
        {
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                // Case-insensitive prefix match that returns on the first hit.
                if (process.ProcessName.ToLower().StartsWith("phantomjs"))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool Is64BitProcess()
        {
            // Pointer size is 8 bytes only in a 64-bit process. Bitness also decides which
            // registry view the driver lookups below read.
            return IntPtr.Size == 8;
        }
        public static List<string> GetListOfOracaleDrivers()
        {
            string keyName = "SOFTWARE\\ODBC\\ODBCINST.INI";
            List<string> oracleDriverList = new List<string>();
            using (RegistryKey rkey = Registry.LocalMachine.OpenSubKey(keyName))
            {
                // total sub keys under supplied key
                string[] trimmedKeyNames = rkey.GetSubKeyNames();
                // A capacity of half the subkey count is only a sizing hint; the list grows as
                // needed.
                oracleDriverList = new List<string>(trimmedKeyNames.Length / 2);
                foreach (string key in trimmedKeyNames)
                {
                    // Keeps driver names that contain the fixed text, except the one name excluded
                    // here.
                    if (key.Contains("Oracle") && !key.Contains("Microsoft ODBC for Oracle"))
                    {
                        oracleDriverList.Add(key);
                    }
                }
            }
            return oracleDriverList;
        }

        public static List<string> GetListOfAccessDrivers()
        {
            string keyName = "SOFTWARE\\ODBC\\ODBCINST.INI";
            List<string> oracleDriverList = new List<string>();
            using (RegistryKey rkey = Registry.LocalMachine.OpenSubKey(keyName))
            {
                // total sub keys under supplied key
                string[] trimmedKeyNames = rkey.GetSubKeyNames();
                oracleDriverList = new List<string>(trimmedKeyNames.Length / 2);
                foreach (string key in trimmedKeyNames)
                {
                    // This list holds driver names that contain the fixed text;
                    // IsMSAccessInstalledOnPC only checks whether it is empty.
                    if (key.Contains("Microsoft Access Driver"))
                    {
                        oracleDriverList.Add(key);
                    }
                }
            }
            return oracleDriverList;
        }

        public static string GetAppDataFolder() {
            string folder = Environment.GetEnvironmentVariable("APPDATA");
            // Folder under the roaming application data location, named by Res.AppShortName and
            // created if missing.
            string folderPath= folder + "\\"+ Res.AppShortName;
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            return folderPath;

}

        /// <summary>
        /// Replaces the target: an existing target folder and its contents are deleted first, then
        /// files are copied and subfolders are copied recursively by the same rule. File.Copy
        /// without overwrite cannot collide here, because the target has just been recreated empty.
        /// </summary>
        public static void CopyDirectory(string sourceDirectory, string targetDirectory)
        {
            if (Directory.Exists(targetDirectory))
            {
                Directory.Delete(targetDirectory,true);
            }
            Directory.CreateDirectory(targetDirectory);
            foreach (string file in Directory.GetFiles(sourceDirectory))
                File.Copy(file, Path.Combine(targetDirectory, Path.GetFileName(file)));

            foreach (string folder in Directory.GetDirectories(sourceDirectory))
                CopyDirectory(folder, Path.Combine(targetDirectory, Path.GetFileName(folder)));
        }

        public static string Get32bitTDPExePath()
        {
            string appFolder = GetAssemblyFolder();
            // The path is built without checking that the file exists.
            return appFolder + "\\ToadDecisionPoint32bit.exe";
        }
    }
}
