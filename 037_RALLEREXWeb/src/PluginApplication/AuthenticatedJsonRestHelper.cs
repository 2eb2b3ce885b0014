using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace RALLEREX.Web.PluginApplication
{
	/// <summary>
	/// Handles Json REST with windows authentication
	/// </summary>
	public static partial class AuthenticatedJsonRestHelper
	{
		public static string MIME_TYPE = "application/json";

		#region Parse
		/// <summary>
		/// Parses the specified request.
		/// </summary>
		/// <param name="response">The response.</param>
		/// <returns></returns>
		private static JsonResponse Parse(HttpWebResponse response)
		{
			string responseString;
			JsonResponse jsonResponse;
			// Any status of 400 or above gets a wrapper with no body at all, and the response
			// stream is not read.
			if (response.StatusCode < HttpStatusCode.BadRequest)
			{
				//if he response is a json then parse it to a json object
				if (Equals(response.ContentType, "application/json; charset=utf-8"))
				{
					using (var responseStream = response.GetResponseStream())
					{
						using (var sr = new StreamReader(responseStream))
						{
							responseString = sr.ReadToEnd();
						}
						// JObject.Parse throws if the top-level JSON is an array or a primitive,
						// even though Body is typed as JToken.
						jsonResponse =  new JsonResponse(response, JObject.Parse(responseString));
					}
						
				}
				//ok, just read the bytes
				else
				{
					// The raw bytes are copied into memory, so an empty body yields an empty
					// array, not null.
					var responseStream = response.GetResponseStream();
					var ms = new MemoryStream();
					// ReSharper disable PossibleNullReferenceException
					responseStream.CopyTo(ms);
					// ReSharper restore PossibleNullReferenceException
					responseStream.Close();

					return new JsonResponse(response, ms.ToArray());
				}
			}
			else
			{
				return new JsonResponse(response, (byte[])null);
			}
			return jsonResponse;
		}
		#endregion

		#region Method: Send

		#region Method: Send(request)
        /// <summary>
        /// Sends the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
		public static JsonResponse Send(WebRequest request)
		{
			// Error statuses normally surface as an exception from SimpleRestHelper.Send, so the
			// error branch of Parse is only reached if a failing response is returned rather than
			// thrown.
			var response = SimpleRestHelper.Send(request);
			return Parse(response);
		}
        /// <summary>
        /// Sends the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <returns></returns>
		public static JsonResponse Send(string uri)
		{
			// CreateHttpWebRequestInstance returns null for a URI that fails validation, so the
			// call below then fails on a null request.
			var request = SimpleRestHelper.CreateHttpWebRequestInstance(uri);
			var response = Send(request);
			return response;
		}
		#endregion 

		#region Method: Send(request, credentials)
        /// <summary>
        /// Sends the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
		public static JsonResponse Send(WebRequest request, NetworkCredential credentials)
		{
            // Passing false means the given credentials are used without forcing Windows
            // authentication.
            var response = Parse(AuthenticatedRestHelper.Send(request, credentials, false));
        
			return response;
		}

        /// <summary>
        /// Sends the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
		public static JsonResponse Send(string uri, NetworkCredential credentials)
		{
			var request = SimpleRestHelper.CreateHttpWebRequestInstance(uri);
			var response = Send(request, credentials);
			return response;
		}

        /// <summary>
        /// Sends the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="credentials">The credentials.</param>
        /// <param name="forceWindowsCredentials">set to true to force windows authentication</param>
        /// <returns></returns>
        public static JsonResponse Send(string uri, NetworkCredential credentials, bool forceWindowsCredentials)
        {
            // Both branches build the request the same way; the only difference is the force flag
            // passed to AuthenticatedRestHelper.Send.
            if (!forceWindowsCredentials)
            {
                var request = SimpleRestHelper.CreateHttpWebRequestInstance(uri);
                var response = Send(request, credentials);
                return response;
            }
            else
            {
                var request = SimpleRestHelper.CreateHttpWebRequestInstance(uri);
                var response = Parse( AuthenticatedRestHelper.Send(request, credentials ,forceWindowsCredentials));
                return response;
            }
        }

		#endregion

		#endregion

		#region Method: Write

		/// <summary>
		/// Writes the specified request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="body">The body.</param>
		/// <returns></returns>
		private static WebRequest Write(WebRequest request, JObject body)
		{
			// The charset here matches the exact content type string that Parse checks for on
			// responses.
			request.ContentType ="application/json; charset=utf-8";
			// The byte count is taken from the encoded bytes, not the string length, so multi-byte
			// characters get a correct ContentLength.
			var postData = new UTF8Encoding().GetBytes(body.ToString());
			// ContentLength must be set before the request stream is opened, or the write fails.
			request.ContentLength = postData.Length;

			//write the bytes to the sttream
			// ReSharper disable LocalizableElement
			WriteRequestData(request, postData);

			return request;
		}
        /// <summary>
        /// Writes the request data.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="data">The data.</param>
		public static void WriteRequestData(this WebRequest request, byte[] data)
		{
			// The request stream must be disposed before GetResponse is called, which the using
			// block ensures.
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(data, 0, data.Length);
			}
		}
        // ReSharper restore LocalizableElement
		#endregion

		#region Method: Send.Post

		#region Method: Send.Post(request.body,credentials)
        /// <summary>
        /// Sends the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="body">The body.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
		public static JsonResponse Send(WebRequest request, JObject body, NetworkCredential credentials)
		{
			// The credentials go to Write, and the request is then sent through the
			// unauthenticated Send(request) overload.
			var response = Send(Write(request, body, credentials));
			return response;
		}
        /// <summary>
        /// Sends the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="body">The body.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
		public static JsonResponse Send(string uri, JObject body, NetworkCredential credentials)
		{
			var request = SimpleRestHelper.CreateHttpWebRequestInstance(uri);
			var response = Send(request, body, credentials);
			return response;
		}
		#endregion

		#region Method: Send.Post(request,body, method, credentials)
        /// <summary>
        /// Sends the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="body">The body.</param>
        /// <param name="method">The method.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
        public static JsonResponse Send(WebRequest request, JObject body, RequestMethod method, NetworkCredential credentials)
		{
			// Method and credentials are applied inside Write before the body is written.
			var response = Send(Write(request, body, method, credentials));
			return response;
		}
        /// <summary>
        /// Sends the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="body">The body.</param>
        /// <param name="method">The method.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
		public static JsonResponse Send(string uri, JObject body, RequestMethod method, NetworkCredential credentials)
		{
			var request = SimpleRestHelper.CreateHttpWebRequestInstance(uri);
			var response = Send(request, body, method, credentials);
			return response;
		}
		#endregion

		#region Method: Send.Post(request,body, method, credentials)
        /// <summary>
        /// Sends the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="body">The body.</param>
        /// <param name="method">The method.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
        public static JsonResponse Send(WebRequest request, string body, RequestMethod method, NetworkCredential credentials)
		{
			// The raw string body is passed to Write as it stands, without any JSON validation.
			var response = Send(Write(request, body, method, credentials));
			return response;
		}
        /// <summary>
        /// Sends the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="body">The body.</param>
        /// <param name="method">The method.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
		public static JsonResponse Send(string uri, string body, RequestMethod method, NetworkCredential credentials)
		{
			var request = SimpleRestHelper.CreateHttpWebRequestInstance(uri);
			var response = Send(request, body, method, credentials);
			return response;
		}
		#endregion
		#endregion
	}
}
