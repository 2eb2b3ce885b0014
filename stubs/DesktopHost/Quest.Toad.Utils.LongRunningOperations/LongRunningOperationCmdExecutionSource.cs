// Stand-in for the desktop host's long-running operations: where a command run came from. The parts only name the type
// (an alias), so no values are given here.
namespace Quest.Toad.Utils.LongRunningOperations
{
    public enum LongRunningOperationCmdExecutionSource
    {
    }
}
