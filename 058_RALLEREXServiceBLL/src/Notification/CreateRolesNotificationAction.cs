/*
 * Creates a notification addressed to a role rather than to named users. The JSON request body is
 * stored by the base class. Validate adds checks for recipient and data on top of the base
 * event_type check. DoProcess then passes event_type, the serialized data, the recipient and the
 * logged-in user's name to the DAL.
 */
using System;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using Unity.Attributes;
using System.Net;
using Newtonsoft.Json.Linq;

namespace RALLEREXService.BLL.Notification
{
    public class CreateRolesNotificationAction : NotificationBaseAction<object>
    {
        [InjectionConstructor]
        public CreateRolesNotificationAction(INotificationDAL notificationDal, IUserContext userContext)
        {
            this.NotificationDal = notificationDal;
            this.NotificationDal.UseSpecialUser = true;

            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(JObject jNotification)
        {
            InitBaseActionParameters(jNotification);
        }

        protected override bool Validate()
        {
            // The base Validate as shown either throws or returns true, so the early return only
            // matters if that changes.
            var isValid = base.Validate(); if (!isValid) { return false; }

            // Casting a missing token to string gives null without throwing. The null check on the
            // next line must stay before ToUpper, or a missing recipient would fail with a
            // NullReferenceException instead of BadRequest.
            var recipient = (string)jNotification["recipient"];
            CheckRequestParamNotNull("recipient");
            if (jNotification["data"] == null)
            {
                throw new RALLEREXException("Please provide a value for 'data' parameter.", HttpStatusCode.BadRequest);
            }
            bool validValue = false;

            // Upper-casing makes the match case-insensitive, so "admin" passes. DoProcess still
            // sends the recipient in its original casing.
            var recipientVal = recipient.ToUpper();
            switch (recipientVal)
            {
                case "ADMIN":
                case "STANDARD":
                case "POWER":
                    validValue = true;
                    break;
                default:
                    // Any other value throws, so validValue is only ever returned as true.
                    throw new RALLEREXException("The valid values for recipient are: 'ADMIN','STANDARD','POWER'.", HttpStatusCode.BadRequest);
            }

            return validValue;
        }

        protected override void DoProcess()
        {
            // ToString on the data token gives its JSON text, so an object or a scalar is stored
            // as a serialized string.
            NotificationDal.CreateNotificationForRoles((string)jNotification["event_type"], jNotification["data"].ToString(), (string)jNotification["recipient"], LoginUserContext.UserName);
        }
    }
}
