namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Status of one dataset step; the trailing notes give the UI look for each.
    /// </summary>
    public enum DataSetStepStatus
    {
        success = 0,       //green tick with green background
        failed = 1,        //red
        pending = 2,       //default circle with black surrounding
        running = 3,       //spin btn with striped background
        Error = failed,
        FAILED = failed,
        Failed = failed,
        Running = running,
        Success = success,
        Waiting = pending
    }
}
