using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace RALLEREX.Web.PluginApplication
{
	/// <summary>
	/// Handles Json REST with windows authentication: writing authenticated bodies.
	/// </summary>
	public static partial class AuthenticatedJsonRestHelper
	{
		private static WebRequest Write(WebRequest request, JObject body, NetworkCredential credentials)
		{
			return Write(request, body, RequestMethod.POST, credentials);
		}

		private static WebRequest Write(WebRequest request, JObject body, RequestMethod method, NetworkCredential credentials)
		{
			return Write(AuthenticatedRestHelper.Write(request, method, credentials), body);
		}

		private static WebRequest Write(WebRequest request, string body, RequestMethod method, NetworkCredential credentials)
		{
			AuthenticatedRestHelper.Write(request, method, credentials);
			// A content type the caller set (e.g. a form body) is kept.
			if (string.IsNullOrEmpty(request.ContentType))
			{
				request.ContentType = MIME_TYPE + "; charset=utf-8";
			}
			var postData = new UTF8Encoding().GetBytes(body ?? string.Empty);
			request.ContentLength = postData.Length;
			WriteRequestData(request, postData);
			return request;
		}
	}
}
