/*
 * Returns the internal users from UserUtils, wrapped in a ListUsers result whose Count is the list
 * size, with no validation beyond returning true.
 */
using RALLEREXService.Entity.User;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.User
{
    public class ListInternalUsersAction : BaseAction<ListUsers>
    {
        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            ListUsers listUsers = new ListUsers();
            listUsers.Users = UserUtils.GetInternalUsers();
            listUsers.Count = listUsers.Users.Count;
            Result = listUsers;
        }
    }
}
