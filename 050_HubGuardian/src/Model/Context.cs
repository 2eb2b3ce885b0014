/*
 * Mutable state shared by the guardian and the processes it supervises: the options, the guardian
 * and parent process ids, and the process, host and port of the database server and of the proxy.
 * Hosts default to loopback and ports to zero until they are filled in.
 */
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

namespace HubGuardian.Model
{
    public class Context
    {
        private Process mysql_proc = null;
        private string mysql_host = "127.0.0.1";
        private int mysql_port = 0;
        private Process proxy_proc = null;
        private string proxy_host = "127.0.0.1";
        private int proxy_port = 0;
        public Options Opts { get; set; }
        public Process GuardianProc { get; set;}
        public int ParentPid { get; set;}
        public int[] ParentProcs { get; set;}
        public Process MysqlProc { get => mysql_proc; set => mysql_proc = value; }
        public string MysqlHost { get => mysql_host; set => mysql_host = value; }
        public int MysqlPort { get => mysql_port; set => mysql_port = value; }
        public Process ProxyProc { get => proxy_proc; set => proxy_proc = value; }
        public string ProxyHost { get => proxy_host; set => proxy_host = value; }
        public int ProxyPort { get => proxy_port; set => proxy_port = value; }
        public string ProxyLogDir { get; set; }
        public bool IsPrimary { get; set; }


        /// <summary>
        /// Logs go beside the configuration folder, so ConfDir C:\app\conf gives C:\app\logs, which
        /// is created on the first call.
        /// </summary>
        public string GetLogsDir()
        {
            string logsDir = Path.Combine(Directory.GetParent(Opts.ConfDir).FullName, "logs");
            if (!Directory.Exists(logsDir))
            {
                Directory.CreateDirectory(logsDir);
            }
            return logsDir;
        }

        public Context(Options options)
        {
            Opts = options;
            MysqlProc = null;
            MysqlHost = "127.0.0.1";
            MysqlPort = 0;
            ProxyProc = null;
            ProxyHost = "127.0.0.1";
            ProxyPort = 0;
        }

        public override string ToString()
        {
            // Errors raised while serializing a member, such as reading properties of a Process,
            // are marked handled, so that member is skipped and the rest of the dump still comes
            // out.
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings { Formatting = Formatting.Indented, Error = (sender, args) => args.ErrorContext.Handled = true });
        }



    }

}
