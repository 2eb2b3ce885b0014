/*
 * Unsubscribes a user from one email type. The stored username and type go unchanged to an
 * EmailSubscriptionManager built from the injected email and user data-access objects, and
 * Validate performs no checks.
 */
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Logger;
using RALLEREXService.IBLL;
using Unity.Attributes;
using RALLEREXService.Entity.Email;

namespace RALLEREXService.BLL.Email
{
	internal class UnsubscribeByTypeAction : BaseAction<object>
	{
		private IUserDAL UserDal { get; set; }

		private IEmail EmailDal { get; set; }

        private string username;

        private string type;


        [InjectionConstructor]
        public UnsubscribeByTypeAction(IUserDAL userDal, IEmail emailDal)
		{
			UserDal = userDal;

            EmailDal = emailDal;
        }

        public void InitActionParameters(string username, string type)
        {
            this.username = username;

            this.type = type;
        }

        /// <summary>
        /// Sets the parameters at construction instead of through InitActionParameters, and assigns
        /// no data-access objects.
        /// </summary>
        public UnsubscribeByTypeAction(string username, string type)
        {
            this.username = username;

            this.type = type;
        }

        protected override void DoProcess()
		{
            var manager = new EmailSubscriptionManager(EmailDal, UserDal);

            // Nothing checks username or type first, so null or empty values reach the manager as
            // given.
            manager.UnsubscribeByType(this.username, this.type);
        }

		protected override bool Validate()
		{
			return true;
		}
	}
}
