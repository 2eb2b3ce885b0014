/*
 * Serves the login page, the sign-in and self-registration JSON endpoints, log-off and the RSA
 * public key that the client uses to encrypt passwords before posting them. A posted password is
 * decrypted with the shared RSA provider from IApplicationState and looked up through the user
 * repository. On success, RallerexSignIn issues the authentication cookie, caches the user's
 * UserInfo in session under "USER" and starts domain synchronisation. Login then checks that this
 * web build and the server version are compatible. Results go back as JSON whose State is error,
 * wait or success; the error state is set first and replaced only when a step succeeds.
 */
using log4net;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Security.Principal;
using RALLEREX.Web.Common;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Extensions;
using RALLEREX.Web.Interfaces;
using RALLEREX.Web.Model;
using RALLEREX.Web.Security;
using RALLEREX.Web.Util;
using RALLEREX.Web.Repository;
using Newtonsoft.Json;

namespace RALLEREX.Web.Controllers
{
    public class LoginController : BaseController
    {
        /// <summary>
        /// One logger per class; it is shared by the static helpers, which have no controller
        /// instance.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Oldest server version accepted at all; CheckVersionCompatability compares the fetched
        /// server version against it before any major.minor comparison.
        /// </summary>
        private static string MIN_RALLEREX_VERSION = "2.4.0.0";

        /// <summary>
        /// Holds the RSAProvider that pairs GetPublicKey with every Decrypt call, so both must use
        /// this same instance.
        /// </summary>
        private readonly IApplicationState _applicationState;
        /// <summary>
        /// Read only for RememberMeInterval, the persistent-cookie lifetime in days.
        /// </summary>
        private readonly IConfiguration _config;
        private DashboardRepository _dashboardRepository = new DashboardRepository();

        public LoginController(IApplicationState applicationState, IConfiguration config)
        {
            _applicationState = applicationState;
            _config = config;
        }

        //
        // GET: /Login/
        [AllowAnonymous]
        [HttpGet]
        public ActionResult Index(string returnURL)
        {
            // returnURL to variable which we can access on POST so we can redirect after login - source: http://stackoverflow.com/questions/1395219/how-to-redirect-to-the-previous-page-in-asp-net-mvc/1395325#1395325
            SetViewBagReturnUrl(returnURL);

            // The return URL is stored before this check, so the view has it even when the login
            // form is shown.
            if (IsAuthenticatedRequest(this.User))
            {
                return RedirectToHome();
            }

            return View("Index", new UserModel());
        }

        /// <summary>
        /// Static so other code can test a principal without a controller instance; it only reads
        /// Identity.IsAuthenticated.
        /// </summary>
        public static bool IsAuthenticatedRequest(ClaimsPrincipal user)
        {
            return user.Identity.IsAuthenticated;
        }

        /// <summary>
        /// For a Home/Redirect link, keeps only the query string and moves it under the client-side
        /// route. For example "/Home/Redirect?id=5" gives "?id=5", then "/Home#/Server?id=5", which
        /// is URL-encoded into ViewBag.ReturnUrl. Other non-empty URLs pass through unchanged.
        /// </summary>
        private void SetViewBagReturnUrl(string returnURL)
        {
            ViewBag.ReturnUrl = returnURL;

            if (!string.IsNullOrEmpty(returnURL))
            {
                if(StringUtils.Contains(returnURL, "Home/Redirect?", StringComparison.OrdinalIgnoreCase))
                {
                    string redirectParam = "/Home#/Server" + returnURL.Substring(returnURL.IndexOf("?"));
                    ViewBag.ReturnUrl = WebUtility.UrlEncode(redirectParam);
                }
            }
        }

        //
        // GET: /Login/LogOff
        [HttpGet]
        public ActionResult LogOff(string returnURL)
        {
            // Removes the authentication cookie and then the session, which holds the cached
            // "USER" entry. The same returnURL is passed back to the login page.
            HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme).Wait();
            HttpContext.Session.Clear();

            return RedirectToAction("Index", "Login", new { returnURL = returnURL });
        }

