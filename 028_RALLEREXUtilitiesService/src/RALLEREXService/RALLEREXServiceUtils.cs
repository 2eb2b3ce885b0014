using System;
using System.Net;
using System.ServiceModel.Web;
using log4net;
using RALLEREXService.Common.Exception;

namespace RALLEREXService
{
    /// <summary>
    /// Turns the errors of a REST operation into the HTTP status and status description of its
    /// answer, and logs them.
    /// </summary>
    public static class RALLEREXServiceUtils
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static void HandleError(string errorMessage, HttpStatusCode statusCode)
        {
            OutgoingWebResponseContext context = WebOperationContext.Current.OutgoingResponse;
            context.StatusCode = statusCode;
            context.StatusDescription = ToStatusDescription(errorMessage);
            log.Error(errorMessage);
        }

        public static void HandleRALLEREXException(RALLEREXException ex)
        {
            OutgoingWebResponseContext context = WebOperationContext.Current.OutgoingResponse;
            context.StatusCode = ex.StatusCode;
            context.StatusDescription = ToStatusDescription(ex.Message);
            if (ex.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Asks the client for its user name and password (HTTP Basic).
                context.Headers[HttpResponseHeader.WwwAuthenticate] = "Basic realm=\"hub\"";
            }
            log.Error(ex.Message, ex);
        }

        /// <summary>
        /// A RALLEREXException keeps its own status; anything else is a 500.
        /// </summary>
        public static void HandleException(Exception e)
        {
            if (e is RALLEREXException rallerexException)
            {
                HandleRALLEREXException(rallerexException);
                return;
            }

            OutgoingWebResponseContext context = WebOperationContext.Current.OutgoingResponse;
            context.StatusCode = HttpStatusCode.InternalServerError;
            context.StatusDescription = ToStatusDescription(e.Message);
            log.Error(e.Message, e);
        }

        /// <summary>
        /// The description goes into the HTTP status line, so line breaks are escaped.
        /// </summary>
        private static string ToStatusDescription(string message)
        {
            return (message ?? string.Empty).TrimEnd('\r', '\n').Replace("\n", "\\n").Replace("\r", "\\r");
        }
    }
}
