/*
 * Handles email notification subscriptions through EmailRepository. A token-based unsubscribe page
 * renders its outcome in a view. JSON actions list unsubscribers, subscribe or unsubscribe users
 * in bulk, or change one user's unsubscribed types, all with the caller's Credential. The JSON
 * actions that change state send a feature-click event first and then call the repository.
 */
using System;
using System.Reflection;
using log4net;
using Microsoft.AspNetCore.Mvc;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Util;

namespace RALLEREX.Web.Controllers
{
    public class EmailController : BaseController
    {
        private EmailRepository _emailRepository = new EmailRepository();

        private static readonly ILog log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [HttpGet]
        public ActionResult Index()
        {
            return View("Index", "_BaseLayout");
        }

        [HttpGet]
        public ActionResult Unsubscribe(string userName, string type, string token)
        {
            try
            {
                // Only CustomException is turned into a failure message on the Details view; any
                // other exception propagates out of the action.
                var message = _emailRepository.UnsubscribeByType(userName, type, token);
                ViewBag.UnsubscribeSuccess = true;
                ViewBag.UnsubscribeMessage = message;
            }
            catch (CustomException ex)
            {
                log.Error($"Unsubscribe notifications failed: username={userName}, notification type={type}", ex);
                ViewBag.UnsubscribeSuccess = false;
                ViewBag.UnsubscribeMessage = ex.Message;
            }

            return View("Details");
        }

        [HttpGet]
        public JsonResult ListEmailUnSubscribers()
        {
            // Success is always true here because a failed lookup throws instead of returning.
            var users = _emailRepository.ListEmailUnsubscribers(Credential);
            return Json(new {Success = true, Users = users});
        }

        [HttpPost]
        public JsonResult SubscribeUsers([FromBody] [Bind("")] UserListParam users)
        {
            // The usage event is sent before the repository call, so it is recorded even if
            // subscribing then fails.
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Notifications.Subscribe", UserName);
            _emailRepository.SubscribeUsers(Credential, users.ListUsers);
            return Json(new {Success = true});
        }

        [HttpPost]
        public JsonResult UnsubscribeUsers([FromBody] [Bind("")] UserListParam users)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("ServerPage.Notifications.Unsubscribe", UserName);
            _emailRepository.UnsubscribeUsers(Credential, users.ListUsers);
            return Json(new {Success = true});
        }

        [HttpPost]
        public JsonResult UpdateEmailUnsubscriberByTypes([FromBody] [Bind("")] EmailUnsubscriberParam userParam)
        {
            ReactiveWrapper.Instance.SendFeatureClickEvent("UsersPage.ChangeEmailSubscription", UserName);
            _emailRepository.UnsubscribeByTypes(Credential, userParam.UserName, userParam.EmailTypes);
            // Reads the subscriber back after the update so the response reports the resulting
            // unsubscribed flag rather than echoing the request.
            var user = _emailRepository.GetEmailSubscriber(Credential, userParam.UserName);
            return Json(new {Success = true, IsUnsusbscribed = user.UserUnsubscribed});
        }
    }

    /// <summary>
    /// Request body for SubscribeUsers and UnsubscribeUsers; ListUsers holds the user names passed
    /// to the repository.
    /// </summary>
    public class UserListParam
    {
        public string[] ListUsers { get; set; }
    }

    public class EmailUnsubscriberParam
    {
        public string UserName { get; set; }
        public string EmailTypes { get; set; }
        public string Role { get; set; }
    }
}
