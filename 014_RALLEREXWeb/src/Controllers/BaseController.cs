/*
 * Runs before every action of the authorized controllers that derive from it. It reads the
 * signed-in user from the session key "USER", copies the name, role and password into public
 * fields and ViewBag, and builds the NetworkCredential that derived actions pass to repositories.
 * For AJAX requests it also reloads role, email and full name from the user repository and writes
 * them back to the session. Any failure during this setup signs the user out and redirects to the
 * login page. The remaining helpers set a download-finished cookie, serve self-deleting CSV temp
 * files and turn connection errors into service-status messages.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Extensions;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using System;
using System.IO;
using System.Net;
using log4net;

namespace RALLEREX.Web.Controllers
{
    [Authorize]
    public class BaseController : Controller
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected const string FILE_DOWNLOAD_COOKIE_NAME = "fileDownload";

        /// <summary>
        /// These fields are filled on each request by InitializeUserData and stay null when the
        /// session holds no user, so derived actions test Credential for null (as
        /// DomainController.Index does).
        /// </summary>
        public string UserName;
        public string Pwd;
        public string LoginedUserRole;
        public NetworkCredential Credential;

        /// <summary>
        /// Each controller instance creates its own repositories.
        /// </summary>
        public Repository.Repository _repository = new Repository.Repository();
        public UserRepository _userRepository = new UserRepository();

        /// <summary>
        /// The comparison is exact and case-sensitive, so a role of "admin" does not count.
        /// </summary>
        public bool IsAdminLogin => "ADMIN".Equals(LoginedUserRole);

        private void InitializeUserData(UserInfo loginUserInfo)
        {
            // The chained assignment sets both the ViewBag entry that views read and the UserName
            // field used for credentials and logging.
            ViewBag.UserName = UserName = loginUserInfo.User_Name;
            ViewBag.LoggedinUser = loginUserInfo.TruncatedUserName;
            ViewBag.UserFirstName = loginUserInfo.FirstName;
            Pwd = loginUserInfo.Password;
            LoginedUserRole = loginUserInfo.Role;
            // This runs last because it needs both UserName and Pwd; an empty Win_Domain yields a
            // credential with no domain.
            Credential = GetUserCredential(UserName, Pwd, loginUserInfo.Win_Domain);
        }

        public static NetworkCredential GetUserCredential(string userName, string password)
        {
            // The user name is lower-cased; a null userName throws NullReferenceException.
            return new NetworkCredential(userName.ToLower(), password);
        }

        public static NetworkCredential GetUserCredential(string userName, string password, string winDomain)
        {
            // For example, ("Bob","p","CORP") gives user "bob" in domain "CORP", while
            // ("Bob","p",null) or ("Bob","p","") gives just user "bob".
            if (!string.IsNullOrEmpty(winDomain))
            {
                return new NetworkCredential(userName.ToLower(), password, winDomain);
            }
            else
            {
                return new NetworkCredential(userName.ToLower(), password);
            }
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            try
            {
                // The session value is read through the Get<T> extension; if no user is stored,
                // the fields stay unset and the action still runs.
                UserInfo loginUserInfo = HttpContext.Session.Get<UserInfo>("USER");
                if (loginUserInfo != null)
                {
                    InitializeUserData(loginUserInfo);
                    // Only AJAX calls pay for a repository lookup; full page loads use the session
                    // copy as it is.
                    if (HttpContext.Request.IsAjaxRequest())
                    {
                        RefreshUser();
                    }
                }
                // This call sits inside the try, so a failure in the base filter also leads to
                // sign-out.
                base.OnActionExecuting(filterContext);
            }
            catch (Exception e)
            {
                // ViewBag.UserName can still be null here if the failure came before
                // InitializeUserData set it.
                log.Error("Logout user " + ViewBag.UserName + " and redirect to Login page.", e);
                // Wait blocks until sign-out has finished, so the redirect is sent after the
                // authentication cookie is cleared.
                HttpContext.SignOutAsync().Wait();
                // Setting Result stops the action from running; the login page receives
                // message=Unauthorized.
                filterContext.Result = RedirectToAction("Index", "Login", new { message = "Unauthorized" });
                return;
            }
        }

        private void RefreshUser()
        {
            // This uses the credential that InitializeUserData has just built, so it must run
            // after that method; a null result makes the next lines throw, and the caller's catch
            // then logs the user out.
            UserInfo fromDB = _userRepository.UserInfoByName(UserName, Credential);

            UserInfo sessionUser = HttpContext.Session.Get<UserInfo>("USER");
            // Only role, email and full name are refreshed; LoginedUserRole, already set from the
            // older session copy, keeps that value for the rest of this request.
            sessionUser.Role = fromDB.Role;
            sessionUser.Email = fromDB.Email;
            sessionUser.Full_Name = fromDB.Full_Name;

            // The session holds a serialized copy, so the changed object has to be written back to
            // persist.
            HttpContext.Session.Set("USER", sessionUser);
        }

        protected RedirectToActionResult RedirectToHome()
        {
            string controllerName = "Home";
            string actionName = "Index";

            return RedirectToAction(actionName, controllerName);
        }

        /// <summary>
        /// This returns the raw cookie value, or null when the cookie is absent.
        /// </summary>
        public string GetAuthCookie()
        {
            var cookie = this.HttpContext.Request.Cookies["RALLEREX_AUTH_COOKIE"];
            return cookie;
        }

        /// <summary>
        /// Set a token cookie to indiciate file download has finished.
        /// This method must be called before output any file (start writing the response stream)
        /// </summary>
        protected ActionResult BuildDownloadSuccessResult(ActionResult file)
        {
            CookieOptions option = new CookieOptions
            {
                Path = "/"
            };

            // The cookie travels in the response headers, which is why this must happen before the
            // body is written; Path "/" makes it visible to every page of the site.
            Response.Cookies.Append(FILE_DOWNLOAD_COOKIE_NAME, "true", option);

            return file;
        }
        
        /// <summary>
        /// Serves a temp file as CSV; the file is removed when the response closes it.
        /// </summary>
        protected FileResult TempCsvFile(string tempFile, string fileName)
        {
            // DeleteOnClose removes the temp file once the stream is disposed after sending, and
            // FileShare.Delete lets others delete or rename it while it is open; a missing path
            // throws FileNotFoundException at this point.
            return File(new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.Delete, 4096, FileOptions.DeleteOnClose), "text/csv", fileName);
        }

        /// <summary>
        /// Only the three connection-failure texts trigger service checks, and any other message
        /// comes back unchanged. The services are checked in a fixed order and the first one that
        /// is not Running chooses the message, so a stopped first service hides the state of the
        /// other two.
        /// </summary>
        protected virtual string GetMoreAccurateErrorMessage(string message)
        {
            string returnMessage = message;
            if (message.Contains("Unable to connect to the remote server") || message.Contains("Reading from the stream has failed") || message.Contains("Unable to connect to any of the specified MySQL hosts"))
            {
                // These are declared outside the try so that finally can close whichever ones were
                // created before a return or an exception.
                System.ServiceProcess.ServiceController scToadAppServer = null;
                System.ServiceProcess.ServiceController scToadOptimProxy = null;
                System.ServiceProcess.ServiceController scToadOptimServer = null;
                try
                {
                    scToadAppServer = new System.ServiceProcess.ServiceController("ToadBIAppServer");
                    if (!scToadAppServer.Status.Equals(System.ServiceProcess.ServiceControllerStatus.Running))
                    {
                        // The finally block still runs after each early return and closes the
                        // handles opened so far.
                        return returnMessage = "Toad Application Server ( Toad Intelligence Central ) is not available.";
                    }
                    scToadOptimProxy = new System.ServiceProcess.ServiceController("ToadIntelligenceCentralProxy");
                    if (!scToadOptimProxy.Status.Equals(System.ServiceProcess.ServiceControllerStatus.Running))
                    {
                        return returnMessage = "Unable to connect to any of the specified MySQL hosts. Check to make sure Toad Optimization Server is running.";
                    }
                    scToadOptimServer = new System.ServiceProcess.ServiceController("ToadIntelligenceCentral");
                    if (!scToadOptimServer.Status.Equals(System.ServiceProcess.ServiceControllerStatus.Running))
                    {
                        return returnMessage = "Check to make sure the Toad Database Services are running.";
                    }
                }
                catch (Exception e) when (e is InvalidOperationException || e is PlatformNotSupportedException)
                {
                    // A service that is not installed, or a host without Windows services, leaves the message as it is.
                }
                finally
                {
                    // The null checks skip any controller that was never created because an
                    // earlier check returned or threw.
                    if (scToadOptimServer != null)
                    {
                        scToadOptimServer.Close();
                    }

                    if (scToadOptimProxy != null)
                    {
                        scToadOptimProxy.Close();
                    }

                    if (scToadAppServer != null)
                    {
                        scToadAppServer.Close();
                    }
                }
            }
            return returnMessage;
        }
    }
}
