/*
 * Puts each named user on the email unsubscribers list. It hands the array set through
 * InitActionParameters to an EmailSubscriptionManager built from the injected email and user DALs.
 * Validate accepts every input, so the array reaches UnsubscribeByUsers as given.
 */
using RALLEREXService.BLL.User;
using RALLEREXService.Common.Exception;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Email
{
    /// <summary>
    /// This action adds users to the unsubscribers list.
    /// </summary>
    internal class AddEmailUnsubscribersAction : BaseAction<object>
    {
        private string[] users;

        #region init action
        private IUserDAL UserDal { get; set; }
        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public AddEmailUnsubscribersAction(IUserDAL userDal, IEmail emailDal)
        {
            this.UserDal = userDal;
            this.EmailDal = emailDal;
        }

        public void InitActionParameters(string[] users)
        {
            this.users = users;
        }
        #endregion

        protected override void DoProcess()
        {
            // InitActionParameters must run first; until it does, users is still null here.
            new EmailSubscriptionManager(EmailDal, UserDal).UnsubscribeByUsers(users);
        }

        protected override bool Validate()
        {
            return true;
        }
    }
}
