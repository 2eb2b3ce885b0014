/*
 * Reaches the hub server's settings, SMTP configuration, health check, artifact exceptions, audit
 * log and web server restart. Most calls build URIs under the server resource and go through the
 * base Repository's Get or Send with the caller's credentials, while property reads use the
 * utilities service. The audit log alone bypasses Send: it builds the request itself to ask for
 * gzip, then reads the raw body and headers into an AuditLog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RALLEREX.Web.Common;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// The hub server's settings, SMTP, health check, audit log and restart.
    /// </summary>
    public class ServerRepository : Repository
    {
        private string ServerURI { get { return RallerexServiceURI + Constants.SERVER; } }

        /// <summary>
        /// All server properties (the utilities service answers without credentials).
        /// </summary>
        public List<ServerModel> List()
        {
            return Get<List<ServerModel>>(RallerexUtilServiceURI + "server/properties", null) ?? new List<ServerModel>();
        }

        public ServerModel List(string propertyName)
        {
            // Filters on the server by property name and keeps the first match, or null when none
            // matches.
            return (Get<List<ServerModel>>(RallerexUtilServiceURI + "server/properties?property_name=" + Segment(propertyName), null) ?? new List<ServerModel>()).FirstOrDefault();
        }

        public void SaveSettingServers(ServerModel setting, NetworkCredential cred)
        {
            Send(ServerURI + "/properties", setting, RequestMethod.PUT, cred);
        }

        public SMTPServer GetSmtpServer(NetworkCredential cred)
        {
            return Get<SMTPServer>(ServerURI + "/smtp", cred);
        }

        /// <summary>
        /// Returns an error message, empty when saved.
        /// </summary>
        public string SaveSmtpServer(SMTPServer server, NetworkCredential cred)
        {
            // A null reply is turned into an empty string, so callers need to test only for empty.
            return Send<string>(ServerURI + "/smtp", server, RequestMethod.PUT, cred) ?? string.Empty;
        }

        public string RemoveSmtpServer(NetworkCredential cred)
        {
            return Send<string>(ServerURI + "/smtp", null, RequestMethod.DELETE, cred) ?? string.Empty;
        }

        public string SendTestEmail(string emailTo, SMTPServer server, NetworkCredential cred)
        {
            // The recipient goes in the query string and the SMTP settings object is the request
            // body.
            return Send<string>(ServerURI + "/smtp/test?email_to=" + Segment(emailTo), server, RequestMethod.POST, cred) ?? string.Empty;
        }

        public HealthCheckResult GetHealthCheckResult(NetworkCredential cred)
        {
            return Get<HealthCheckResult>(ServerURI + "/healthcheck", cred);
        }

        public void RunHealthCheck(NetworkCredential cred)
        {
            // Starting a check only posts an empty body; the results are read separately through
            // GetHealthCheckResult.
            Send(ServerURI + "/healthcheck", string.Empty, RequestMethod.POST, cred);
        }

        public void RepairHealthCheckError(string[] recordIds, NetworkCredential cred)
        {
            Send(ServerURI + "/healthcheck/repair", recordIds, RequestMethod.POST, cred);
        }

        public void TransferObjectToNewUser(string[] recordIds, string newOwner, NetworkCredential cred)
        {
            // Unlike repair, which posts just the ids, transfer wraps them together with the new
            // owner as record_ids and owner.
            Send(ServerURI + "/healthcheck/repair/transfer", new { record_ids = recordIds, owner = newOwner }, RequestMethod.POST, cred);
        }

        public ListArtifactExceptionResult GetArtifactExceptionStatusList(NetworkCredential cred)
        {
            // The server lists the exceptions of the object types asked for.
            return Get<ListArtifactExceptionResult>(RallerexServiceURI + Constants.ARTIFACTS + "/exceptions?object_types=SNAPSHOT,SCRIPT,VIEW", cred);
        }

        /// <summary>
        /// The audit entries after the given time.
        /// </summary>
        public AuditLog GetAuditLog(NetworkCredential cred, string startTime)
        {
            // The server answers with the audit file itself, gzip-compressed when asked: its type in
            // Content-Type and its name in Content-Disposition.
            var request = (HttpWebRequest)AuthenticatedRestHelper.Write(RallerexServiceURI + Constants.AUDIT + "?" + Constants.AFTER + Segment(startTime), JSON_CONTENT_TYPE, RequestMethod.GET, null, cred);
            // Set after Write builds the request and before it is sent, since an HttpWebRequest's
            // headers cannot change once it has gone out.
            request.Headers[HttpRequestHeader.AcceptEncoding] = "gzip";
            RestResponse response = AuthenticatedRestHelper.Send(request, null);
            // Without the header the disposition is empty, so the search below fails and the
            // default name is used.
            string disposition = response.Response.Headers["Content-Disposition"] ?? string.Empty;
            int name = disposition.IndexOf("filename=", System.StringComparison.OrdinalIgnoreCase);
            return new AuditLog
            {
                data = new System.IO.MemoryStream(response.Body ?? new byte[0]),
                mime_type = response.Response.ContentType,
                file_name = name < 0 ? "audit.csv" : disposition.Substring(name + "filename=".Length).Trim('"', ' ')
            };
        }

        public void RestartWebService(NetworkCredential cred)
        {
            Send(ServerURI + "/webserver/restart", string.Empty, RequestMethod.POST, cred);
        }
    }
}
