using System;

namespace RALLEREXActiveDirectoryService.Logging
{
    /// <summary>
    /// The AD services' name for the app server's logging behaviour (RALLEREXService.Misc).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LoggingBehaviorAttribute : RALLEREXService.Misc.LoggingBehaviorAttribute
    {
    }
}
