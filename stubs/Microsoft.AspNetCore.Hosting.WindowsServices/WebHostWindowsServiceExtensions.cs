// Stand-in for Microsoft.AspNetCore.Hosting.WindowsServices (not served): RunAsService, a ServiceBase that starts and stops the web host.
using System.ServiceProcess;

namespace Microsoft.AspNetCore.Hosting.WindowsServices
{
    public static class WebHostWindowsServiceExtensions
    {
        /// <summary>
        /// Runs the host as a Windows service; returns when the service stops. Windows only.
        /// </summary>
        public static void RunAsService(this IWebHost host)
        {
            ServiceBase.Run(new WebHostService(host));
        }
    }

    public class WebHostService : ServiceBase
    {
        private readonly IWebHost _host;

        public WebHostService(IWebHost host)
        {
            _host = host;
        }

        protected override void OnStart(string[] args)
        {
            _host.Start();
        }

        protected override void OnStop()
        {
            _host.StopAsync().GetAwaiter().GetResult();
            _host.Dispose();
        }
    }
}
