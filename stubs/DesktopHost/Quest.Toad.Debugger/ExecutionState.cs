// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    /// <summary>Where a debugged run stands.</summary>
    public enum ExecutionState
    {
        NoExecution, OnBreakBeforeExecution, OnBreakBreakpoint, OnBreakException, OnBreakStepInto, OnBreakStepOver,
        OnBreakStepOut, StepInto, StepOver, StepOut, Running, Exception, Finished, Closed,
        Break, BreakpointDetected, Idle, None, OpeningConnection,
        // DB2 part (055):
        Uninitialized, Terminated, BreakPoint, RunToNextStatement, RunToEnd, RunToCompletion, RunToBreakpoint, Return, Over, Into, Execute
    }
}
