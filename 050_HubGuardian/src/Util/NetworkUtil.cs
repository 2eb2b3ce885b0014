/*
 * Asks the OS for a free loopback TCP port by binding to port 0, then releases the port and
 * returns its number.
 */
using System.Net;
using System.Net.Sockets;

namespace HubGuardian.Util
{
    public static class NetworkUtil
    {
        public static int GetFreeTcpPort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
