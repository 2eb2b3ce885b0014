/*
 * Builds validated HTTP requests and sends them, logging each call's start, end and elapsed time.
 * CreateHttpWebRequestInstance and its long-timeout variant return null when the URI fails the
 * Utils.PathValidRegex check. When the server answers with an error status, Send takes the status
 * description as the message, replaces it for 401, and throws a CustomException. For
 * connection-failure messages, it first refines the wording by checking whether three Windows
 * services are running, one after another.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.ServiceProcess;
using System.Text.RegularExpressions;

using log4net;

using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Common;

namespace RALLEREX.Web.PluginApplication
{   
	/// <summary>
	/// RestHelper Class
	/// this class simplifies Http web requests with out authentication.
	/// </summary>
	public static class SimpleRestHelper
	{
        /// <summary>
        /// The logger is named after the declaring type and shared by every call.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region Method: Send
		/// <summary>
		/// Sends the specified request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns></returns>
		public static HttpWebResponse Send(WebRequest request)
		{
		    // The URI is read before the try so the catch block can log it.
		    string uri = request.RequestUri.ToString();
		    try
		    {
		        log.Info("Start Request[" + uri + "]");

		        Stopwatch watch = Stopwatch.StartNew();
		        // GetResponse throws WebException both for error statuses and for transport
		        // failures. On success, the returned response belongs to the caller, who must
		        // close it.
		        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                watch.Stop();

		        log.Info("End Request[" + uri + "] execution time: " + DiagnosticsUtils.getElapsedTime(watch));
                return response;
		        
		    }
		    catch (WebException ex)
		    {
                log.Error("REST API Error: " + uri);

		        var errorResponse = (HttpWebResponse) ex.Response;

			    // ex.Response is null when no response arrived, for example on a refused
			    // connection or a timeout. In that case the original exception is rethrown
			    // unchanged.
			    if (errorResponse == null)
                {
                    throw;
                }
			    string errorMsg = errorResponse.StatusDescription;
                if (errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    errorMsg = "You are not authorized to do the operation.";
                }        
                
                errorMsg = GetMoreAccurateErrorMessage(errorMsg);
                // The status code is kept so callers can branch on it, and the WebException is
                // kept as the inner exception.
                throw new CustomException(errorResponse.StatusCode, errorMsg, ex);

            }
		}

        
        private static string GetMoreAccurateErrorMessage(string message){
            string updatedMessage = message;

            // Only messages that contain one of these three phrases trigger the service checks.
            // Any other message, such as a 401 text, is returned unchanged.
            if (message.Contains("Unable to connect to the remote server") || message.Contains("Reading from the stream has failed") || message.Contains("Unable to connect to any of the specified MySQL hosts"))
            {
                ServiceController toadAppServiceController = null;
                ServiceController toadIntelligenceCentralProxyServiceController = null;
                ServiceController toadIntelligenceCentralController = null;

                try
                {
                    toadAppServiceController = new ServiceController("ToadBIAppServer");
                    // The checks form a chain: the next service is queried only when the previous
                    // one is running. The first stopped service decides the message, and if all
                    // three are running the message stays as it was.
                    if (!toadAppServiceController.Status.Equals(ServiceControllerStatus.Running))
                    {
                        updatedMessage = "Toad Application Server ( Toad Intelligence Central ) is not available.";
                    }
                    else
                    {
                        toadIntelligenceCentralProxyServiceController = new ServiceController("ToadIntelligenceCentralProxy");
                        if (!toadIntelligenceCentralProxyServiceController.Status.Equals(ServiceControllerStatus.Running))
                        {
                            updatedMessage = "Unable to connect to any of the specified MySQL hosts. Check to make sure Toad Optimization Server is running.";
                        }
                        else
                        {
                            toadIntelligenceCentralController = new ServiceController("ToadIntelligenceCentral");
                            if (!toadIntelligenceCentralController.Status.Equals(ServiceControllerStatus.Running))
                            {
                                updatedMessage = "Check to make sure the Toad Database Services are running.";
                            }
                        }
                    }
                }
                catch (Exception e) when (e is InvalidOperationException || e is PlatformNotSupportedException)
                {
                    // A service that is not installed, or a host without Windows services, leaves the message as it is.
                }
                finally
                {
                    // Each controller is disposed only if it was created, because the chain may
                    // stop early or throw before later ones exist.
                    if(toadIntelligenceCentralController != null)
                        toadIntelligenceCentralController.Dispose();
                    if(toadIntelligenceCentralProxyServiceController != null)
                        toadIntelligenceCentralProxyServiceController.Dispose();
                    if(toadAppServiceController != null)
                        toadAppServiceController.Dispose();
                }
            }
            return updatedMessage;
        }
		/// <summary>
		/// Sends the specified URI.
		/// </summary>
		/// <param name="uri">The URI.</param>
		/// <param name="method">The method.</param>
		/// <returns></returns>
		public static HttpWebResponse Send(string uri, RequestMethod method)
		{
			var request = CreateHttpWebRequestInstance(uri);
			// Enum.GetName gives the member name, so RequestMethod.GET becomes "GET", which is
			// used as the HTTP verb.
			request.Method = Enum.GetName(typeof(RequestMethod), method);
			var response = Send(request);
			return response;
		}
		/// <summary>
		/// Sends the specified URI.
		/// </summary>
		/// <param name="uri">The URI.</param>
		/// <returns></returns>
		public static HttpWebResponse Send(string uri)
		{
			// A request with no method given is sent as GET.
			return Send(uri, RequestMethod.GET);
		}

        #region Method:CreateHttpWebRequestInstance

        /// <summary>
        /// Validates and Creates Http Web Request Instance
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <returns></returns>
        public static WebRequest CreateHttpWebRequestInstance(string uri)
		{
			string newUri = uri;

			// An invalid URI produces no request at all, and the caller receives null rather than
			// an exception.
			bool validUri = Regex.IsMatch(newUri, Utils.PathValidRegex);

			if (validUri)
			{
				var request = (HttpWebRequest)WebRequest.Create(newUri);
					
				request.Timeout = 1800000;//Setting timeout to 30 minutes
				// Timeout limits the wait for GetResponse and GetRequestStream, and
				// ReadWriteTimeout limits each stream read or write. Both are in milliseconds.
				request.ReadWriteTimeout = 1800000;
					

				return request;
			}
			return null;
		}

        //used for long running stored procedure
        public static WebRequest CreateHttpWebRequestInstanceForLongTimeout(string uri)
        {
            string newUri = uri;

            bool validUri = Regex.IsMatch(newUri, Utils.PathValidRegex);

            if (validUri)
            {
                var request = (HttpWebRequest)WebRequest.Create(newUri);

                // This is identical to CreateHttpWebRequestInstance except that both limits are
                // 7200000 ms instead of 1800000 ms.
                request.Timeout = 7200000;//Setting timeout to 2 hours
                request.ReadWriteTimeout = 7200000;


                return request;
            }
            return null;
        }

        #endregion

		#endregion
    }
}
