// Stand-in for the desktop host's e-mail client: sends through System.Net.Mail to the servers added (or, on Autodetect, to localhost:25).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;

namespace Quest.Toad.Utils.Email
{
    public partial class ToadSmtpClient : IToadSmtpClient
    {
        private readonly List<ToadSmtpServer> servers = new List<ToadSmtpServer>();

        public ToadMailMessage Message { get; set; }

        public List<ToadSmtpServer> SmtpServers { get { return servers; } }

        /// <summary>Looks for a mail server on this machine (port 25).</summary>
        public void Autodetect()
        {
            servers.Clear();
            servers.Add(new ToadSmtpServer("localhost"));
        }

        public void Add(ToadSmtpServer server)
        {
            servers.Add(server);
        }

        /// <summary>Tries the servers in turn; the last failure is thrown when none accepts the message.</summary>
        public void Send()
        {
            if (Message == null)
                throw new InvalidOperationException("No message to send.");
            if (servers.Count == 0)
                throw new ToadMailSocketRefusedException("No SMTP server is set.");
            Exception last = null;
            foreach (ToadSmtpServer server in servers)
            {
                try
                {
                    using (MailMessage mail = Message.ToMailMessage())
                    using (SmtpClient client = new SmtpClient(server.Name, server.Port))
                    {
                        client.EnableSsl = server.SslMode != SslStartupMode.Manual;
                        if (!string.IsNullOrEmpty(server.AccountName))
                            client.Credentials = new NetworkCredential(server.AccountName, server.Password);
                        client.Send(mail);
                        return;
                    }
                }
                catch (SmtpException ex) when (ex.InnerException is SocketException || ex.InnerException is WebException)
                {
                    last = new ToadMailSocketRefusedException(ex.Message, ex);
                }
                catch (SmtpException ex) when (ex.StatusCode == SmtpStatusCode.ExceededStorageAllocation)
                {
                    last = new ToadMailSmtpMessageSizeOutOfRangeException(ex.Message, ex);
                }
                catch (Exception ex)
                {
                    last = ex;
                }
            }
            throw last;
        }
    }
}
