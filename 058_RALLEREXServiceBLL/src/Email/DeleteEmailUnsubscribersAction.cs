/*
 * Takes users off the email unsubscribers list by calling SubscribeByUsers, then refreshes each
 * user's cached unsubscription state. The server property list is read once and reused for every
 * user in the loop.
 */
using RALLEREXService.BLL.User;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Setting;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Email
{
    /// <summary>
    /// This action adds users to the subscribers list.
    /// </summary>
    internal class DeleteEmailUnsubscribersAction : BaseAction<object>
    {
        private string[] users;

        #region init action
        private IUserDAL UserDal { get; set; }
        private IEmail EmailDal { get; set; }
        private ISetting SettingDal { get; set; }

        [InjectionConstructor]
        public DeleteEmailUnsubscribersAction(IUserDAL userDal, IEmail emailDal, ISetting settingDal)
        {
            this.UserDal = userDal;
            this.EmailDal = emailDal;
            this.SettingDal = settingDal;
        }

        public void InitActionParameters(string[] users)
        {
            this.users = users;
        }
        #endregion

        protected override void DoProcess()
        {
            // The cache refresh comes after SubscribeByUsers, so it runs only if that call does
            // not throw.
            new EmailSubscriptionManager(EmailDal, UserDal).SubscribeByUsers(users);

            // Set Email subscription information in cache.
            PropertyList serverPropertyList = this.SettingDal.GetPropertyList("");
            // An empty users array skips the loop, but the property list is still read.
            foreach (string user in users)
            {
                UserUtils.SetUserEmailUnsubscription(user, serverPropertyList, EmailDal);
            }
        }

        protected override bool Validate()
        {
            return true;
        }
    }
}
