using System;
using System.Net;
using System.Text;

namespace RALLEREX.Web.PluginApplication
{
	/// <summary>
	/// Authenticated RestHelper Class: attaching the user's credentials and building requests.
	/// </summary>
	public static partial class AuthenticatedRestHelper
	{
		/// <summary>
		/// Sends the request with the user's credentials: Basic with the user's name and password,
		/// or the process's Windows credentials when forced or when no password is known.
		/// </summary>
		public static HttpWebResponse Send(WebRequest request, NetworkCredential credentials, bool forceWindowsCredentials)
		{
			return SimpleRestHelper.Send(Authenticate(request, credentials, forceWindowsCredentials));
		}

		private static WebRequest Authenticate(WebRequest request, NetworkCredential credentials, bool forceWindowsCredentials)
		{
			if (forceWindowsCredentials || credentials == null || string.IsNullOrEmpty(credentials.Password))
			{
				request.Credentials = credentials ?? CredentialCache.DefaultNetworkCredentials;
				return request;
			}
			string userName = string.IsNullOrEmpty(credentials.Domain) ? credentials.UserName : credentials.Domain + "\\" + credentials.UserName;
			request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + credentials.Password));
			return request;
		}

		/// <summary>
		/// Builds an authenticated request with the given method and content type and writes the body.
		/// </summary>
		public static WebRequest Write(string uri, string contentType, RequestMethod method, byte[] body, NetworkCredential credentials)
		{
			var request = Write(SimpleRestHelper.CreateHttpWebRequestInstance(uri), method, credentials);
			request.ContentType = contentType;
			return Write(request, body);
		}

		/// <summary>
		/// Sets the method and the credentials of the request; the body is written afterwards.
		/// </summary>
		public static WebRequest Write(WebRequest request, RequestMethod method, NetworkCredential credentials)
		{
			request.Method = Enum.GetName(typeof(RequestMethod), method);
			return Authenticate(request, credentials, false);
		}
	}
}
