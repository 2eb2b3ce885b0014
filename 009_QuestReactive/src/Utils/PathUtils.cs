/*
 * Builds the absolute paths for configuration, flag, log, lock, machine-id and serialization
 * files. Each path joins a fixed name to one of four roots: the folder holding the executing
 * assembly, the per-user local application data folder, the temp folder, or the machine-wide
 * common application data folder. Every path is recomputed on each call. No method here creates a
 * folder or file, so callers must make sure directories exist before writing.
 */
using System;
using System.IO;
using System.Reflection;


namespace Quest.Reactive.Utils
{
    /// <summary>
    /// This File path are defined on Windows OS.
    /// Data are always stored at %LOCALAPPDATA%\Quest\Reactive.Telemetry
    /// Logs are always stored in the temp folder
    /// </summary>

    public static class PathUtils
    {
        /// <summary>
        /// The forward slash is accepted as a separator on both Windows and Unix, so Path.Combine
        /// yields a usable nested path on either.
        /// </summary>
        private static readonly string C_ReactiveAppDataFolder = @"Quest/Reactive.Telemetry";
        private static readonly string C_TestUserIDFileName = "QuestSEReactive.txt";
        private static readonly string C_ConfigurationFileName = @"QuestReactive.json";
        private static readonly string C_DevFileName = "reactive.devtest.enable";
        private static readonly string C_LogFileName = "Quest.Reactive.Telemetry.v2.log";
        private static readonly string C_EnableLogFileName = "Quest.Reactive.Telemetry.Log.v2.Debug.Enabled";
        private static readonly string C_MachineIDFileName = "machineid.dat";
        public static readonly string C_SerializeDataFileName = "serializedTransmitQueue.json";
        public static readonly string C_LockFileName = @"QuestReactive.lock";

        /// <summary>
        /// Current woking fold for crash , this resolved better than "."
        /// </summary>
        public static string GetCurrentWorkingFolder()
        {

            // Prefers the folder of the assembly running this code. If its Location does not name
            // an existing file, this falls back to the per-user data root, and the config and flag
            // files are then looked up there.
            Assembly assembly = Assembly.GetExecutingAssembly();

            //fist alt
            if (System.IO.File.Exists(assembly.Location))
                return Path.GetDirectoryName(assembly.Location);


            //last best loc
            return GetLocalApplicationDataFolderOfReactive();
        }

        /// <summary>
        /// local dir whcih is our default root
        /// </summary>
        public static string GetLocalApplicationDataFolderOfReactive()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), C_ReactiveAppDataFolder);
        }


        public static string GetSerializationDataFolder()
        {
            // The Serialization folder, the Data folder and the machine-id path all hang off this
            // per-user root.
            return Path.Combine(GetLocalApplicationDataFolderOfReactive(), "Serialization");
        }

        public static string GetDataFolderinLocalAppData()
        {
            return Path.Combine(GetLocalApplicationDataFolderOfReactive(), "Data");
        }
        public static string GetMachineIDFileFullPath()
        {
            // The machine id lives under the per-user Data folder, so each user profile resolves
            // its own file.
            return Path.Combine(GetDataFolderinLocalAppData(), C_MachineIDFileName);
        }

        public static string GetTestUserIdFileFullPath()
        {
            // The test user id, configuration, dev flag and log-enable flag are all resolved
            // beside the assembly, or under the per-user root when that lookup falls back.
            return Path.Combine(GetCurrentWorkingFolder(), C_TestUserIDFileName);
        }

        public static string GetConfigurationFullPath()
        {
            return Path.Combine(GetCurrentWorkingFolder(), C_ConfigurationFileName);
        }

        public static string GetEnableDevDebugFullPath()
        {

            return Path.Combine(GetCurrentWorkingFolder(), C_DevFileName);
        }

        public static string GetEnableLogFullPath()
        {
            return Path.Combine(GetCurrentWorkingFolder(), C_EnableLogFileName);
        }


        public static string GetLogFileFullPath()
        {
            // The log path ignores both data roots and always uses the current temp folder.
            return Path.Combine(Path.GetTempPath(), C_LogFileName);
        }

        public static string GetLockFileFullPath()
        {
            // The lock file sits under the machine-wide common data folder, so processes run by
            // different users resolve the same path.
            return Path.Combine(GetCommonApplicationPath(), C_LockFileName);
        }
        public static string GetCommonApplicationPath()
        {
            // Uses the same relative folder as the per-user root, but places it under
            // CommonApplicationData.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), C_ReactiveAppDataFolder);
        }
    }
}