        [AllowAnonymous]
        [HttpPost]
        public ActionResult Login([FromBody] [Bind("")] UserModel model)
        {
            // Starts in the error state so that every early return reports failure unless
            // LoginUser marks it successful.
            LoginResultModel loginResult = new LoginResultModel();

            loginResult.Error();

            if (model.UserName == null || model.HdnPassword == null)
            {
                loginResult.ErrorMessage = Resources.Resources.InvalidUsernamePassword;
                return Json(loginResult);
            }

            // The client sends the password encrypted with the key from GetPublicKey. A null
            // result is answered with a different shape, status "error" with expired true, not a
            // LoginResultModel.
            model.HdnPassword = RSAOperation.Decrypt(_applicationState.RSAProvider, model.HdnPassword);
            if (model.HdnPassword == null)
            {
                return Json(new { status = "error", expired = true });
            }

            // NetworkCredential for the typed user name (possibly domain-qualified) and the plain
            // password; it is reused for the version check.
            NetworkCredential newCredential = GetUserCredential(model.UserName, model.HdnPassword);

            UserModel userModel = null;
            LoginUser(userModel, loginResult, newCredential, model);            
            // The comparison ignores case; any state other than error continues to the version
            // check.
            if ("ERROR".Equals(loginResult.State, StringComparison.OrdinalIgnoreCase))
            {
                return Json(loginResult);
            }

            // Check if Web version is compatible with RALLEREX version
            CheckVersionResultModel result = new CheckVersionResultModel();
            // Copies the login outcome; CheckVersionCompatability then replaces the state with
            // Wait, Success or Error. The sign-in cookie has already been issued by this point, so
            // a wait or error result here leaves the user signed in.
            result.State = loginResult.State;
            result.ErrorMessage = loginResult.ErrorMessage;

            CheckVersionCompatability(result, newCredential);
            return Json(result);

        }

        [AllowAnonymous]
        [HttpPost]
        public JsonResult SelfRegisteration([FromBody] [Bind("")] SelfRegisterationParam user)
        {
            LoginResultModel loginResult = new LoginResultModel();
            loginResult.Error();

            // Same decrypt-and-expire handling as Login.
            string pwd = RSAOperation.Decrypt(_applicationState.RSAProvider, user.Password);
            if (pwd == null)
            {
                return Json(new { status = "error", expired = true });
            }

            //Create new Credential
            NetworkCredential newCredential = GetUserCredential(user.UserName, pwd);
            UserInfo userInfo;
            // A non-empty WinDomain registers a domain account with user name, password and domain
            // only. Otherwise full name and e-mail are sent for a local account.
            if (!string.IsNullOrEmpty(user.WinDomain))
            {
                //auto registration from LDAP
                userInfo = new UserInfo { User_Name = user.UserName, Password = pwd, Win_Domain = user.WinDomain };
            }
            else
            {
                //self-register user
                userInfo = new UserInfo { User_Name = user.UserName, Full_Name = user.FullName, Email = user.Email, Password = pwd };
            }
            log.Info("User registered successfully.");
            string userName = user.UserName;
            if (!string.IsNullOrEmpty(user.WinDomain))
            {
                userName = user.WinDomain + "\\" + userName;
            }
            UserModel model = new UserModel { UserName = userName, HdnPassword = pwd, RememberMe = user.RememberMe };
            var errorPrefix = "Unable to register and login. ";
            try
            {
                // Registration runs under the controller's current Credential, not under the new
                // user's credential. The new credential's user name is then switched to the
                // qualified name before logging in.
                _userRepository.RegisterNewUser(userInfo, Credential);
                newCredential.UserName = userName;
                UserModel userModel = null;
                LoginUser(userModel, loginResult, newCredential, model);
                // The comparison is exact and case-sensitive: only the lowercase "success" set by
                // LoginUser keeps success, and anything else is reset to the error state.
                if (loginResult.State.Equals("success"))
                {
                    loginResult.Success();
                }
                else
                {
                    loginResult.Error();
                }

                return Json(loginResult);

            }
            catch (WebException wex)
            {
                HttpWebResponse resp = (HttpWebResponse)wex.Response;
                // A connect failure with no HTTP response gets the fixed unavailable-server
                // resource message; other web errors get the prefix plus the exception text.
                if (resp == null && wex.Status == WebExceptionStatus.ConnectFailure && wex.Message.Contains("Unable to connect to the remote server"))
                {
                    loginResult.ErrorMessage = Resources.Resources.ToadUnavailable;
                }
                else
                {
                    loginResult.ErrorMessage = errorPrefix + wex.Message;
                }
                return Json(loginResult);
            }
            catch (CustomException cex)
            {
                log.Error("Error in self registration.", cex);
                loginResult.ErrorMessage = cex.Message;
                model.respStatusCode = cex.StatusCode;
                // The administrator-only refusal from the server is replaced by a fixed
                // explanatory message. Other custom errors with a WebException inside go to
                // ExceptionHandler with the prefix, and the rest get prefix plus message.
                if (cex.Message.IndexOf("Only the Administrator can add new users") > -1)
                {
                    loginResult.ErrorMessage = "You cannot register yourself as a new user on this Intelligence Central server. Contact the Administrator to request a new user account.";
                }
                else
                {
                    if (cex.InnerException is WebException)
                    {
                        ExceptionHandler.HandleWebException(loginResult, cex, errorPrefix);
                    }
                    else
                    {
                        loginResult.ErrorMessage = errorPrefix + cex.Message;
                    }
                }

                return Json(loginResult);
            }
            catch (Exception generalEx)
            {
                log.Error("[ERROR] : Self register user failed.", generalEx);
                loginResult.ErrorMessage = errorPrefix + generalEx.Message;
                return Json(loginResult);
            }
        }

