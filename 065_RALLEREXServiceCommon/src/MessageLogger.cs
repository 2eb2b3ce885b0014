using log4net;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace RALLEREXService.Common
{
    /// <summary>
    /// Message logger for web service
    /// </summary>
    public class MessageLogger : IDispatchMessageInspector
    {
        /// <summary>
        /// the logger for class            
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// log the message when request come in.
        /// </summary>
        /// <param name="request">The request data</param>
        /// <param name="channel">The client channel </param>
        /// <param name="instanceContext">The instance context</param>
        /// <returns>Return the url</returns>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            // The operation context is stored in the logical call context so that code which does
            // not run on the WCF thread can still reach it.
            CallContext.LogicalSetData("CURRENT_OPERATION_CONTEXT", OperationContext.Current);

            Uri url = request.Headers.To;

            bool hasBodyStream = false;
            // This indexer throws KeyNotFoundException when the message has no HTTP property, so
            // the null check that follows never sees that case.
            HttpRequestMessageProperty httpReqPro = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
            if (httpReqPro != null)
            {
                if (string.Equals("POST", httpReqPro.Method, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals("PUT", httpReqPro.Method, StringComparison.OrdinalIgnoreCase))
                {
                    //there is only POST and PUT will transfer json data in body.
                    hasBodyStream = true;
                }
            }

            // MessageToString replaces the request, because reading a WCF message uses it up. This
            // call must therefore happen before the service receives the request.
            string body = this.MessageToString(ref request);
            if (hasBodyStream)
            {
                // A body is masked if it has any JSON key containing "password" or "pwd", or if
                // the path matches a sensitive endpoint. Bodies of GET and DELETE requests are
                // never masked.
                if (this.ContainsSensitiveInfo(body) || this.FilterUrls(url.AbsolutePath))
                {
                    body = "**************************";
                }
            }
            log.Info("Coming request: " + url.OriginalString + " with params in body: " + body);
            return url;
        }

        private bool ContainsSensitiveInfo(string message)
        {
            // This matches any quoted name containing "password" or "pwd" that is followed by a
            // colon, so keys such as "newPassword" are also masked.
            string Password = @"(\"".*?password.*?\""|\"".*?pwd.*?\"")\s*?:";
            return Regex.IsMatch(message, Password, RegexOptions.IgnoreCase);
        }

        private bool FilterUrls(string requestUrl)
        {
            // Each pattern is anchored at the end of the path. For example, /users matches, but
            // /users/5 does not.
            string[] sensitiveurls = {
                @"users$",
                @"users/.+/password/change$",
                @"licenses$"
            };
            foreach (var sensitiveurl in sensitiveurls)
            {
                if (Regex.IsMatch(requestUrl, sensitiveurl, RegexOptions.IgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Empty implementation.
        /// </summary>
        /// <param name="reply">Parameter not used.</param>
        /// <param name="correlationState">Parameter not used.</param>
        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // we may need BeforeSendReply if the responses should be logged
        }


        /// <summary>
        /// Print out the message in string format
        /// </summary>
        /// <param name="message">The message which contain the request </param>
        /// <returns>The request in string format</returns>
        private string MessageToString(ref Message message)
        {
            if (message.IsEmpty)
            {
                return "";
            }

            WebContentFormat messageFormat = this.GetMessageContentFormat(message);
            
            // for raw format, the stream will contains the whole uploading binary file content which will be
            // a very long text in the log
            // The bodyformat set in all interface is WebContentFormat.Json by default
            // we need to return at here if messageFormat is WebContentFormat.Raw
            // No need to processing the message if in raw format
            if(messageFormat == WebContentFormat.Raw)
            {
                // Raw bodies are not read, so the original message stays usable and is not
                // replaced.
                return "The content is in raw format, NOT print it.";
            }
            //Besides raw, we assume the message is in json  or xml format.
            MemoryStream stream = new MemoryStream();
            XmlDictionaryWriter xdw = null;
            // Default is written as XML. Any format other than Xml, Json or Raw would leave xdw
            // null.
            switch (messageFormat)
            {
                case WebContentFormat.Default:
                case WebContentFormat.Xml:
                    // Body is in XML format
                    xdw = XmlDictionaryWriter.CreateTextWriter(stream);
                    break;
                case WebContentFormat.Json:
                    // Body is in JSON format
                    xdw = JsonReaderWriterFactory.CreateJsonWriter(stream);
                    break;
            }

            message.WriteMessage(xdw);
            xdw.Flush();
            string messageBody = Encoding.UTF8.GetString(stream.ToArray());
            // The stream is rewound so that the rebuilt message is read from the same bytes that
            // were logged.
            stream.Position = 0;
            XmlDictionaryReader xdr;
            if (messageFormat == WebContentFormat.Json)
            {
                xdr = JsonReaderWriterFactory.CreateJsonReader(stream, XmlDictionaryReaderQuotas.Max);
            }
            else
            {
                xdr = XmlDictionaryReader.CreateTextReader(stream, XmlDictionaryReaderQuotas.Max);
            }

            // Copying the properties keeps the HTTP and body-format properties on the new message.
            // The new message is made from the body alone, which every WCF runtime reads (Mono's
            // cannot read a body-only message back as a whole envelope).
            // A SOAP message (the automation service) is written and read back as its whole envelope.
            Message newMessage;
            if (message.Version.Envelope != EnvelopeVersion.None)
            {
                // int.MaxValue means header size is not limited.
                newMessage = Message.CreateMessage(xdr, int.MaxValue, message.Version);
            }
            else
            {
                newMessage = Message.CreateMessage(message.Version, message.Headers.Action, xdr);
                newMessage.Headers.CopyHeadersFrom(message);
            }
            newMessage.Properties.CopyProperties(message.Properties);
            message = newMessage;
            
            return messageBody;
        }

        /// <summary>
        /// Get the message's content format
        /// </summary>
        /// <param name="message">The message which contain the request</param>
        /// <returns>The format of the message</returns>
        private WebContentFormat GetMessageContentFormat(Message message)
        {
            // If the message has no body-format property, it is treated as XML.
            WebContentFormat format = WebContentFormat.Default;
            if (message.Properties.ContainsKey(WebBodyFormatMessageProperty.Name))
            {
                format = ((WebBodyFormatMessageProperty)message.Properties[WebBodyFormatMessageProperty.Name]).Format;
            }
            return format;
        }
    }
}
