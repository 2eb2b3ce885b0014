/*
 * Pairs an HTTP response with its buffered body bytes. AuthenticatedRestHelper passes null here
 * when the body was empty.
 */
using System.Net;

namespace RALLEREX.Web.PluginApplication
{

    /// <summary>
    /// RestResponse - wrapper for REST response
    /// </summary>
	public class RestResponse
	{
		public HttpWebResponse Response { get; protected set; }
		public byte[] Body { get; protected set; }
		public RestResponse(HttpWebResponse response, byte[] body)
		{
			Response = response;
			Body = body;
		}
    }
}
