/*
 * Defines the service's HTTP-facing exception, which carries an HttpStatusCode next to the
 * message. It can wrap any exception with a status the caller chooses, or wrap a TICDBException
 * and report it as a client error.
 */
using System;
using System.Net;

namespace RALLEREXService.Common.Exception
{
    [Serializable]
    public class RALLEREXException : ApplicationException
    {
        public HttpStatusCode StatusCode { get; set; }

        public RALLEREXException()
        {
        }

        public RALLEREXException(string message, HttpStatusCode statusCode)
            : base(message)
        {
            StatusCode = statusCode;
        }

        public RALLEREXException(string message, HttpStatusCode statusCode, System.Exception inner)
            : base(message, inner)
        {
            StatusCode = statusCode;
        }

        /// <summary>
        /// Wrapping a TICDBException always sets BadRequest (400); the inner exception's own
        /// DBStatusCode is not read or mapped.
        /// </summary>
        public RALLEREXException(string message, TICDBException inner)
            : base(message, inner)
        {
            StatusCode = HttpStatusCode.BadRequest;
        }
    }
}
