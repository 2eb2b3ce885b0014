/*
 * Implements the discovery contract as a per-call WCF service whose address lookup always returns
 * one fixed text string.
 */
using RALLEREXService.BLL.Discovery;

using System.ServiceModel;
using RALLEREXService.Entity;
using RALLEREXService.BLL;
using RALLEREXService;

namespace RALLEREXService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)] 
    public class RALLEREXDiscovery : ITICDiscovery
    {
        public string GetAddress()
        {
            return "Demo adddress";
        }
    }
}
