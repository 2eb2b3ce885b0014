using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace HubGuardian.Tests
{
    /// <summary>
    /// Starts HubGuardian.exe under Mono as a parent program does, from a shell that lives until its
    /// standard input closes: disposing closes it, the guardian sees its parent gone and stops mysqld
    /// and the proxy. The MySQL binaries are the stand-ins in stubs/HubMySqlBin (MariaDB).
    /// </summary>
    public sealed class GuardianProcess : IDisposable
    {
        private readonly Process parent;

        public string Root { get; }
        public int ProxyPort { get; }
        public int MysqlPort { get; }
        public string LockFile { get { return Path.Combine(Root, "guardian.lock"); } }

        public GuardianProcess(params string[] extraArgs) : this(null, extraArgs)
        {
        }

        /// <summary>prepareRoot gets the new folder before the guardian starts, e.g. to leave a lock file there.</summary>
        public GuardianProcess(Action<string> prepareRoot, params string[] extraArgs)
        {
            Root = Path.Combine(Path.GetTempPath(), "hubguardian-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Root);
            if (prepareRoot != null) prepareRoot(Root);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string command = string.Format(
                "mono '{0}' --data-dir '{1}' --conf-dir '{2}' --proxy-path '{3}' --mysql-path '{4}' {5} & exec >/dev/null; read x",
                Path.Combine(bin, "HubGuardian.exe"), Path.Combine(Root, "data"), Path.Combine(Root, "conf"), ".",
                Path.Combine(RepoDir(), "stubs", "HubMySqlBin"), string.Join(" ", extraArgs));
            // the proxy's folder relative to the current one, as the README starts the guardian
            var info = new ProcessStartInfo("/bin/sh", "-c \"" + command + "\"")
            {
                WorkingDirectory = bin,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            parent = Process.Start(info);

            var deadline = DateTime.Now.AddMinutes(3);
            string line;
            while (DateTime.Now < deadline && (line = parent.StandardOutput.ReadLine()) != null)
            {
                var m = Regex.Match(line, @"^proxy=(\d+);mysqld=(\d+)$");
                if (m.Success)
                {
                    ProxyPort = int.Parse(m.Groups[1].Value);
                    MysqlPort = int.Parse(m.Groups[2].Value);
                    WaitForProxy();
                    return;
                }
            }
            Dispose();
            throw new InvalidOperationException("the guardian printed no ports; see " + Path.Combine(Root, "logs"));
        }

        // the guardian prints the ports once it has started the proxy, which listens a moment later
        private void WaitForProxy()
        {
            for (int i = 0; i < 60; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", ProxyPort))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(250);
                }
            }
        }

        public static string RepoDir()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "stubs", "HubMySqlBin")))
            {
                dir = dir.Parent;
            }
            return dir == null ? null : dir.FullName;
        }

        public void Dispose()
        {
            parent.StandardInput.Close();
            parent.WaitForExit(10000);
            for (int i = 0; i < 120 && File.Exists(LockFile); i++)
            {
                Thread.Sleep(500);
            }
            try
            {
                Directory.Delete(Root, true);
            }
            catch (Exception)
            {
                // a file still held by a stopping server: left for the system's temp cleaning
            }
        }
    }
}
