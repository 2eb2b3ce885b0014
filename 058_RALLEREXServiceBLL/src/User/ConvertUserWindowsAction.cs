/*
 * Converts a local user into an Active Directory user in a given domain. Validate checks, in this
 * order, that the target is not the administrator, that a domain is given, that the user exists,
 * that the caller is an admin or the user itself, and that the account is still local. DoProcess
 * passes the whole parameter object to the data layer.
 */
using System.Net;
using Unity.Attributes;

using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Extensions;
using ToadBIIdentityService;


namespace RALLEREXService.BLL.User
{
    public class ConvertUserWindowsAction : BaseAction<object>
    {
        private ConvertUserWindowsParam data;

        private IUserDAL UserDal { get; set; }


        [InjectionConstructor]
        public ConvertUserWindowsAction(IUserDAL userDal, IUserContext userContext)
        {
            UserDal = userDal;
            LoginUserContext = userContext;
        }

        public void InitActionParameters(ConvertUserWindowsParam data)
        {
            this.data = data;
        }

        protected override bool Validate()
        {
            // The null guard lets a missing body fall through to the next check, which reports it
            // as BadRequest instead of failing here.
            if (data != null && data.UserName.EqualsIgnoreCase(ADMIN_USERNAME))
            {
                throw new RALLEREXException("Invalid operation on the Administrator.", HttpStatusCode.Forbidden);
            }

            if (data == null || string.IsNullOrWhiteSpace(data.Domain))
            {
                throw new RALLEREXException("You must specify an Active Directory domain name in the request body.", HttpStatusCode.BadRequest);
            }

            UserEntity user = UserDal.GetSingle(data.UserName);

            if (user == null)
            {
                throw new RALLEREXException(string.Format("User '{0}' does not exist.", data.UserName), HttpStatusCode.NotFound);
            }

            if (!IsLoginUserAdmin() && !LoginUserContext.UserName.Equals(data.UserName))
            {
                throw new RALLEREXException(string.Format("You do not have the rights to convert the user '{0}' to an Active Directory user.", data.UserName),
                          HttpStatusCode.Forbidden);
            }

            // A user who is already non-local is refused with Forbidden, so converting twice has
            // no effect on the store.
            if (!user.IsLocalUser)
            {
                throw new RALLEREXException(string.Format("The user '{0}' is already an Active Directory user.", data.UserName), HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            UserDal.ConvertUserWindows(data);
        }
    }
}
