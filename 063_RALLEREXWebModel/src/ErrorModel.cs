/*
 * Pairs an HTTP status code with the exception behind it.
 */
using System;

namespace RALLEREX.Web.Model
{
    public class ErrorModel
    {
        public int HttpStatusCode { get; set; }
        public Exception Exception { get; set; }
    }
}