        /// <summary>
        /// Fetches user details with the credential and continues only when the response status is
        /// OK. It then finds the user entry, rewrites model.UserName with the domain prefix, copies
        /// the role and signs in, and only then marks the result successful. Failures are caught
        /// here and leave the caller's error state with a message, so it never throws to Login or
        /// SelfRegisteration.
        /// </summary>
        private void LoginUser(UserModel userModel, LoginResultModel result, NetworkCredential credential, UserModel model)
        {
            try
            {
                userModel = new UserModel();
                userModel = _userRepository.GetUserDetails(credential);
                log.Info("Call for GetUserDetails is successfull.");
                if (userModel.respStatusCode == HttpStatusCode.OK)
                {                    
                    UserRepository userrepo = new UserRepository();
                    string userName = model.UserName.Split('\\').Length > 1 ? model.UserName.Split('\\')[1] : model.UserName;
                    string truncatedUsername = userrepo.GetTruncatedUserName(credential, userName);
                    AddPrefixDomainName(userModel.Users, model, truncatedUsername);
                    AssignLoginUserRole(userModel.Users, model, truncatedUsername);
                    // Defaults to 30 days when the setting is missing.
                    var rememberMeInterval = _config.GetValue<int>("RememberMeInterval", 30);
                    // The order matters: AddPrefixDomainName and AssignLoginUserRole must run
                    // first because the name and role claims come from model.
                    RallerexSignIn(model.UserName, model.HdnPassword, model.Role, model.RememberMe, this.HttpContext, rememberMeInterval);

                    result.Success();
                }
            }
            catch (WebException wex)
            {
                log.Error(wex);
                HttpWebResponse resp = (HttpWebResponse)wex.Response;
                if (resp == null && wex.Status == WebExceptionStatus.ConnectFailure && wex.Message.Contains("Unable to connect to the remote server"))
                {
                    result.ErrorMessage = Resources.Resources.ToadUnavailable;
                }
                else
                {
                    result.ErrorMessage = wex.Message;
                }
            }
            catch (CustomException cex)
            {
                log.Error(cex);
                result.ErrorMessage = cex.Message;
                userModel.respStatusCode = cex.StatusCode;
                if (cex.InnerException is WebException)
                {
                    ExceptionHandler.HandleWebException(result, cex, string.Empty);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                result.ErrorMessage = ex.Message;
            }
        }

        public static void CacheLoginUserInfo(string userName, string password, bool rememberMe, HttpContext httpContext)
        {
            string shortUserName = userName;
            string winDomain = string.Empty;
            string[] parts = userName.Split('\\');
            if (parts.Length > 1)
            {
                winDomain = parts[0];
                shortUserName = parts[1];
            }

            UserRepository userrepo = new UserRepository();
            var users = userrepo.GetUserDetails(GetUserCredential(shortUserName, password)).Users;
            string truncatedUsername = userrepo.GetTruncatedUserName(GetUserCredential(shortUserName, password), shortUserName);
            var user = users.Where(w => w.User_Name.ToLower().Trim() == truncatedUsername.ToLower().Trim()).ToList().FirstOrDefault();
            if (!string.IsNullOrEmpty(winDomain))
            {
                user.Win_Domain = winDomain;
            }

            // Tags later log lines on this logical thread with the full, possibly
            // domain-qualified, user name.
            log4net.LogicalThreadContext.Properties["hubusername"] = userName;
            user.TruncatedUserName = shortUserName.ToLower();
            //Assign First Name for display purpose.
            string fullName = user.Full_Name;
            if (!string.IsNullOrEmpty(fullName))
            {
                // The display name is the first space-separated word of Full_Name, cut to 55
                // characters plus "..." when longer, for example "Alexandria Smith" gives
                // "Alexandria".
                user.FirstName = fullName.Split(' ')[0].Length > 55 ? fullName.Split(' ')[0].Substring(0, 55) + "..." : fullName.Split(' ')[0];
            }
            else
            {
                user.FirstName = "";
            }
            user.Password = password;
            user.RememberMe = rememberMe;
            httpContext.Session.Set("USER", user);
        }

        /// <summary>
        /// Matches case-insensitively on trimmed names. A domain is prefixed only when the matching
        /// entry has Win_Domain set; otherwise user.UserName is left as typed.
        /// </summary>
        private void AddPrefixDomainName(System.Collections.Generic.List<UserInfo> users, UserModel user, string truncatedUsername)
        {
            if (users == null)
            {
                log.Warn("User list is null.");
                return;
            }

            var userFilter = users.Where(w => w.User_Name.ToLower().Trim() == truncatedUsername.ToLower().Trim()).ToList().FirstOrDefault();
            if (userFilter != null && !string.IsNullOrEmpty(userFilter.Win_Domain))
            {
                user.UserName = userFilter.Win_Domain + "\\" + truncatedUsername;
            }
        }

        private string GetDomainFromUserName(ref string username)
        {
            string domain = string.Empty;
            if (username.Contains("\\"))
            {
                string[] arr = username.Split('\\');
                domain = arr[0];
                username = arr[1];
            }
            return domain;
        }

        /// <summary>
        /// Uses the same case-insensitive, trimmed match as AddPrefixDomainName to copy the
        /// repository's role onto the model used for the role claim.
        /// </summary>
        private void AssignLoginUserRole(System.Collections.Generic.List<UserInfo> users, UserModel user, string truncatedUsername)
        {
            if (users == null)
            {
                log.Warn("User list is null.");
                return;
            }
            UserInfo userFilter = users.Where(w => w.User_Name.ToLower().Trim() == truncatedUsername.ToLower().Trim()).ToList().FirstOrDefault();
            if (userFilter != null)
            {
                user.Role = userFilter.Role;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no session or no cached "USER" entry; the entry is
        /// written by CacheLoginUserInfo.
        /// </summary>
        public static string GetUserName(ISession session)
        {
            string userName = "";

            if (session != null)
            {
                UserInfo userInfo = session.Get<UserInfo>("USER");

                if (userInfo != null)
                {
                    userName = userInfo.User_Name;
                }
            }

            return userName;
        }

        /// <summary>
        /// First rejects servers older than MIN_RALLEREX_VERSION, then compares the major.minor of
        /// this assembly's version with the server's. A mismatch sets Wait and reports the newer
        /// side's major.minor, for example web 2.5 against server 2.6 reports 2.6. Any failure,
        /// including the version fetch, sets Error with the exception message.
        /// </summary>
        private void CheckVersionCompatability(CheckVersionResultModel result, NetworkCredential credential)
        {
            try
            {
                //Get RALLEREX Version
                string rallerexVersion = _dashboardRepository.GetRALLEREXVersion(_dashboardRepository.RallerexServiceURI + "version", credential);
                //Get Web Version
                string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // The web version is the version of the executing assembly, reloaded from its own
                // file path.
                string webVersion = System.Reflection.Assembly.LoadFrom(path).GetName().Version.ToString();
                if (VersionUtils.CompareRallerexVersion(rallerexVersion, MIN_RALLEREX_VERSION) < 0)
                {
                    result.Wait();
                    result.ErrorMessage = Resources.Resources.IncompatibleVersion;
                    result.RallerexVersion = rallerexVersion;
                    result.MinRallerexVersion = VersionUtils.GetMajorMinorVersion(MIN_RALLEREX_VERSION);
                }
                else
                {
                    int compare = VersionUtils.CompareMajorMinorVersion(webVersion, rallerexVersion);
                    if (compare < 0)
                    {
                        //RALLEREX version is newer
                        result.Wait();
                        result.ErrorMessage = Resources.Resources.CompatibilityRallerexNewer;
                        result.RallerexVersion = rallerexVersion;
                        result.WebVersion = webVersion;
                        result.MajorMinorVersion = VersionUtils.GetMajorMinorVersion(rallerexVersion);
                    }
                    else if (compare > 0)
                    {
                        //WEB version is newer
                        result.Wait();
                        result.ErrorMessage = Resources.Resources.CompatibilityRallerexOlder;
                        result.RallerexVersion = rallerexVersion;
                        result.WebVersion = webVersion;
                        result.MajorMinorVersion = VersionUtils.GetMajorMinorVersion(webVersion);
                    }
                    else
                    {
                        result.Success();
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error();
                result.ErrorMessage = ex.Message;
            }
        }


        /// <summary>
        /// Builds a cookie identity from the standard name and role claim types plus a "pwd" claim
        /// holding the password. With remember-me the cookie is persistent and expires
        /// rememberMeInterval days after sign-in, for example 30 days by default; without it the
        /// cookie is not persistent.
        /// </summary>
        public static void RallerexSignIn(string username, string password, string role, bool rememberMe, HttpContext httpContext, int rememberMeInterval)
        {
            var claims = new System.Collections.Generic.List<Claim>()
            {
                new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", username),
                new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/role", role),
                new Claim("pwd", password)
            };

            var identity = new ClaimsIdentity(claims, "Cookies");

            AuthenticationProperties properties = null;
            if (rememberMe)
            {
                properties = new AuthenticationProperties
                {
                    ExpiresUtc = DateTime.UtcNow.AddDays(rememberMeInterval),
                    IsPersistent = true,
                    IssuedUtc = DateTime.UtcNow
                };
            }
            else
            {
                properties = new AuthenticationProperties
                {
                    IsPersistent = false,
                    IssuedUtc = DateTime.UtcNow
                };
            }

            var principal = new ClaimsPrincipal(identity);
            // Blocks on the async sign-in so that the cookie is set before the session cache and
            // domain sync run.
            httpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, principal, properties).Wait();

            // Cache user login
            CacheLoginUserInfo(username, password, rememberMe, httpContext);

            // Static method, so the application state is resolved from the request's service
            // provider instead of an injected field.
            var _applicationState = httpContext.RequestServices.GetService(typeof(IApplicationState)) as IApplicationState;

            // Synchronize user Domain
            DomainController domainController = new DomainController(_applicationState);
            domainController.StartListenSysnDomain(username, password);

        }

        [AllowAnonymous]
        [HttpGet]
        public JsonResult GetPublicKey()
        {
            // Returns the public key parts of the same RSA provider that Decrypt uses, so
            // client-encrypted passwords can be read by Login and SelfRegisteration.
            System.Collections.Generic.List<string> key = RSAOperation.GetPublicKey(_applicationState.RSAProvider);
            return Json(key);
        }
    }

    /// <summary>
    /// JSON body for SelfRegisteration. Password arrives RSA-encrypted, and a non-empty WinDomain
    /// selects domain registration over a local account with FullName and Email.
    /// </summary>
    public class SelfRegisterationParam
    {
        public string UserName
        {
            get;
            set;
        }

        public string FullName
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public string WinDomain
        {
            get;
            set;
        }

        public bool RememberMe
        {
            get;
            set;
        }
    }
}
