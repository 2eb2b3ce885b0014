/*
 * Error text for managing a script mid-refresh; {0} takes its name.
 */
namespace RALLEREXService.Common.Messages
{
     public static class ScriptMessage
    {
        public const string SCRIPT_IS_RUNNING = "Script '{0}' is refreshing.You cannot manage it until the refresh completes.";
    }
}
