/*
 * Lists four sync states, each pinned to an explicit integer value.
 */
namespace RALLEREXService.BLL.ActiveDirectory
{
    public enum SyncStatus
    {
        COMPLETE = 0,
        INPROGRESS = 1,
        CANCELLED = 2,
        ERROR = 3,
    }
}
