// Stand-in for the desktop host's automation log: what the automation designer adds.
namespace Quest.Toad.Automation
{
    public static partial class AutomationLogging
    {
        /// <summary>Whether the log file goes with the error e-mail.</summary>
        public static bool AttachLogFile { get; set; }

        /// <summary>Logs a message at a detail level; the detailed ones only at the verbose logging level.</summary>
        public static void LogMessage(object storage, Enumerators.LogLevel level, string message)
        {
            if (level == Enumerators.LogLevel.LowDetailed && LogLevel != LoggingLevelEnum.Verbose)
                return;
            LogMessage(storage, (int)level, message);
        }
    }
}
