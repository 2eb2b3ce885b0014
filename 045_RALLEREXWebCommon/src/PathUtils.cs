using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;

namespace RALLEREX.Web.Common
{
    public static class PathUtils
    {
        /// <summary>
        /// Constructs fully qualified URI string of the application. It begins with the URI scheme
        /// (such as "http://" or "https://" followed by hostname, port and request path till the
        /// application. It ends with the "/" (Trailing slash).
        /// </summary>
        /// <param name="request">HTTP Request sent to the application</param>
        /// <returns>Fully qualified URI string of the application</returns>
        public static string FullyQualifiedApplicationPath(HttpRequest request)
        {
            string appPath = UriHelper.BuildAbsolute(request.Scheme, request.Host, request.PathBase);
            if(!appPath.EndsWith("/"))
            {
                appPath = string.Concat(appPath, "/");
            }
            return appPath;
        }
    }
}
