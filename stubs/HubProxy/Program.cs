// Stand-in for the hub's proxy program hubproxy.exe: takes the arguments the guardian passes
// (/noservice --port=P --server-host=H --server-port=M --log-file=F), listens on 127.0.0.1:P and
// forwards each TCP connection to H:M, both ways, until either side closes.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace HubProxy
{
    public static class Program
    {
        private static readonly object LogLock = new object();
        private static string logFile;

        public static int Main(string[] args)
        {
            int port = 0;
            string serverHost = "127.0.0.1";
            int serverPort = 0;
            foreach (var arg in args)
            {
                if (arg.StartsWith("--port=")) port = int.Parse(Value(arg));
                else if (arg.StartsWith("--server-host=")) serverHost = Value(arg);
                else if (arg.StartsWith("--server-port=")) serverPort = int.Parse(Value(arg));
                else if (arg.StartsWith("--log-file=")) logFile = Value(arg);
            }
            if (port <= 0 || serverPort <= 0)
            {
                Console.Error.WriteLine("usage: hubproxy [/noservice] --port=P --server-host=H --server-port=M [--log-file=F]");
                return 1;
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log(string.Format("hubproxy listening on 127.0.0.1:{0}, forwarding to {1}:{2}", port, serverHost, serverPort));
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, serverHost, serverPort)) { IsBackground = true }.Start();
            }
        }

        private static string Value(string arg)
        {
            return arg.Substring(arg.IndexOf('=') + 1).Trim('"');
        }

        private static void Serve(TcpClient client, string serverHost, int serverPort)
        {
            TcpClient server = null;
            try
            {
                server = new TcpClient();
                server.Connect(serverHost, serverPort);
                var up = new Thread(() => Pump(client, server)) { IsBackground = true };
                up.Start();
                Pump(server, client);
                up.Join();
            }
            catch (Exception e)
            {
                Log("connection failed: " + e.Message);
            }
            finally
            {
                client.Close();
                if (server != null) server.Close();
            }
        }

        private static void Pump(TcpClient from, TcpClient to)
        {
            var buffer = new byte[64 * 1024];
            try
            {
                var input = from.GetStream();
                var output = to.GetStream();
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                // closing one side's sending half ends the pump in the other direction
                try { to.Client.Shutdown(SocketShutdown.Send); } catch (Exception) { }
            }
        }

        private static void Log(string message)
        {
            var line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message;
            Console.WriteLine(line);
            if (string.IsNullOrEmpty(logFile)) return;
            lock (LogLock)
            {
                try { File.AppendAllText(logFile, line + Environment.NewLine); } catch (Exception) { }
            }
        }
    }
}
