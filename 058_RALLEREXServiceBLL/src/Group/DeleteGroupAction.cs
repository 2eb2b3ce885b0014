/*
 * Deletes a group after checking the name, the group's existence and the caller's rights. An admin
 * may delete any group, while an owner may delete only their own non-AD groups.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;

namespace RALLEREXService.BLL.Group
{
    public class DeleteGroupAction : BaseAction<object>
    {
        private string groupName;


        private RALLEREXService.IDAL.IUserDAL UserDal { get; set; }

        private RALLEREXService.IDAL.IGroupDAL GroupDal { get; set; }

        [InjectionConstructor]
        public DeleteGroupAction(ToadBIIdentityService.IUserContext userContext, RALLEREXService.IDAL.IUserDAL userDal, RALLEREXService.IDAL.IGroupDAL groupDal)
        {
            this.UserDal = userDal;
            this.GroupDal = groupDal;
            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(string groupName) {
            this.groupName = groupName;
        }

        protected override bool Validate()
        {
            if(string.IsNullOrWhiteSpace(groupName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "groupname"), HttpStatusCode.BadRequest);
            }

            var group = this.GroupDal.GetSingle(groupName);
            if (group == null)
            {
                throw new RALLEREXException(string.Format("Group '{0}' does not exist.", groupName), HttpStatusCode.NotFound);
            }
            // Error messages show FullName for local groups, whose GroupName may be a generated
            // identifier rather than a readable name.
            var groupNameForAlert = group.IsLocalGroup ? group.FullName : group.GroupName;

            // Computed once and used by both permission checks below.
            var isLoginUserAdmin = this.IsLoginUserAdmin();
            if (!isLoginUserAdmin && !this.LoginUserContext.UserName.EqualsIgnoreCase(group.Owner))
            {
                throw new RALLEREXException(string.Format("You do not have the rights to delete the group '{0}'", groupNameForAlert), HttpStatusCode.Forbidden);
            }

            // AD groups can be deleted only by an admin, even when the caller owns them.
            if (!isLoginUserAdmin && group.IsADGroup)
            {
                throw new RALLEREXException(string.Format("You do not have the rights to delete the group '{0}'", groupNameForAlert), HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            // Deletes by the name the caller supplied, which Validate has confirmed exists.
            this.GroupDal.Delete(this.groupName);
        }
    }
}
