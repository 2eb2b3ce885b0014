/*
 * Creates notifications for one or more named users. The body must carry exactly one of
 * 'recipient' (a single name) or 'recipients' (a JSON array), plus 'data'. Validate builds
 * recipientsList from whichever one is present and looks each name up with the user DAL. DoProcess
 * reuses that same list, so it depends on Validate having run first on this instance.
 */
using System;
using System.Collections.Generic;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using Unity.Attributes;
using System.Net;
using Newtonsoft.Json.Linq;

namespace RALLEREXService.BLL.Notification
{
    public class CreateUserNotificationAction : NotificationBaseAction<object> 
    {
        private IUserDAL UserDal { get; set; }
        /// <summary>
        /// Filled in Validate and read in DoProcess. It is null until Validate has run.
        /// </summary>
        private List<string> recipientsList;

        [InjectionConstructor]
        public CreateUserNotificationAction(INotificationDAL notificationDal, IUserDAL userDal, IUserContext userContext)
        {
            this.NotificationDal = notificationDal;
            this.NotificationDal.UseSpecialUser = true;
            this.UserDal = userDal;

            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(JObject jNotification)
        {
            InitBaseActionParameters(jNotification);
        }

        protected override bool Validate()
        {
            var isValid = base.Validate(); if (!isValid) { return false; }

            // A whitespace-only 'recipient' counts as absent here, so it needs 'recipients' to be
            // present.
            if (string.IsNullOrWhiteSpace((string)jNotification["recipient"]) && jNotification["recipients"] == null)
            {
                throw new RALLEREXException("Please provide a value for either 'recipient' or 'recipients' parameter.", HttpStatusCode.BadRequest);
            }

            // Supplying both forms is rejected rather than merged.
            if (!string.IsNullOrWhiteSpace((string)jNotification["recipient"]) && jNotification["recipients"] != null)
            {
                throw new RALLEREXException("Request body contains values for both 'recipient' and 'recipients' parameters. Please provide only one.", HttpStatusCode.BadRequest);
            }

            if (jNotification["data"] == null)
            {
                throw new RALLEREXException("Please provide a value for 'data' parameter.", HttpStatusCode.BadRequest);
            }

            recipientsList = GetRecipientsList();

            foreach (string recipient in recipientsList)
            {
                // The first unknown name throws, which ends validation before the remaining names
                // are checked.
                var user = UserDal.GetSingle(recipient);
                if (user == null)
                {
                    throw new RALLEREXException(String.Format("User '{0}' does not exist.", recipient), HttpStatusCode.BadRequest);
                }
            }
            return true;
        }

        protected override void DoProcess()
        {
            NotificationDal.CreateNotificationForUser(recipientsList, (string)jNotification["event_type"], jNotification["data"].ToString(), LoginUserContext.UserName);
        }

        #region private methods

        /// <summary>
        /// The single 'recipient' wins whenever it is non-blank; otherwise every element of the
        /// 'recipients' array is converted to a string. For example, {"recipients":["u1","u2"]}
        /// gives ["u1","u2"] and {"recipient":"u1"} gives ["u1"].
        /// </summary>
        private List<string> GetRecipientsList()
        {
            List<string> recipientsList = new List<string>();
            string recipient = (string)jNotification["recipient"];
            JArray recipients = (JArray)jNotification["recipients"];

            if (!string.IsNullOrWhiteSpace(recipient)) //One notification only to one user
            {
                recipientsList.Add(recipient);
            }
            else //More than one notification to several users
            {
                // An empty array yields an empty list, which passes the per-user check in
                // Validate. Duplicate names are kept.
                foreach (JToken user in recipients)
                {
                    string userToken = (string)user;
                    recipientsList.Add(userToken);
                }
            }

            return recipientsList;
        }
        #endregion
    }
}
