using System;
using System.IO;
using Microsoft.Win32;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// The hub server's folders: where it is installed (registry HKLM\SOFTWARE\Quest
    /// Software\Toad Intelligence Central, value InstallPath; else the folder above the app server
    /// folder the starter runs from) and its common data folder.
    /// </summary>
    internal static class RALLEREXPath
    {
        private const string ProductKey = @"SOFTWARE\Quest Software\Toad Intelligence Central";
        private const string ProductFolder = @"Quest Software\Toad Intelligence Central";

        public static string ApplicationDirectory
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ProductKey))
                {
                    string installPath = key == null ? null : key.GetValue("InstallPath") as string;
                    if (!string.IsNullOrEmpty(installPath))
                    {
                        return installPath;
                    }
                }
                DirectoryInfo parent = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
                return parent == null ? AppDomain.CurrentDomain.BaseDirectory : parent.FullName;
            }
        }

        public static string ProgramData
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductFolder);
            }
        }
    }
}
