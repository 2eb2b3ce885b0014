/*
 * Wraps an HTTP response together with either a parsed JSON token or raw bytes. Each constructor
 * fills only one of Body and BinaryContent and leaves the other null.
 */
using System.Net;

using Newtonsoft.Json.Linq;

namespace RALLEREX.Web.PluginApplication
{

    /// <summary>
    /// JsonResponse - wrapper for WebResponse results
    /// </summary>
	public class JsonResponse
	{
		public HttpWebResponse Response { get; protected set; }
		public JToken Body { get; protected set; }
		public byte[] BinaryContent { get; protected set; }
		public JsonResponse(HttpWebResponse response, JToken j)
		{
			Response = response;
			Body = j;
		}
		public JsonResponse(HttpWebResponse response, byte[] b)
		{
			Response = response;
			BinaryContent = b;
		}
    }
}
