/*
 * Exception filter that turns unhandled exceptions from AJAX requests into JSON responses with
 * status 500. Non-AJAX requests and exceptions that are already handled are left to other
 * handling. An unauthorized exception instead signs the user out, sets the AjaxPermissionDenied
 * flag and a ReturnUrl header, and marks the exception handled without setting a result.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System;
using System.Reflection;
using log4net;
using static RALLEREX.Web.Extensions.RALLEREXExtension;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using RALLEREX.Web.Common;
namespace RALLEREX.Web.Filter
{
	public class HandleJsonExceptionAttribute : IExceptionFilter
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public virtual void OnException(ExceptionContext filterContext)
		{
			if (filterContext == null)
			{
				throw new ArgumentNullException("filterContext");
			}

			if (filterContext.ExceptionHandled)
			{
				return;
			}

			if (!filterContext.HttpContext.Request.IsAjaxRequest())
				return;

			var exception = filterContext.Exception;
			log.Error("AJAX Error, the URL is: " + filterContext.HttpContext.Request.GetDisplayUrl() + "; ", exception);
			ActionResult jsonResult;
			// In the unauthorized case no Result is assigned and the status code is not set to
			// 500. The client relies on the sign-out, the flag and the ReturnUrl header.
			if (ExceptionHandler.IsUnauthorizedException(exception))
			{
				filterContext.HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme).Wait();
				filterContext.HttpContext.Items["AjaxPermissionDenied"] = true;
				filterContext.ExceptionHandled = true;
				string returnUrl = filterContext.HttpContext.Request.GetDisplayUrl();
				filterContext.HttpContext.Response.Headers.Add("ReturnUrl", returnUrl);
				return;
			}
			else
			{
				// The check is on the exact type, so a subclass of JsonException goes through
				// CreateResult instead of returning its own result.
				if (exception.GetType() == typeof(JsonException))
					jsonResult = ((JsonException)exception).exceptionDetails;
				else
					jsonResult = CreateResult(exception);
			}
			filterContext.ExceptionHandled = true;
			// Clears anything already buffered so that only the JSON error body is sent.
			filterContext.HttpContext.Response.Clear();
			filterContext.HttpContext.Response.StatusCode = 500;

			filterContext.Result = jsonResult;
		}

		private ActionResult CreateResult(Exception exception)
		{
			// The JSON carries the same handled message in msg and info, with execution false.
			string message = ExceptionHandler.HandleException(exception); ;
			var resultData = new
			{
				execution = false,
				permissionErr = false,
				msg = message,
				info = message
			};
			return new JsonResult(resultData);
		}
	}
}
