/*
 * Replaces a user's set of unsubscribed email types. Validate loads the user and refuses the
 * change with a 403 error when the account is disabled. DoProcess then passes the username and the
 * types string to EmailSubscriptionManager.UpdateUnsubscribedEmailTypes.
 */
using System;
using RALLEREXService.Common.Exception;
using System.Net;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Logger;
using RALLEREXService.IBLL;
using Unity.Attributes;
using RALLEREXService.Entity.Email;

namespace RALLEREXService.BLL.Email
{
	public class UnsubscribeByTypesAction : BaseAction<object>
	{
		private IUserDAL UserDal { get; set; }

		private IEmail EmailDal { get; set; }

        private string username;

        private string types;


        [InjectionConstructor]
        public UnsubscribeByTypesAction(IEmail emailDal, IUserDAL userDal)
        {
            EmailDal = emailDal;

            UserDal = userDal;
		}

        /// <summary>
        /// The types arrive as a single string, and its format is left to the manager.
        /// </summary>
        public void InitActionParameters(string username, string types)
        {
            this.username = username;

            this.types = types;
        }

        protected override void DoProcess()
		{
            var manager = new EmailSubscriptionManager(EmailDal, UserDal);

            manager.UpdateUnsubscribedEmailTypes(username, types);
        }

		protected override bool Validate()
		{
            // Check if the username is disabled - Cannot change user's subscription while the user is disabled
            var userEntity = UserDal.GetSingle(username);

            // The comparison is exact and case-sensitive, so only a status of "disabled" blocks
            // the change and "Disabled" would pass.
            if (userEntity.Status.Equals("disabled"))
            {
                throw new Common.Exception.RALLEREXException(string.Format("Cannot change subscription for a disabled user '{0}'. Please enable the user first.", username), HttpStatusCode.Forbidden);
            }

            return true;
		}
	}
}
