/*
 * Entry point that hands a single WindowsService instance to the service control manager through
 * ServiceBase.Run.
 */
using System.ServiceProcess;

namespace ToadBI.AppServer
{
    static class Program
    {
        static void Main()
        {
            WindowsService windowsService = new WindowsService();
            ServiceBase[] servicesToRun = new ServiceBase[] { windowsService };

            ServiceBase.Run(servicesToRun);
        }
    }
}
