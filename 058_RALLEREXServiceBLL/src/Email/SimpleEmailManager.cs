/*
 * Sends emails built from a SimpleEmail through SmtpClient, and probes an SMTP server by speaking
 * the protocol over a raw TcpClient. Send fills a MailMessage through helper methods in a fixed
 * order, then sends it synchronously. AddImageIcons reads the body that AddBody set, so that order
 * matters. TestConnection picks plain, implicit-SSL or STARTTLS probing from the configuration.
 * Each probe reads the greeting, sends EHLO, drains a multiline reply and optionally runs AUTH
 * LOGIN, then reports the outcome as an integer code.
 */
using System;
using System.Text;
using System.Reflection;
using RALLEREXService.Common.Encryption;
using System.Security.Authentication;
using System.Net.Mail;
using System.Net;
using log4net;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Globalization;
using System.Runtime.Serialization;
using RALLEREXService.Entity.Email;

namespace RALLEREXService.BLL.Email
{
    [DataContract]
    public static class SimpleEmailManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public static void Send(SimpleEmail email, SmtpConfiguration config)
        {
            // A null email or config returns with nothing sent and nothing logged.
            if (email == null || config == null)
            {
                return;
            }

            // The password field, SmtpUserKey, is left out of this log line; the username is
            // included.
            log.Info("Sending email using SMTP" +
                ", Host = " + config.SmtpHost +
                ", Port = " + config.SmtpPort +
                ", EnableSSL = " + config.SmtpEnableSsl +
                ", AuthRequred = " + config.SmtpAuthRequired +
                ", Username = " + config.SmtpUsername);

            // Send failures such as SmtpException propagate to the caller after the client and
            // message are disposed.
            using (var smtpClient = new SmtpClient(config.SmtpHost, config.SmtpPort))
            {
                using (var message = new MailMessage())
                {
                    // SmtpClient's EnableSsl upgrades the connection with STARTTLS. The TryWithSsl
                    // probe below starts TLS immediately after connecting instead.
                    smtpClient.EnableSsl = config.SmtpEnableSsl;
                    if (config.SmtpAuthRequired)
                    {
                        // Without SmtpAuthRequired, no credentials are set and the server receives
                        // no login.
                        smtpClient.Credentials = new NetworkCredential(config.SmtpUsername, config.SmtpUserKey);
                    }

                    // add address
                    AddAddress(email, message, config);

                    // add subject
                    AddSubject(email, message, config);

                    // add body
                    AddBody(email, message);

                    // add images inside the email body
                    AddImageIcons(email, message);

                    // add attachments
                    AddAttachments(email, message);

                    // set IsBodyHtml
                    SetAsHtmlEmail(email, message);

                    // send it
                    smtpClient.Send(message);
                }
            }
        }


        #region helper methods

        private static void AddAddress(SimpleEmail email, MailMessage message, SmtpConfiguration config)
        {
            // The sender always comes from the config, never from the email. EmailTo must be
            // non-null. A malformed address makes MailAddress throw FormatException before
            // anything is sent.
            message.From = new MailAddress(config.EmailFrom);

            foreach (var to in email.EmailTo)
            {
                message.To.Add(new MailAddress(to));
            }

            if (email.EmailCC != null)
            {
                foreach (var cc in email.EmailCC)
                {
                    message.CC.Add(new MailAddress(cc));
                }
            }

            if (email.EmailBCC != null)
            {
                foreach (var bbc in email.EmailBCC)
                {
                    message.Bcc.Add(new MailAddress(bbc));
                }
            }
        }

        private static void AddSubject(SimpleEmail email, MailMessage message, SmtpConfiguration config)
        {
            // [prefix]. subject
            var subject = email.EmailSubject;
            // A blank prefix leaves the subject exactly as given.
            if (!string.IsNullOrWhiteSpace(config.EmailSubjectPrefix))
            {
                // Example: prefix "[RALLEREX]" and subject "Daily" give "[RALLEREX] Daily".
                subject = config.EmailSubjectPrefix + " " + subject;
            }

            message.Subject = subject;
        }

        private static void AddBody(SimpleEmail email, MailMessage message)
        {          
            message.Body = email.EmailBody;
           
        }

