using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace RALLEREX.Web.Common
{
    public static class ConfigUtils
    {
        /// <summary>
        /// Refer to Native API: http://pinvoke.net/default.aspx/kernel32/GetPrivateProfileString.html
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Reads the specified value from the file by section and key
        /// </summary>
        /// <param name="FilePath">The configuration file</param>
        /// <param name="Section">The section in the configuration file</param>
        /// <param name="Key">The key of the value to be acquired</param>
        private static string IniReadValue(string FilePath, string Section, string Key)
        {
            // The buffer and the size passed below are both 255, so longer values come back cut
            // short; a missing key yields the empty default.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, FilePath);

            return temp.ToString();
        }

        public static string CommonDataFolderPath
        {
            get
            {
                // The main module is the running executable, so the config lookup is relative to
                // the install layout rather than the working directory.
                var mainModulePath = Process.GetCurrentProcess().MainModule.FileName;
                Console.WriteLine("MainModule.FileName: " + mainModulePath);
                // datahub.cnf is expected in the parent of the executable's folder, one level
                // above bin.
                var dataHubCnfPath = Path.Combine(Directory.GetParent(mainModulePath).Parent.FullName, @"datahub.cnf");
                Console.WriteLine("DataHub.cnf path: " + dataHubCnfPath);

                /*Check datahub.cnf exists or not. If exists, get common data path from it. If not, get default path of Common data*/
                if (File.Exists(dataHubCnfPath))
                    return Directory.GetParent(IniReadValue(dataHubCnfPath, "mysqld", "datadir")).FullName;
                else
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Example Vendor", "Toad Intelligence Central");
            }
        }

        /// <summary>
        /// Trailing separator lets callers append a file name by plain concatenation, as
        /// LogFilePath does.
        /// </summary>
        public static string LogFilesFolder
        {
            get { return Path.Combine(CommonDataFolderPath, "logs") + Path.DirectorySeparatorChar; }
        }

        public static string LogFilePath
        {
            // The single-element Combine is just the concatenated string; it relies on
            // LogFilesFolder ending in a separator.
            get { return Path.Combine(new string[] { LogFilesFolder + "RALLEREXWebServer.log" }); }
        }
    }
}
