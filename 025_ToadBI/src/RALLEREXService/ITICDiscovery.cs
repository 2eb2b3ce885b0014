/*
 * WCF service contract with one operation that returns an address as a string.
 */
using System.ServiceModel;

namespace RALLEREXService
{
    [ServiceContract]
    public interface ITICDiscovery
    {
        [OperationContract]
        string GetAddress();
    }
}
