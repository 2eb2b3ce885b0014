/*
 * Sends requests through SimpleRestHelper.Send and reads the whole response body into a
 * RestResponse. Each request is first prepared by a Write step, which writes any body before
 * SimpleRestHelper.Send calls GetResponse, so the body is always sent first. A failure while
 * reading the body closes the response and returns null instead of throwing. Exceptions raised
 * inside SimpleRestHelper.Send are not caught here and reach the caller.
 */
using System;
using System.IO;
using System.Net;

namespace RALLEREX.Web.PluginApplication
{	
	/// <summary>
	/// Authenticated RestHelper Class
	/// Handles REST with windows authentication
	/// </summary>
	public static partial class AuthenticatedRestHelper
	{
		public static HttpWebResponse Send(string uri, NetworkCredential credentials)
		{
            // Passes false in the same position where AuthenticatedJsonRestHelper passes its
            // forceWindowsCredentials flag.
            return Send(SimpleRestHelper.CreateHttpWebRequestInstance(uri), credentials, false);
		}
        
        public static RestResponse Send(string uri, string contentType, RequestMethod method, NetworkCredential credentials, byte[] body = null)
        {
            // This call is outside the try, so a CustomException raised for an HTTP error status
            // goes straight to the caller.
            var response = SimpleRestHelper.Send(Write(uri, contentType, method, body, credentials));
            try
            {
                // read from response stream.
                using (Stream rs = response.GetResponseStream())
                {
                    using (System.IO.MemoryStream o = new System.IO.MemoryStream())
                    {
                        byte[] buffer = new byte[1024];
                        int l;
                        do
                        {
                            // Read returns 0 at the end of the stream. For example, a 2500-byte
                            // body is read as 1024, 1024 and 452 bytes, and the next read returns
                            // 0, which ends the loop.
                            l = rs.Read(buffer, 0, 1024);
                            if (l <= 0)
                            {
                                break;
                            }

                            o.Write(buffer, 0, l);
                        }
                        while (l > 0);
                        rs.Close();
                        // An empty body becomes null rather than a zero-length array, so callers
                        // should test Body for null.
                        return new RestResponse(response, o.Length == 0 ? null : o.ToArray());
                    }
                }
            }
            catch (Exception)
            {
                // Any read error closes the response and returns null, so callers must handle a
                // null RestResponse.
                response.Close();
                return null;
            }
            
        }
		public static RestResponse Send(WebRequest request, byte[] body)
		{
            // Write has already set Content-Length and written the body by the time
            // SimpleRestHelper.Send asks for the response.
            var response = SimpleRestHelper.Send(Write(request,body));

            try
            {
                // read from response stream.
                using (Stream rs = response.GetResponseStream())
                {
                    using (System.IO.MemoryStream o = new System.IO.MemoryStream())
                    {
                        byte[] buffer = new byte[1024];
                        int l;
                        do
                        {
                            l = rs.Read(buffer, 0, 1024);
                            if (l <= 0)
                            {
                                break;
                            }

                            o.Write(buffer, 0, l);
                        }
                        while (l > 0);
                        rs.Close();
                        // Follows the same null-for-empty rule as the URI overload.
                        return new RestResponse(response, o.Length == 0 ? null : o.ToArray());
                    }
                }

            }
            catch (Exception)
            {
                response.Close();
                return null;
            }
		}

		private static WebRequest Write(WebRequest request, byte[] body)
		{
            // A null body leaves Content-Length at 0, so the request goes out with no body.
            request.ContentLength = 0;
            if (body != null)
            {
                request.ContentLength = body.Length;
                // ContentLength is assigned before WriteRequestData opens the request stream,
                // because the length cannot be changed once writing has started.
                AuthenticatedJsonRestHelper.WriteRequestData(request, body);
            }
			return request;

		}
	}
}
