/*
 * Posts a new application server logging level, carrying it both in the query string and as a
 * form-encoded body: level 3 gives LoggingLevel?level=3 and the body level=3.
 */
using System.Net;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    public class LoggingRepository : Repository
    {
        public string LoggingServiceURI { get { return RallerexUtilServiceURI + "LoggingLevel"; } }

        public void SetAppServerLoggingLevel(int level, NetworkCredential cred)
        {
            var webRequest = SimpleRestHelper.CreateHttpWebRequestInstance(string.Format(LoggingServiceURI + "?level={0}", level));
            webRequest.ContentType = "application/x-www-form-urlencoded";

            AuthenticatedJsonRestHelper.Send(webRequest, string.Format("level={0}", level), RequestMethod.POST, cred);
        }
    }
}
