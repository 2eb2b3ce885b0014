/*
 * Lists users. A user name in the parameter returns just that user; otherwise all users are
 * returned, including disabled ones when the parameter asks for them. Validate accepts every
 * request, so userParam must be set through InitActionParameters before DoProcess runs.
 */
using System.Collections.Generic;
using Unity.Attributes;

using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.User
{
    public class ListUsersAction : BaseAction<ListUsers>
    {
        private UserParam userParam;

        private IUserDAL UserDal { get; set; }

        [InjectionConstructor]
        public ListUsersAction(IUserDAL userDal)
        {
            UserDal = userDal;
        }

        public void InitActionParameters(UserParam userParam)
        {
            this.userParam = userParam;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            ListUsers listUsers = new ListUsers();

            // A name lookup always produces a list; it holds zero or one entry, and Count is
            // assigned only when the user is found.
            if (!string.IsNullOrEmpty(userParam.UserName))
            {
                UserEntity userEntity = UserDal.GetSingle(userParam.UserName);
                listUsers.Users = new List<UserEntity>();
                if (userEntity != null)
                {
                    listUsers.Users.Add(userEntity);
                    listUsers.Count = listUsers.Users.Count;
                }
            }
            else
            {
                // IncludeDisableUser is passed straight to the store, which decides the filtering.
                var users = UserDal.ListUsers(userParam.IncludeDisableUser);
                listUsers.Users = users;
                listUsers.Count = listUsers.Users.Count;
            }

            Result = listUsers;
        }
    }
}
