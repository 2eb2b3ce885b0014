/*
 * Starts and stops the hubproxy.exe child process. Run picks a free TCP port, stores it in the
 * context, and points the proxy at the MySQL host and port that Hub.Run stored, so the hub must be
 * running first. The proxy writes proxy.log in the context's logs folder. Stop kills the process
 * if it is still running, and Init does nothing.
 */
using Newtonsoft.Json;
using System.IO;
using HubGuardian.Util;

namespace HubGuardian.Model.Processes
{
    public class HubProxy : GuardedProcess
    {
        private readonly Context ctx;
        private readonly Logger logger;

        public HubProxy(Context ctx, Logger logger)
        {
            this.ctx = ctx;
            this.logger = logger;
        }

        public void Run()
        {
            var logsDir = ctx.GetLogsDir();
            logger.Log("Start Hub Proxy with log dir: " + logsDir);

            //proxy depends on the Mysql Hub
            // a full path: Mono starts a program named by a relative path only if it is marked executable
            var proxyLocation = Path.Combine(Path.GetFullPath(ctx.Opts.ProxyPath), "hubproxy.exe");

            // Stored in the context so the rest of the guardian can find the proxy's port.
            ctx.ProxyPort = NetworkUtil.GetFreeTcpPort();

            logger.Log("Execute hubproxy " + proxyLocation);
            string args = "";
            args += "/noservice ";
            args += "--port=" + ctx.ProxyPort.ToString() + " ";
            args += "--server-host=" + ctx.MysqlHost + " ";
            args += "--server-port=" + ctx.MysqlPort.ToString() + " ";
            args += "--log-file=\"" + Path.Combine(logsDir, "proxy.log") + "\" ";
            // The process is kept in the context so Stop can kill it later.
            ctx.ProxyProc = ProcessUtil.StartProcess(logger, proxyLocation, args, null, out _, false);
        }

        public void Stop()
        {
            if (ctx.ProxyProc != null && !ctx.ProxyProc.HasExited)
            {
                logger.Log("stopping hubproxy...");
                ctx.ProxyProc.Kill();
            }
        }

        public void Init()
        {

        }
    }
}
