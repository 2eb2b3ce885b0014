/*
 * One xUnit test sends a telemetry event for a new product, runs ReactiveTelemetry's private
 * ServiceTheQueue while every upload fails, and checks that the event is still counted in the
 * queue and still present in the product's serialized data file. A TcpListener on a loopback port
 * answers each connection with 502 Bad Gateway, and WebRequest.DefaultWebProxy is pointed at it. A
 * fresh Guid as the product keeps the queue and its folder apart from any other product's. The
 * finally block restores the proxy, stops the listener and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Quest.Reactive;
using Quest.Reactive.Utils;
using Xunit;

public class TransmitQueueMendTests
{
    [Fact]
    public void FailedUploadKeepsTheBatchQueuedAndSaved()
    {
        // Every request goes to a local proxy that refuses it, so the upload fails and nothing
        // leaves the machine.
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        // The loop ends when AcceptTcpClient throws after proxy.Stop in finally; the empty catch
        // lets the background thread end there.
        var refuser = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    using (var client = proxy.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        // The request is read only to consume it; its bytes are not examined.
                        stream.Read(new byte[4096], 0, 4096);
                        var answer = Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            }
            catch (Exception) { }
        }) { IsBackground = true };
        refuser.Start();
        var oldProxy = WebRequest.DefaultWebProxy;
        // The proxy address is built from the port the system picked for the listener, since it
        // was started on port 0.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);

        var product = Guid.NewGuid();
        var folder = Path.Combine(PathUtils.GetSerializationDataFolder(), product.ToString());
        try
        {
            var telemetry = ReactiveTelemetry.Get(product);
            telemetry.SetOptInState(true);
            telemetry.SendEventEvent(Guid.NewGuid(), DateTime.UtcNow, EventType.Feature, "kept", "1", new Dictionary<string, string>());

            // ServiceTheQueue is non-public, so it is found by reflection and invoked directly on
            // this telemetry instance.
            typeof(ReactiveTelemetry).GetMethod("ServiceTheQueue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(telemetry, null);

            Assert.Equal(1, telemetry.GetQueueCount());
            Assert.Contains("kept", File.ReadAllText(Path.Combine(folder, PathUtils.C_SerializeDataFileName)));
        }
        finally
        {
            WebRequest.DefaultWebProxy = oldProxy;
            proxy.Stop();
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
