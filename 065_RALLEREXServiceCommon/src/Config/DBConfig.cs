using System;
using System.IO;
using System.Reflection;

namespace RALLEREXService.Common.Config
{
    /// <summary>
    /// Reads hub settings from files located relative to this assembly's folder. Values are cached
    /// in static fields with no locking, so concurrent first reads may each load the file.
    /// </summary>
    public class DBConfig
    {
        /// <summary>
        /// Load up datadir location
        /// </summary>
        private static void LoadDataFolder()
        {   
            // read the file for "datadir="
            var sr = new StreamReader(DatahubConfigFile);
            string str = null;
            while ((str = sr.ReadLine()) != null)
            {
                str = str.Trim();
                if (str.StartsWith("datadir", StringComparison.OrdinalIgnoreCase))
                {
                    // Keeps the text after the last '=' and takes its parent folder, so
                    // "datadir=C:\hub\data" gives "C:\hub". A line without '=' uses the whole
                    // trimmed line. If no line matches, dataFolder stays null and the next read
                    // scans again.
                    dataFolder = Directory.GetParent(str.Substring(str.LastIndexOf('=') + 1).Trim()).FullName;
                    break;
                }
            }
            // Close is skipped if reading throws, which leaves the file handle open until
            // collection.
            sr.Close();
        }

        /// <summary>
        /// Has to be dynamically generated because when called
        /// from RALLEREX web context, the assembly will be in the bin folder
        /// </summary>
        private static string DatahubConfigFile
        {
            get
            {
                // CodeBase is a file URI with escaped characters. Unescaping AbsolutePath turns
                // "%20" back into spaces before the path is used.
                Uri u1 = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                // This is the parent of the assembly's own folder, e.g. "...\web\bin\x.dll" gives
                // "...\web\datahub.cnf".
                return Path.Combine(Directory.GetParent(Uri.UnescapeDataString(u1.AbsolutePath)).Parent.FullName, "datahub.cnf");
            }
        }

        /// <summary>
        /// Load up internal_port field from datahub.cnf in config folder, assumed used by internal server only.
        /// </summary>
        private static void LoadInternalPort()
        {
            // read the file for "port=NNNN"
            var sr = new StreamReader(DatahubConfigFile);
            string str = null;
            while ((str = sr.ReadLine()) != null)
            {
                str = str.Trim();
                // This is a prefix match, so any line starting with "port" (such as "port_x=1")
                // also matches. The first match wins.
                if (str.StartsWith("port", StringComparison.OrdinalIgnoreCase))
                {
                    // int.Parse throws on an empty or non-numeric value, and internalPort then
                    // keeps its old value.
                    internalPort = int.Parse(str.Substring(str.LastIndexOf('=') + 1).Trim());
                    // This load time is compared with the file's UTC write time. A write that
                    // happens between the read and this line is not seen as newer.
                    internalPortLoaded = DateTime.UtcNow;
                    break;
                }
            }
            sr.Close();
        }


        /// <summary>
        /// check the dateTime of modified date of datahub.cnf file to compare if loaded time contains the latest port number.
        /// </summary>
        private static bool StaleInternalPort()
        {
            // Reports stale whenever the file changed after the last load, which makes
            // InternalPort re-read it.
            return File.GetLastWriteTimeUtc(DatahubConfigFile) > internalPortLoaded;
        }

        /// <summary>
        /// Has to be dynamically generated because when called
        /// from RALLEREX web context, the assembly will be in the bin folder
        /// </summary>
        private static string DataHubPortFile
        {
            get
            {
                Uri u1 = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                // Same base folder as datahub.cnf, but the file is in the "hubproxy" subfolder.
                return Path.Combine(Directory.GetParent(Uri.UnescapeDataString(u1.AbsolutePath)).Parent.FullName, "hubproxy", "config.ini");
            }
        }

        /// <summary>
        /// Load up hubproxy port field from config.ini in hubproxy folder
        /// </summary>
        private static void LoadDataHubPort()
        {
            // read the file for "port="
            var sr = new StreamReader(DataHubPortFile);
            string str = null;
            while ((str = sr.ReadLine()) != null)
            {
                str = str.Trim();
                if (str.StartsWith("port", StringComparison.OrdinalIgnoreCase))
                {
                    // Same parsing rule as the internal port. A parse failure throws and leaves
                    // dataHubPort unchanged.
                    dataHubPort = int.Parse(str.Substring(str.LastIndexOf('=') + 1).Trim());
                    dataHubPortLoaded = DateTime.UtcNow;
                    break;
                }
            }
            sr.Close();
        }

        /// <summary>
        /// -1 marks the value as not yet loaded, so the first read always loads it.
        /// </summary>
        private static int dataHubPort = -1;
        private static DateTime dataHubPortLoaded = DateTime.MinValue;

        /// <summary>
        /// check the dateTime of modified date of config.ini file to compare if loaded time contains the latest port number.
        /// </summary>
        private static bool StaleDataHubPort()
        {
            return File.GetLastWriteTimeUtc(DataHubPortFile) > dataHubPortLoaded;
        }

        private static int internalPort = -1;
        private static DateTime internalPortLoaded = DateTime.MinValue;
        private static string dataFolder = null;

        /// <summary>
        /// Property that returns the parent folder of the datadir value from datahub.cnf, loaded once.
        /// We do not verify if folder actually exists.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                // A null value means loading has not happened yet or found no datadir line. After
                // a successful load, later file edits are never picked up.
                if (dataFolder == null)
                {
                    LoadDataFolder();
                }

                return dataFolder;

            }
        }

        public static int InternalPort
        {
            get
            {
                // Reloads on first use, or when datahub.cnf was written after the last load. Every
                // call checks the file's timestamp.
                if (internalPort == -1 || StaleInternalPort())
                {
                    LoadInternalPort();
                }

                return internalPort;
            }
        }

        public static int DataHubPort
        {
            get
            {
                // Same reload rule as InternalPort, but applied to hubproxy\config.ini.
                if (dataHubPort == -1 || StaleDataHubPort())
                {
                    LoadDataHubPort();
                }

                return dataHubPort;
            }
        }
        /// <summary>
        /// Get the RALLEREX app Temp folder path to write file
        /// </summary>
        public static string RALLEREXTempFolderPath
        {
            // If DataFolder is null, Path.Combine throws ArgumentNullException.
            get { return Path.Combine(DataFolder, "appserver", "Temp"); }
        }
    }
}
