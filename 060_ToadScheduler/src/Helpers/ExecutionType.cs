/*
 * Selects whether a run tests the connection, runs the script, or both.
 */
namespace Toad.Scheduler.Helpers
{
    public enum ExecutionType
    {
        Non,
        TestConnection,
        TestConnectionAndScript,
        OnlyScript
    }
}
