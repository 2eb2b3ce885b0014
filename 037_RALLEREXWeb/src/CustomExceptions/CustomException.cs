using System;
using System.Net;

namespace RALLEREX.Web.CustomExceptions
{
    /// <summary>
    /// An error reply of the app server: its HTTP status and the message to show.
    /// </summary>
    public class CustomException : Exception
    {
        public HttpStatusCode StatusCode { get; private set; }

        public CustomException(HttpStatusCode statusCode, string message, Exception innerException)
            : base(message, innerException)
        {
            StatusCode = statusCode;
        }
    }
}
