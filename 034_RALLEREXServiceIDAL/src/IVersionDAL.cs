/*
 * Declares one call that loads ServerProperties, alongside the inherited IConnectionInfo members.
 */
using RALLEREXService.Entity.Version;

namespace RALLEREXService.IDAL
{
    public interface IVersionDAL : IConnectionInfo
    {
        ServerProperties LoadServerProperties();
    }
}
