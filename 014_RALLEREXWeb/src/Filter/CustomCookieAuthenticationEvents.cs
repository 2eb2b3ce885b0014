/*
 * Runs on each cookie-authenticated request to decide whether the signed-in principal still holds.
 * A session that already holds a "USER" entry passes at once. Otherwise the user name and password
 * carried as claims are checked by calling the service's version endpoint. On success the login is
 * cached back into the session and a domain sync listener is started. On failure the principal is
 * rejected, the user is signed out, the current URL goes into a ReturnUrl header, and AJAX
 * requests are flagged in HttpContext.Items so that later handling can answer them differently.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http.Extensions;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using RALLEREX.Web.Interfaces;
using RALLEREX.Web.Controllers;
using static RALLEREX.Web.Extensions.SessionExtensions;
using static RALLEREX.Web.Extensions.RALLEREXExtension;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;
using RALLEREX.Web.Repository;
using log4net;
using System.Reflection;
namespace RALLEREX.Web.Filter
{
	public class CustomCookieAuthenticationEvents : CookieAuthenticationEvents
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public override async Task ValidatePrincipal(CookieValidatePrincipalContext context)
		{
			bool pass = AuthorizeCore(context);
			if (!pass)
			{
				context.RejectPrincipal();
				string returnUrl = context.Request.GetDisplayUrl();
				// The client reads the ReturnUrl header to come back to this URL after logging in
				// again.
				context.Response.Headers.Add("ReturnUrl", returnUrl);
				await context.HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
			}
		}

		private bool AuthorizeCore(CookieValidatePrincipalContext context)
		{
			bool authorized = Authorized(context);
			// The flag lets later pipeline code answer an unauthorized AJAX call differently from
			// a page request.
			if (!authorized && context.HttpContext.Request.IsAjaxRequest())
				context.HttpContext.Items["AjaxPermissionDenied"] = true;
			return authorized;
		}

		private bool Authorized(CookieValidatePrincipalContext context)
		{
			bool authorized = false;
			if (context.Principal.Identity.IsAuthenticated)
			{
				UserInfo userInfo = context.HttpContext.Session.Get<UserInfo>("USER");
				if (userInfo != null)
					authorized = true;
				else
				{
					if (this.ValidateAuthenticatedUserCredential(context))
					{
						// First throws if the name or "pwd" claim is missing. Both claims were
						// already read by ValidateAuthenticatedUserCredential, so they are present
						// here.
						var userName = context.Principal.Claims.First(i => i.Type == System.Security.Claims.ClaimTypes.Name).Value;
						string password = context.Principal.Claims.First(i => i.Type == "pwd").Value;
						bool isPersistenLogin = context.Properties.IsPersistent;
						authorized = true;
						// Caching the user into the session means that later requests take the
						// fast path above without calling the service again.
						LoginController.CacheLoginUserInfo(userName, password, isPersistenLogin, context.HttpContext);

						RALLEREX.Web.Interfaces.IApplicationState myState = context.HttpContext.RequestServices.GetService(typeof(RALLEREX.Web.Interfaces.IApplicationState)) as RALLEREX.Web.Interfaces.IApplicationState;
						DomainController domainController = new DomainController(myState);
						domainController.StartListenSysnDomain(userName, password);

					}
				}
			}
			return authorized;
		}

		private void SendFeatureExitEvent()
		{
		}

		private bool ValidateAuthenticatedUserCredential(CookieValidatePrincipalContext context)
		{
			var userName = context.Principal.Claims.First(i => i.Type == System.Security.Claims.ClaimTypes.Name).Value;
			string password = context.Principal.Claims.First(i => i.Type == "pwd").Value;
			bool validated = false;
			Repository.Repository repo = new Repository.Repository();
			try
			{
				JsonResponse response = AuthenticatedJsonRestHelper.Send(repo.RallerexServiceURI + "version", GetUserCredential(userName, password));
				// The credential counts as valid only when the response body carries a non-empty
				// rallerex_version string. Any exception here, including a missing key, leaves
				// validated false.
				string version = ((dynamic)response.Body)["rallerex_version"]["string"].ToString();
				if (!string.IsNullOrEmpty(version))
					validated = true;
			}
			catch (Exception ex)
			{
				log.Error(String.Format("Get exception when validate user credential for {0}", userName), ex);
				// Blocks on sign-out so that the cookie is cleared before false is returned.
				context.HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme).Wait();
			}
			return validated;
		}

		private NetworkCredential GetUserCredential(string userName, string password)
		{
			return new NetworkCredential(userName, password);
		}
	}
}
