/*
 * Returns whatever TruncateUserName on the user data layer gives for the stored name, with no
 * validation. UseSpecialUser is set on that data layer just before the call.
 */
using Unity.Attributes;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.User
{
    public class TruncateUserNameAction : BaseAction<string>
    {
        private IUserDAL UserDal { get; set; }
        private string userName;

        [InjectionConstructor]
        public TruncateUserNameAction(IUserDAL userDal)
        {
            UserDal = userDal;
        }

        public void InitActionParameters(string userName)
        {
            this.userName = userName;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            UserDal.UseSpecialUser = true;
            Result = UserDal.TruncateUserName(userName);
        }
    }
}
