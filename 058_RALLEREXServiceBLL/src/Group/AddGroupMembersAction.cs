/*
 * Validates and applies a request to add users to an existing local group. InitActionParameters
 * must be called first, because Validate and DoProcess both read the stored request and Validate
 * reads its fields without a null check. Validate runs cheap request checks before any lookups,
 * then the group lookup, then the permission check.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Group;

namespace RALLEREXService.BLL.Group
{
    public class AddGroupMembersAction : BaseAction<object>
    {
        /// <summary>
        /// Request holding the target group name and the user names to add.
        /// </summary>
        private GroupMembers groupMembers;

        /// <summary>
        /// Gets or sets the user dal
        /// </summary>
        /// <value>The user dal</value>
        private RALLEREXService.IDAL.IUserDAL UserDal { get; set; }

        /// <summary>
        /// Gets or sets the group dal
        /// </summary>
        /// <value>The group dal</value>
        private RALLEREXService.IDAL.IGroupDAL GroupDal { get; set; }

        [InjectionConstructor]
        public AddGroupMembersAction(ToadBIIdentityService.IUserContext userContext,
            RALLEREXService.IDAL.IUserDAL userDal,
            RALLEREXService.IDAL.IGroupDAL groupDal)
        {
            this.UserDal = userDal;
            this.GroupDal = groupDal;
            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(GroupMembers groupMembers) {
            this.groupMembers = groupMembers;
        }

        /// <summary>
        /// Checks run in a fixed order, so the caller sees the first failure only. A blank name
        /// gives 400, a missing group 404, and an AD group or a caller without rights 403.
        /// </summary>
        protected override bool Validate()
        {
            if (string.IsNullOrWhiteSpace(groupMembers.GroupName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "groupname"), HttpStatusCode.BadRequest);
            }

            if (groupMembers.Members == null || groupMembers.Members.Count == 0)
            {
                throw new RALLEREXException("Request body must define 'members_to_add' array attribute", HttpStatusCode.BadRequest);
            }

            var group = this.GroupDal.GetSingle(groupMembers.GroupName);
            if (group == null)
            {
                throw new RALLEREXException(string.Format("Group '{0}' does not exist.", groupMembers.GroupName), HttpStatusCode.NotFound);
            }

            // Membership of AD groups cannot be edited through this action, even by an admin.
            if (group.IsADGroup)
            {
                throw new RALLEREXException(string.Format("Unsupported operation for Active Directory group", groupMembers.GroupName), HttpStatusCode.Forbidden);
            }

            // Only an admin or the group's owner may change members; the owner name is compared
            // without regard to case.
            if (!this.IsLoginUserAdmin() && !this.LoginUserContext.UserName.EqualsIgnoreCase(group.Owner))
            {
                throw new RALLEREXException(string.Format("You do not have the rights to update the group '{0}'", groupMembers.GroupName), HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            // The whole request goes to the DAL as given; the member names are not checked here
            // against existing users.
            this.GroupDal.CreateGroupMembers(groupMembers);
        }
    }
}
