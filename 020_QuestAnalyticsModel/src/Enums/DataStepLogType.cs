namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Severity of a dataset step log entry; errorBackup is the message shown in the small box each
    /// time.
    /// </summary>
    public enum DataStepLogType
    {
        info,          //remains blue and changes to green on completion.
        warning,
        error,
        errorBackup, //currently used for message displayed in the small box to be shown every time.
        None,
        Progress,
        Blocked,
        Critical = error,
        ERROR = error,
        Error = error,
        INFO = info,
        Info = info,
        Information = info,
        Warning = warning
    }
}
