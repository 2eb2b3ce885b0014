/*
 * Run states numbered implicitly, from NONE as 0 to QUEUED as 7.
 */
namespace RALLEREXService.Entity.Artifact
{
    public enum ExecutionStatus
    {
        NONE,
        PREPARE,
        RUNNING,
        DONE,
        CANCELLING,
        CANCELLED,
        ERROR,
        QUEUED
    }
}
