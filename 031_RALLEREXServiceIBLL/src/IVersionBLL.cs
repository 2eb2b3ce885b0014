/*
 * Behind BLLAccess.VersionBLL: one argument-free call that returns a GetVersionResponse.
 */
using RALLEREXService.Entity.Version;

namespace RALLEREXService.IBLL
{
    public interface IVersionBLL
    {
        GetVersionResponse GetVersion();
    }
}
