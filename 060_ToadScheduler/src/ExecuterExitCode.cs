/*
 * Maps each scheduler outcome to an integer exit code. Codes -150 to -143 report failures while
 * logging a user on and preparing its window station and desktop, and carry Description texts. The
 * two success codes are 0, and the remaining members take their values from Consts.
 */
namespace Toad.Scheduler
{
    using System.ComponentModel;

    public enum ExecuterExitCode
    {
        /// <summary>
        /// The text holds two format placeholders, {0} and {1}, that a caller has to fill in.
        /// </summary>
        [Description("Login failed for user {0}\\{1}. Please, verify user name and password.")]
        LogonUserFailed = -150,

        [Description("Failed to get window station.")]
        FailedToGetWindowStation = -149,

        [Description("Failed to set window station.")]
        FailedToSetWindowStation = -148,

        [Description("Failed to open window station.")]
        FailedToOpenWindowStation = -147,

        [Description("Failed to open desktop.")]
        FailedToOpenDesktop = -146,

        [Description("Failed to get logon user SID.")]
        FailedToGetLogonSID = -145,

        [Description("Failed to add default ACE to window station.")]
        FailedToAddAceToWindowStation = -144,

        [Description("Failed to add default ACE to desktop.")]
        FailedToAddAceToDesktop = -143,

        /// <summary>
        /// Both success members equal 0, so converting 0 back to a name may yield either one.
        /// </summary>
        ConnectionCheckSuccess = 0,
        LogCheckSuccess = 0,
        ScriptExecutionStartFail = Consts.CannotStart,
        ConnectionCheckFail = Consts.TestConnectionFail,
        ExitCodeIsInaccess = Consts.ErrorGettingExitCode,
        ExecutionException = Consts.ExceptionDuringScriptExecution,
        LogCheckException = Consts.ErrorReadingScriptLogFile,
        LogCheckFailDirectoryNotFound = Consts.ScriptLogFileDoesntExist,
        TimeLimitExceeded = Consts.ExecutionExceededLimit,
        ScriptExecutionWasCancel = Consts.ExecutionHasBeenKilled,
        CannotLoadOrCompileScript = Consts.TDPCouldNotLoadedScript,
        LicenseIsNotValid = Consts.ExpiredLicenseExitCode,
        ScriptRunFail = Consts.TDPScriptStopped,
        ToadCrash = Consts.TDPUnhandledException
    }
}