        private static void AddImageIcons(SimpleEmail email, MailMessage message)
        {
            if (email.EmailIcons == null || email.EmailIcons.Count == 0)
            {
                return;
            }

            // The HTML view copies the body as it stands now, so AddBody must run first. Each
            // icon's key becomes its Content-ID, which the HTML refers to as cid:key.
            var av = AlternateView.CreateAlternateViewFromString(message.Body, null, "text/html");
            foreach (var icon in email.EmailIcons)
            {                
                // Each icon is decoded and re-encoded as PNG into a new MemoryStream before the
                // caller's stream is closed. Non-image data makes Image.FromStream throw
                // ArgumentException.
                using (var image = System.Drawing.Image.FromStream(icon.Value))
                {
                    var ms = new MemoryStream();
                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Position = 0;
                    var lr = new LinkedResource(ms);
                    lr.ContentId = icon.Key;
                    lr.ContentType.Name = icon.Key;
                    lr.ContentType.MediaType = "image/png";
                    lr.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                    av.LinkedResources.Add(lr);

                    if (email.CloseEmailIconsStream)
                    {
                        icon.Value.Close();
                    }
                }

            }

            // One alternate view carries the body and all icons together.
            message.AlternateViews.Add(av);
        }

        private static void AddAttachments(SimpleEmail email, MailMessage message)
        {
            if (email.EmailAttachs == null || email.EmailAttachs.Count == 0)
            {
                return;
            }

            foreach (var attach in email.EmailAttachs)
            {
                // Every attachment is typed text/plain and named after its key. Example: key
                // "report" becomes "report.txt".
                System.Net.Mime.ContentType ct = new System.Net.Mime.ContentType("text/plain");
                // Attachments read from the caller's stream, or from a copy of it when that stream
                // is to be closed; the stream is read only when the message is sent.
                Stream attachStream = attach.Value;
                if (email.CloseEmailAttachsStream)
                {
                    attachStream = new MemoryStream();
                    attach.Value.CopyTo(attachStream);
                    attachStream.Position = 0;
                }
                Attachment attchment = new Attachment(attachStream, ct);
                attchment.ContentDisposition.FileName = attach.Key + ".txt";
                message.Attachments.Add(attchment);

                // With this flag set, the caller's stream is closed once its content has been copied.
                if (email.CloseEmailAttachsStream)
                {
                    attach.Value.Close();
                }
            }
        }

        private static void SetAsHtmlEmail(SimpleEmail email, MailMessage message)
        {
            // Set last; the alternate view added earlier keeps its own text/html type regardless
            // of this flag.
            message.IsBodyHtml = email.IsBodyHtml;
        }

        #endregion

        #region test connection

        /// <summary>
        /// Result codes are as follows. -1 means every step passed, or no authentication was tried.
        /// 1 means a reply code did not match, or an exception reached the outer catch. 2 means an
        /// authentication step, or an exchange after the SSL handshake, failed. 3 means the
        /// implicit-SSL handshake failed with that exact message. A null config returns -1 without
        /// connecting.
        /// </summary>
        public static int TestConnection(SmtpConfiguration config)
        {
            int result = -1;
            if (config == null)
            {
                return result;
            }

            string msg = string.Empty;
            try
            {
                if (config.SmtpEnableSsl)
                {
                    try
                    {                       
                         // In TryWithSsl the handshake sits outside its own try, so a failed
                         // handshake reaches this catch. Its message is kept, and the same host
                         // and port are then probed with STARTTLS.
                         result = TryWithSsl(config);
                    }
                    catch (Exception ex)
                    {  
                        msg = ex.Message;
                        // If TryWithTLS throws too, the outer catch sets the result to 1.
                        result = TryWithTLS(config);
                    }
                }
                else
                {                    
                    result = NoSsl(config);
                }
                                                                                                                                                                                
            }
            catch
            {
                // Any exception from NoSsl or TryWithTLS ends here as 1, for example a refused
                // connection or a reply shorter than three characters.
                result = 1;
            }

            // Checked after all probing, so it returns 3 whatever TryWithTLS returned. The
            // comparison is an exact match on the exception's message text.
            if (msg == "The handshake failed due to an unexpected packet format.")
            {
                return 3;
            }

            return result;
        }

