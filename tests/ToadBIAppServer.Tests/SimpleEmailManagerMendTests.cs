/*
 * Runs a one-connection SMTP server on a background task, then points the app server's SMTP
 * settings at it with PUT and expects the connection test to pass. The fake server sends the
 * greeting, reads one line, answers 250 on a single line and then waits for the client to hang up.
 * Cleanup removes the SMTP settings, waits for the server task and stops the listener, even when
 * the assertion fails.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace ToadBIAppServer.Tests
{
    /// <summary>
    /// SimpleEmailManager's connection test, through PUT server/smtp, against a small SMTP server
    /// run by the test.
    /// </summary>
    [Collection("hub")]
    public class SimpleEmailManagerMendTests
    {
        private readonly AppServerFixture hub;

        public SimpleEmailManagerMendTests(AppServerFixture hub)
        {
            this.hub = hub;
        }

        [Fact]
        public void Smtp_AServerAnsweringEhloOnOneLineIsAccepted()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the OS choose a free loopback port, which is then sent in the SMTP
            // settings.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task server = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                using (var reader = new StreamReader(stream))
                using (var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" })
                {
                    // A 20-second read timeout keeps ReadLine from blocking forever if the client
                    // never sends or never closes; the timeout surfaces as the IOException caught
                    // below.
                    stream.ReadTimeout = 20000;
                    writer.WriteLine("220 test ready");
                    reader.ReadLine();
                    writer.WriteLine("250 test");
                    try
                    {
                        // the connection test is over when the client hangs up
                        reader.ReadLine();
                    }
                    catch (IOException)
                    {
                    }
                }
            });
            try
            {
                // SSL and authentication are off, matching a fake server that speaks only the
                // greeting and one 250 reply.
                string config = "{\"smtp_host\":\"127.0.0.1\",\"smtp_port\":" + port + ",\"smtp_enable_ssl\":false,\"smtp_auth_required\":false,\"email_from\":\"hub@example.com\"}";
                HttpResponseMessage response = hub.Client().PutAsync("rallerex/v1/server/smtp", new StringContent(config, Encoding.UTF8, "application/json")).Result;
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            }
            finally
            {
                // Removing the settings keeps this test's SMTP server out of the shared hub; the
                // wait is limited to 30 seconds so a stuck server task cannot hang the run.
                hub.Client().DeleteAsync("rallerex/v1/server/smtp").Wait();
                server.Wait(30000);
                listener.Stop();
            }
        }
    }
}
