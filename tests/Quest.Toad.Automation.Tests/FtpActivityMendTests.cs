/*
 * Tests the FTP activity against a pyftpdlib server started for each test on a free loopback port,
 * with a write-enabled root under the script folder. The constructor picks the port, starts the
 * server and polls until it accepts connections. Ftp builds the activity element around an escaped
 * connection description. Each test runs that element through MendScript and checks the files on
 * both sides and the service's error count. Dispose stops the server before the script folder is
 * deleted.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Quest.Toad.Workflow;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    /// <summary>The FTP activity against an FTP server on this machine (python3-pyftpdlib, user toad/toad).</summary>
    public class FtpActivityMendTests : IDisposable
    {
        private readonly MendScript script = new MendScript();
        private readonly string root;
        private readonly Process server;
        private readonly int port;

        public FtpActivityMendTests()
        {
            root = Path.Combine(script.Dir, "ftproot");
            Directory.CreateDirectory(root);
            // Binding to port 0 lets the OS pick a free port, and the listener stops at once so
            // the server can bind that port itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The -w flag allows writes so uploads succeed, and -d roots the server at ftproot.
            // The root is quoted in case the temp path contains spaces.
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -u toad -P toad -w -d \"" + root + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            info.RedirectStandardOutput = true;
            server = Process.Start(info);
            // Both output streams are drained asynchronously so that a full pipe cannot stall the
            // server.
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();
            // Polls up to 50 times with a 200 ms pause, about 10 seconds in all. The first
            // successful connect returns at once; if none succeeds, the constructor ends quietly
            // and the test fails later.
            for (int i = 0; i < 50; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(200); }
            }
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
            server.Dispose();
            script.Dispose();
        }

        private string Ftp(string attributes, string options)
        {
            // The password goes in through Encryption.Encrypt, and the port is the one picked in
            // the constructor.
            string connection = "<FTPConnection><ServerAddress>127.0.0.1</ServerAddress><ServerPort>" + port + "</ServerPort>"
                + "<UserName>toad</UserName><Password>" + Quest.Toad.Util.Encryption.Encrypt("toad") + "</Password><Protocol>FTP</Protocol></FTPConnection>";
            // The whole connection XML becomes a single attribute value, hence Attr, while the
            // operation options go into a property element.
            return "<ns1:FtpActivity x:Name=\"FTP_1\" FtpXmlData=\"" + MendScript.Attr(connection) + "\" " + attributes + ">"
                + "<ns1:FtpActivity.FtpOperationOptions>" + options + "</ns1:FtpActivity.FtpOperationOptions></ns1:FtpActivity>";
        }

        [Fact]
        public void Retried_upload_list_with_move_goes_on_with_the_entries_not_yet_moved()
        {
            string local = Path.Combine(script.Dir, "out");
            Directory.CreateDirectory(local);
            File.WriteAllText(Path.Combine(local, "a.txt"), "first");
            DataTable log = new DataTable();
            // the second file only turns up while the activity waits to try again
            log.RowChanged += (s, e) =>
            {
                // This runs for every row added to the log. When the activity logs its retry
                // notice, b.txt is created so that the next attempt can find it.
                if (e.Action == DataRowAction.Add && Convert.ToString(e.Row["Message"]).StartsWith("Retry in"))
                    File.WriteAllText(Path.Combine(local, "b.txt"), "second");
            };
            string entry = "<ns1:FtpFileDescription FileName=\"{0}\" LocalDirectory=\"" + MendScript.Attr(local) + "\" RemoteDirectory=\"/\" Operation=\"Upload\" />";
            ToadWorkflowService service = new ToadWorkflowService(log);

            // One retry with no wait. The test expects the first attempt to upload and move a.txt
            // but miss b.txt, and the retry to skip the already moved a.txt and upload b.txt.
            Assert.True(script.Run(Ftp("RetryAttempts=\"1\" WaitAmount=\"0\"",
                "<ns1:FtpOperationOptions Operation=\"Upload\" MoveFiles=\"True\"><ns1:FtpOperationOptions.FileList>"
                + string.Format(entry, "a.txt") + string.Format(entry, "b.txt")
                + "</ns1:FtpOperationOptions.FileList></ns1:FtpOperationOptions>"), service));

            Assert.Equal("first", File.ReadAllText(Path.Combine(root, "a.txt")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(root, "b.txt")));
            Assert.Equal(1, service.ErrorCount); // only the first attempt's missing file
        }

        [Fact]
        public void Remote_file_condition_looks_for_the_mask_in_the_condition_folder()
        {
            // Only the flag file lives in /flags, while the *.txt mask matches report.txt in the
            // root. The condition's wildcard must therefore be looked up in
            // ConditionRemoteDirectory, not in the download folder.
            Directory.CreateDirectory(Path.Combine(root, "flags"));
            File.WriteAllText(Path.Combine(root, "flags", "ready.flag"), "");
            File.WriteAllText(Path.Combine(root, "report.txt"), "from the server");
            string down = Path.Combine(script.Dir, "down");
            Directory.CreateDirectory(down);
            ToadWorkflowService service = new ToadWorkflowService(new DataTable());

            Assert.True(script.Run(Ftp("Condition=\"RemoteFileExists\" ConditionRemoteDirectory=\"/flags\" ConditionRemoteWildcard=\"*.flag\"",
                "<ns1:FtpOperationOptions Operation=\"Download\" UseFileMask=\"True\" FileMask=\"*.txt\" LocalDirectory=\"" + MendScript.Attr(down) + "\" RemoteDirectory=\"/\" />"), service));

            // Zero errors plus the downloaded file show that the condition was met and the
            // download ran.
            Assert.Equal(0, service.ErrorCount);
            Assert.Equal("from the server", File.ReadAllText(Path.Combine(down, "report.txt")));
        }
    }
}
