/*
 * Returns the users in a named group, after checking that a name was given (400 if not) and that
 * the group exists (404 if not). InitActionParameters supplies the name and must be called before
 * Validate and DoProcess. No ownership or admin check is made, so any login user may list the
 * members.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Group;


namespace RALLEREXService.BLL.Group
{
    public class ListGroupMembersAction : BaseAction<GroupMemberList>
    {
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

        private string groupName;

        [InjectionConstructor]
        public ListGroupMembersAction(ToadBIIdentityService.IUserContext userContext,
            RALLEREXService.IDAL.IUserDAL userDal,
            RALLEREXService.IDAL.IGroupDAL groupDal)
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
            // `group` is only a true/false existence flag here, not the group record.
            var group = GroupUtils.CheckExists(this.GroupDal, groupName);
            if (!group)
            {
                throw new RALLEREXException(string.Format("Group '{0}' does not exist.", groupName), HttpStatusCode.NotFound);
            }
            return true;
        }

        protected override void DoProcess()
        {
            this.Result = new GroupMemberList();
            // Members come from the user DAL, not the group DAL, and Count is set from the size of
            // the returned list.
            this.Result.Members = this.UserDal.ListUsersOfGroup(groupName);
            this.Result.Count = this.Result.Members.Count;
        }
    }
}