        private static int NoSsl(SmtpConfiguration config)
        {
            // The result stays -1 unless AuthLogin lowers it to 2; every other failure returns 1
            // directly.
            int result = -1;
            string res;
            using (TcpClient tcpclient = new TcpClient())
            {
                tcpclient.Connect(config.SmtpHost, config.SmtpPort);
                using (NetworkStream networkStream = tcpclient.GetStream())
                using (StreamWriter sw = new StreamWriter(networkStream) { AutoFlush = true })
                {
                    using (StreamReader streamReader = new StreamReader(networkStream))
                    {
                        res = streamReader.ReadLine();
                        log.Info("To: " + config.SmtpHost + " : " + config.SmtpPort + " " +
                         " \r\n  Response 1: " + res);

                        // 220 is the SMTP "service ready" greeting the server sends on connect.
                        if (!CheckResponse(res, 220))
                            return 1;
                        // 'ehlo' each time reconnect to the server
                        sw.WriteLine("EHLO " + config.SmtpHost);

                        res = streamReader.ReadLine();
                        log.Info(" \r\n  Response EHLO: " + res);

                        // Only the first line of the EHLO reply is checked for 250; any further
                        // lines are drained next.
                        if (!CheckResponse(res, 250))
                            return 1;

                        // 如果响应是以2开头，继续读取，直到最后一行
                        LoopReadToEnd(streamReader, res);

                        // With authentication required but a blank key, the login is skipped and
                        // the result stays -1.
                        if (config.SmtpAuthRequired)
                        {
                            if (!string.IsNullOrWhiteSpace(config.SmtpUserKey))
                            {
                                AuthLogin(sw, streamReader, config, ref result);
                            }                                
                        }
                    }
                }
            }
            
            return result;
        }


        private static int TryWithSsl(SmtpConfiguration config)
        {
            int result = -1;
            string res;
            using (TcpClient client = new TcpClient())
            {
                client.Connect(config.SmtpHost, config.SmtpPort);
                using (NetworkStream networkStream = client.GetStream())
                using (SslStream sslStream = new SslStream(networkStream))
                {                 
                    // Implicit TLS: the handshake runs right after connect, before any SMTP
                    // greeting is read, as servers on port 465 commonly expect.
                    sslStream.AuthenticateAsClient(config.SmtpHost);
                    // This try covers only the exchange after the handshake. Any failure there
                    // gives 2, while early mismatches still return 1.
                    try
                    {                                            
                        using (StreamWriter sw = new StreamWriter(sslStream) { AutoFlush = true })
                        {
                            using (StreamReader sr = new StreamReader(sslStream))
                            {
                                res = sr.ReadLine();
                                log.Info("SSL To: " + config.SmtpHost + " : " + config.SmtpPort + " " +
                               " \r\n  Response 1: " + res);

                                if (!CheckResponse(res, 220))
                                    return 1;

                                // 'ehlo' each time reconnect to the server
                                sw.WriteLine("EHLO " + config.SmtpHost);

                                res = sr.ReadLine();
                                log.Info(" \r\n  Response EHLO: " + res);

                                if (!CheckResponse(res, 250))
                                    return 1;

                                // 如果响应是以2开头，继续读取，直到最后一行
                                LoopReadToEnd(sr, res);

                                if (config.SmtpAuthRequired)
                                {
                                    if (!string.IsNullOrWhiteSpace(config.SmtpUserKey))
                                    {
                                        AuthLogin(sw, sr, config, ref result);
                                    }
                                }
                            }                    
                        }
                        
                    }
                    catch (Exception)
                    {
                        result = 2;
                    }

                    return result;
                }
            }
            
        }


