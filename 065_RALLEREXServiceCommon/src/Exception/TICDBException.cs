/*
 * Defines the data-layer exception, which pairs a message with a DBStatusCode value and can
 * optionally wrap an inner exception. RALLEREXException turns it into a 400 response.
 */
using System;
namespace RALLEREXService.Common.Exception
{
    [Serializable]
    public class TICDBException : ApplicationException
    {
        public DBStatusCode StatusCode { get; set; }

        /// <summary>
        /// Leaves StatusCode at the enum's default value of 0.
        /// </summary>
        public TICDBException()
        {

        }

        public TICDBException(string message, DBStatusCode statusCode)
            : base(message)
        {
            StatusCode = statusCode;
        }

        public TICDBException(string message, DBStatusCode statusCode, System.Exception inner)
            : base(message, inner)
        {
            StatusCode = statusCode;
        }
    }
}
