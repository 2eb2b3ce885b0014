/*
 * Gathers the scheduler's fixed registry paths, file names, product names and exit codes in one
 * static class. Two computed properties build full paths each time they are read: one under the
 * machine-wide application data folder, and one beside the running assembly. The class keeps no
 * state beyond these values, so callers can read them in any order.
 */
using System;
using System.Security.Cryptography;
using Quest.Toad.Util;
using System.IO;

namespace Toad.Scheduler {
    public static class Consts {
        /// <summary>
        /// Registry path relative to a hive; RootQuestKey holds its last segment on its own.
        /// </summary>
        internal const string RootKey = @"SOFTWARE\Quest Software";
        internal const string RootQuestKey = @"Quest Software";

        internal const string ProductBaseName = @"Toad Data Point";
        internal const string RALLEREXProductBaseName = @"Toad Intelligence Central";
        internal const string RALLEREXDataHubConfigFile = @"datahub.cnf";

        internal const string ToadExe = @"Toad.exe";
        internal const string ConfigFile = @"Toad.exe.config";
        internal const string Ngen = "NGen.txt";
        private const string rootAppDirectory = @"Quest Software\AutomationScript\";
        internal const string ConnectionResultFile = @"ConnectionTestResult.xml";
        public const string PrivateKeyContainerName = @"ToadSchedulerContainer";
        private const string privateKeyFileName = @"ScheduleKey.key";
        internal const string VariableFile = @"TDPAutomationVariables.xml";

        #region ExitCodes
        /// <summary>
        /// Exit codes include both negative and positive values, and all of them are distinct, so a
        /// result matches exactly one of them.
        /// </summary>
        internal const int CannotStart = -100;
        internal const int TestConnectionFail = -101;
        internal const int ErrorGettingExitCode = -102;
        internal const int ExceptionDuringScriptExecution = -103;
        internal const int ErrorReadingScriptLogFile = -104;
        internal const int ScriptLogFileDoesntExist = -105;
        internal const int ExecutionHasBeenKilled = 333;
        internal const int ExecutionExceededLimit = -110;

        public const int TDPCouldNotLoadedScript = 222;
        internal const int ExpiredLicenseExitCode = 555;
        internal const string ExpiredLicenseMsg = "License of Toad Data Point instance on the Intelligence Central Server is not valid.";

        internal const int TDPScriptStopped = 999;

        public const int LoginFailed = -150;
        public const int ErrorInTdpStarter = -151;
        public const int ErrorStartingTDP = -152;
        public const int ErrorStartingTDP_2 = -153;
        #endregion

        internal const int TDPUnhandledException = -532462766;
        internal static string RootDirectoryName {
            get {
                // The stored path uses backslashes, and swapping them for the platform separator
                // keeps the combined path valid where '/' is used. Because rootAppDirectory ends
                // with a separator, the result also ends with one.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), rootAppDirectory.Replace('\\', Path.DirectorySeparatorChar));
            }
        }

        internal static string PrivateKeyFileName {
            get {
                // CodeBase is a file URI rather than a path, so wrapping it in Uri and taking
                // LocalPath yields a file path. The key file is therefore looked for in the
                // executing assembly's folder, not the working directory.
                return Path.Combine(Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath), privateKeyFileName);
            }
        }

        /// <summary>
        /// These are static fields, not constants, so any code can reassign them and every later
        /// reader sees the new value.
        /// </summary>
        internal static string LogSource = "ToadService";
        internal static string Log = "ToadServiceLog";
        internal static string InitFileName = @"InitService.xml";
        internal static string AppServerConfigFile = @"ToadBIAppServer.exe.config";
        internal static string AppName = @"ToadScheduler";
    }
}
