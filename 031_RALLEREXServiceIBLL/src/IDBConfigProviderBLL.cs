/*
 * Both members turn one ScriptConnectionInfo into a string. BLLAccess has no property that returns
 * this contract.
 */
using RALLEREXService.Entity.User;
using RALLEREXService.Entity.Artifact;

namespace RALLEREXService.IBLL
{
    public interface IDBConfigProviderBLL
    {
        string TransferToTDPConfigXML(ScriptConnectionInfo connInfo);

        string TransferToRALLEREXConfigXML(ScriptConnectionInfo connInfo);
    }
}
