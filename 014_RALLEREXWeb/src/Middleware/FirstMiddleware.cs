using log4net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace RALLEREX.Web.Middleware
{
    public class FirstMiddleware
    {
        private readonly RequestDelegate _next;


        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public FirstMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        /// <summary>
        /// Your middleware implementation; the name of the method must be Invoke or InvokeAsync and always accepts an 
        /// HttpContext as its first parameter and returns a Task.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public async Task Invoke(HttpContext context)
        {
            // Runs the rest of the pipeline first, so EndRequest sees flags set by later
            // middleware, filters or handlers.
            await _next.Invoke(context);
            EndRequest(context);
        }

        /// <summary>
        /// We re defensive enough to cover all cases
        /// </summary>
        /// <param name="context"></param>
        private void EndRequest(HttpContext context)
        {     
            // To end AJAX request if persimssion is denied 

            if (context.Items["AjaxPermissionDenied"] is  Boolean && !context.Response.HasStarted)
            {
                log.Info("AJAX request was ended as authentication failed.");
                context.Response.Clear();
                // 419 is not a standard status; clients can tell a denied background request apart
                // from a 401 or 403 this way.
                context.Response.StatusCode = 419;
            }
            
            
        }
    }





    /// <summary>
    /// Extension method used to add the middleware to the HTTP request pipeline.
    /// </summary>
    public static class FirstMiddlewareExtensions
    {
        /// <summary>
        /// Register early in the pipeline so EndRequest wraps everything after it.
        /// </summary>
        public static IApplicationBuilder UseFistMiddleware(this IApplicationBuilder builder)
        {
            return builder.UseMiddleware<FirstMiddleware>();
        }
    }
}