        private static int TryWithTLS(SmtpConfiguration config)
        {
            int result = -1;
            string res;
            using (TcpClient tcpclient = new TcpClient()) {
                tcpclient.Connect(config.SmtpHost, config.SmtpPort);
                // The plain writer, the plain reader and the SslStream all wrap the same
                // NetworkStream. The plain pair is used until STARTTLS is accepted; after that,
                // new ones are built on the SslStream.
                using (NetworkStream networkStream = tcpclient.GetStream())
                using (StreamWriter sw = new StreamWriter(networkStream) { AutoFlush = true })
                using (StreamReader streamReader = new StreamReader(networkStream))
                using (SslStream sslStream = new SslStream(networkStream))
                {                                      
                    // connect success

                    res = streamReader.ReadLine();
                    log.Info("TLS To: " + config.SmtpHost + " : " + config.SmtpPort + " " +
                        " \r\n  Response 1: " + res);

                    if (!CheckResponse(res, 220))
                        return 1;
                     
                    // 'ehlo' after tcp established
                    sw.WriteLine("EHLO " + config.SmtpHost);

                    res = streamReader.ReadLine();
                    log.Info(" \r\n  Response EHLO: " + res);

                    if (!CheckResponse(res, 250))
                        return 1;

                    // 如果响应是以2开头，继续读取，直到最后一行
                    LoopReadToEnd(streamReader, res);

                    // send 'STARTTLS' to smtp server
                    sw.WriteLine("STARTTLS");

                    res = streamReader.ReadLine();
                    log.Info(" \r\n  Response STARTTLS: " + res);

                    // Here 220 means the server is ready to start TLS, so the handshake can begin.
                    if (!CheckResponse(res, 220))
                        return 1;


                    // authenticate ssl                    
                    sslStream.AuthenticateAsClient(config.SmtpHost);
                    using (StreamWriter sw2 = new StreamWriter(sslStream) { AutoFlush = true })
                    {
                        using (StreamReader sr2 = new StreamReader(sslStream))
                        {
                            // 'ehlo' again after tls established
                            sw2.WriteLine("EHLO " + config.SmtpHost);

                            res = sr2.ReadLine();
                            log.Info(" \r\n  Response EHLO: " + res);

                            if (!CheckResponse(res, 250))
                                return 1;

                            // The post-TLS EHLO reply is drained the same way, so AUTH reads its
                            // own reply from a fresh line.
                            LoopReadToEnd(sr2, res);
                            if (config.SmtpAuthRequired)
                            {
                                if (!string.IsNullOrWhiteSpace(config.SmtpUserKey))
                                {
                                    AuthLogin(sw2, sr2, config, ref result);
                                }
                            }
                        }
                    }
                }
            }
            
            return result;
        }



        /// <summary>
        /// Username and password are each sent as Base64 of their UTF-8 bytes; for example, "user"
        /// becomes "dXNlcg==". 334 is the server's prompt and 235 is success. A mismatch sets
        /// result to 2 but does not stop the exchange, so all three lines are always sent, and
        /// result remains unchanged only if every reply matches.
        /// </summary>
        private static void AuthLogin(StreamWriter writer, StreamReader reader, SmtpConfiguration config, ref int result)
        {
            writer.WriteLine("AUTH LOGIN");
            string res = reader.ReadLine();
            log.Info(" \r\n  Response AUTH LOGIN: " + res);
            if (!CheckResponse(res, 334))
            {
                result = 2;
            }

            byte[] valueOfUserName = Encoding.UTF8.GetBytes((config.SmtpUsername));
            string userEncB64 = Convert.ToBase64String(valueOfUserName);
            writer.WriteLine(userEncB64);

            res = reader.ReadLine();
            log.Info(" \r\n  Response username: " + res);

            if (!CheckResponse(res, 334))
            {
                result = 2;
            }

            byte[] valueOfPassword = Encoding.UTF8.GetBytes((config.SmtpUserKey));
            string passwordEncB64 = Convert.ToBase64String(valueOfPassword);
            writer.WriteLine(passwordEncB64);

            res = reader.ReadLine();
            log.Info(" \r\n  Response password: " + res);

            if (!CheckResponse(res, 235))
            {
                result = 2;
            }
        }


        /// <summary>
        /// Parses the first three characters as an invariant-culture integer; for example,
        /// "250-SIZE" gives 250. A null line, a line shorter than three characters, or non-digits
        /// throws, and the exception propagates to the caller.
        /// </summary>
        private static bool CheckResponse(string response, int expectedCode)
        {
            if (Convert.ToInt32(response.Substring(0, 3), CultureInfo.InvariantCulture) == expectedCode)
            {
                return true;
            }
            return false;
        }
            
        private static void LoopReadToEnd(StreamReader reader, string firstLine)
        {
            // A multiline reply marks every line but the last with '-' after the code.
            if (firstLine.Length <= 3 || firstLine[3] != '-')
                return;
            // The loop body is empty; each check of the condition reads one line. Reading
            // continues while the fourth character is not whitespace. Example: "250-PIPELINING"
            // continues and "250 HELP" stops. A line under four characters, or end of stream,
            // throws.
            do
            {
                
            } while (!string.IsNullOrWhiteSpace(reader.ReadLine().Substring(3, 1)));
        }

        #endregion
    }
}
