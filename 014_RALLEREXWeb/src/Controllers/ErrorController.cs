/*
 * Serves anonymous error pages. Error reads the exception recorded by the exception-handling
 * middleware and, for unauthorized errors, signs the user out and redirects to login.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Net;
using RALLEREX.Web.Common;

namespace RALLEREX.Web.Controllers
{
    [AllowAnonymous]
    public class ErrorController : BaseController
    {
        public ActionResult Unauthorize()
        {
            ViewBag.Title = "Unauthorized Access";
            return View();
        }

        public ActionResult Error()
        {
            var exceptionHandler = HttpContext.Features.Get<IExceptionHandlerPathFeature>();
            var path = exceptionHandler?.Path;
            var ex = exceptionHandler?.Error;
            if (ExceptionHandler.IsUnauthorizedException(ex))
            {
                // The cookie sign-out is waited on synchronously so it finishes before the
                // redirect. The failed request's path becomes returnUrl so login can send the user
                // back.
                HttpContext.SignOutAsync("Cookies").Wait();
                var encodedReturnUrl = WebUtility.UrlEncode(path);
                return RedirectToAction("Index", "Login", new { returnUrl = encodedReturnUrl });
            }

            return View();
        }

        public ActionResult Error404()
        {
            return View();
        }
    }
}
