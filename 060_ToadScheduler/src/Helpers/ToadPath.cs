using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Toad.Scheduler.Helpers
{
    /// <summary>
    /// Where the desktop program is installed (registry HKLM\SOFTWARE\Quest Software\Toad Data
    /// Point*, value InstallPath; the newest version wins) and the folders its runs use.
    /// </summary>
    public static class ToadPath
    {
        private const string InstallPathValue = "InstallPath";

        /// <summary>
        /// The full name of Toad.exe, or null when no installation is registered.
        /// </summary>
        public static string GetToadPath()
        {
            string directory = ApplicationDirectory;
            return string.IsNullOrEmpty(directory) ? null : Path.Combine(directory, Consts.ToadExe);
        }

        public static string ApplicationDirectory
        {
            get
            {
                using (RegistryKey root = Registry.LocalMachine.OpenSubKey(Consts.RootKey))
                {
                    if (root == null)
                    {
                        return null;
                    }
                    var products = root.GetSubKeyNames()
                        .Where(n => n.StartsWith(Consts.ProductBaseName, StringComparison.OrdinalIgnoreCase))
                        .OrderByDescending(n => n, StringComparer.OrdinalIgnoreCase);
                    foreach (string product in products)
                    {
                        using (RegistryKey key = root.OpenSubKey(product))
                        {
                            string installPath = key == null ? null : key.GetValue(InstallPathValue) as string;
                            if (!string.IsNullOrEmpty(installPath))
                            {
                                return installPath;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>The desktop program's common data folder.</summary>
        public static string ProgramData
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.RootQuestKey);
            }
        }

        /// <summary>The folder the scheduler writes each script and its files to.</summary>
        public static string AutomationScriptOfProgramData
        {
            get { return Consts.RootDirectoryName; }
        }

        /// <summary>The default user's profile folder, which new user profiles are copied from.</summary>
        public static string DafaultUserPath
        {
            get
            {
                string profiles = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
                return Path.Combine(profiles ?? string.Empty, "Default");
            }
        }
    }
}
