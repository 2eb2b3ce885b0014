/*
 * Turns exceptions from calls to the app server into messages for the user and into the error text
 * of a login result. HandleException and IsUnauthorizedException read the HTTP response carried by
 * a WebException, or a CustomException's status code. HandleWebException handles login failures
 * whose CustomException wraps a WebException, and it sends 500 responses through phrase matching
 * on the status description. When that description points to a lost connection, local Windows
 * services are queried to choose a more specific message.
 */
using System;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Model;
using RALLEREX.Web.Resources;

namespace RALLEREX.Web.Common
{
    public class ExceptionHandler
    {
         /// <summary>
         /// Only an exception whose type is exactly WebException is inspected, so subclasses fall
         /// through to their own Message. When there is a response, the server's status description
         /// is returned; when there is none, only a connect failure is mapped to the unavailable
         /// resource text.
         /// </summary>
         public static string HandleException(Exception ex)
        {
            if (ex.GetType() == typeof(WebException))
            {
                WebException webException = (WebException)ex;
                if (webException.Response != null)
                {
                    var httpWebResponse = (HttpWebResponse)webException.Response;
                    return httpWebResponse.StatusDescription;
                }
                if (webException.Status == WebExceptionStatus.ConnectFailure)
                    return Resources.Resources.ToadUnavailable;
            }
            return ex.Message;
        }

        /// <summary>
        /// Returns true only for an HTTP 401, read from a CustomException's StatusCode or from a
        /// WebException's response; a WebException without a response, and any other exception
        /// type, gives false.
        /// </summary>
        public static bool IsUnauthorizedException(Exception exception)
        {
            bool isAuthorized = false;
            if (exception is CustomException)
            {
                if (((CustomException)exception).StatusCode == HttpStatusCode.Unauthorized)
                {
                    isAuthorized = true;
                }
            }
            else if (exception is WebException)
            {
                var response = (HttpWebResponse)((WebException)exception).Response;
                if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    isAuthorized = true;
                }
            }
            return isAuthorized;
        }

        /// <summary>
        /// Needs ce.InnerException to be a WebException, since it is cast without a check. A 500
        /// goes to phrase matching and a 401 becomes the invalid-credentials text; anything else,
        /// including no response at all, becomes prefix plus the CustomException's message.
        /// </summary>
        public static void HandleWebException(LoginResultModel result, CustomException ce, string prefix)
        {
            var exception = (WebException)ce.InnerException;
            var response = (HttpWebResponse)exception.Response;

            if (response != null && response.StatusCode == HttpStatusCode.InternalServerError)
                HandleInternalServerError(response.StatusDescription, result, ce, prefix);
            else if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                result.ErrorMessage = prefix + Resources.Resources.InvalidUsernamePassword;
            else
                result.ErrorMessage = prefix + ce.Message;
        }

        /// <summary>
        /// The checks run in order and the first match wins; Contains is case-sensitive, which is
        /// why the credential phrases appear in both capitalizations. Credential phrases give the
        /// prefixed invalid-credentials text, connection phrases give a service-based message
        /// without the prefix, and a description containing "license" or "User" is shown unchanged.
        /// </summary>
        private static void HandleInternalServerError(string description, LoginResultModel result, CustomException ce, string prefix)
        {
            if (description.Contains("unknown user name or bad password") ||
                description.Contains("Unknown user name or bad password") ||
                description.Contains("unknown username or bad password") ||
                description.Contains("Unknown username or bad password") ||
                description.Contains("The username or password is incorrect") ||
                description.Contains("is not registered on the Toad Intelligence Central server"))
            {
                result.ErrorMessage = prefix + Resources.Resources.InvalidUsernamePassword;
            }
            else if (description.Contains("Unable to connect to any of the specified MySQL hosts") ||
                     description.Contains("Reading from the stream has failed"))
            {
                result.ErrorMessage = GetMoreAccurateErrorMessage();                   
            }
            else if (description.Contains("license") || description.Contains("User"))
                result.ErrorMessage = description;
            else
                result.ErrorMessage = prefix + ce.Message;
        }

        /// <summary>
        /// Queries three Windows services in a chain and reports on the first one that is not
        /// running; each later service is queried only when the one before it is running. If all
        /// three run, the generic unavailable text is kept, and the finally block closes whichever
        /// controllers were created.
        /// </summary>
        private static string GetMoreAccurateErrorMessage()
        {
            string errorMessage = Resources.Resources.ToadUnavailable;
            ServiceController biServiceController = null, proServiceController = null, serviceController = null;
            try
            {
                biServiceController = new ServiceController("ToadBIAppServer");
                if (!biServiceController.Status.Equals(ServiceControllerStatus.Running))
                {
                    errorMessage = Resources.Resources.ToadUnavailable;
                } else {
                    proServiceController = new ServiceController("ToadIntelligenceCentralProxy");
                    if (!proServiceController.Status.Equals(ServiceControllerStatus.Running))
                    {
                       errorMessage = "Unable to connect to any of the specified MySQL hosts. Check to make sure Toad Optimization Server is running.";
                    } else {
                        serviceController = new ServiceController("ToadIntelligenceCentral");
                        if (!serviceController.Status.Equals(ServiceControllerStatus.Running)) {
                            errorMessage = "Unable to register and login. Check to make sure the Toad Database Services are running.";
                        }
                    }
                }           
            } catch (Exception e) when (e is InvalidOperationException || e is PlatformNotSupportedException) {
                // A service that is not installed, or a host without Windows services, leaves the
                // generic unavailable message.
            } finally {
                if (serviceController != null) {
                    serviceController.Close();
                }
                if (proServiceController != null) {
                    proServiceController.Close();
                }
                if (biServiceController != null) {
                    biServiceController.Close();
                }
            }
            return errorMessage;
        }

    }
}
