/*
 * Holds the shared helpers the service classes use to report failures and to normalise domain
 * names. The error helpers write a status code and description onto the outgoing WCF response and
 * log through log4net. Because of that, they have to run inside a web operation.
 */
using System;
using log4net;
using System.ServiceModel.Web;
using RALLEREXService.Common.Exception;
using System.Net;
using RALLEREXService.Entity.ActiveDirectory;
using static RALLEREXService.IBLL.BLLAccess;

namespace RALLEREXActiveDirectoryService
{
    public static class Utils
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        internal static readonly string TICADServiceSecret = "TICADSERVICE_SECRET";

        public static void HandleError(string errorMessage, HttpStatusCode statusCode)
        {
            OutgoingWebResponseContext context = WebOperationContext.Current.OutgoingResponse;
            // The message becomes the status description as given, without the line-break handling
            // applied in the helpers below.
            context.StatusCode = statusCode;
            context.StatusDescription = errorMessage;

            log.Error(errorMessage);
        }

        public static void HandleRALLEREXException(RALLEREXException ex)
        {
            OutgoingWebResponseContext context = WebOperationContext.Current.OutgoingResponse;
            context.StatusCode = ex.StatusCode;
            // An HTTP status description has to stay on one line. Trailing CR and LF are cut
            // first, then any inner line break is written as a backslash followed by n or r. A
            // message ending in a newline loses that newline, while an inner newline stays visible
            // as text.
            context.StatusDescription = ex.Message.TrimEnd(new char[] { '\r', '\n' }).Replace("\n", "\\n").Replace("\r", "\\r");
            log.Error(ex.Message, ex);
        }

        /// <summary>
        /// Any non-RALLEREX exception is reported as 500 using its message, with line breaks treated as above.
        /// </summary>
        public static void HandleException(Exception e)
        {
            OutgoingWebResponseContext context = WebOperationContext.Current.OutgoingResponse;
            context.StatusCode = HttpStatusCode.InternalServerError;
            context.StatusDescription = e.Message.TrimEnd(new char[] { '\r', '\n' }).Replace("\n", "\\n").Replace("\r", "\\r");
            log.Error(e.Message, e);
        }

        public static string GetStoredDomainName(string domainName)
        {
            // The StoredDomainName is always a lower case string
            return (!string.IsNullOrEmpty(domainName)) ? domainName.ToLower() : domainName;
        }
    }
}
