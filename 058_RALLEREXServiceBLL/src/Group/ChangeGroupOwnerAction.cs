/*
 * Transfers ownership of a group to another user. InitActionParameters stores the names, Validate
 * checks them and loads the group, and DoProcess changes the owner and writes an audit entry.
 * Validate keeps the loaded group and its display name in fields that DoProcess reads, so
 * DoProcess depends on Validate having run first on the same instance.
 */
using System.Linq;
using log4net;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.Log;
using RALLEREXService.Common.Exception;
using System.Net;
using RALLEREXService.BLL.User;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity;
using Unity.Attributes;

namespace RALLEREXService.BLL.Group
{
    public class ChangeGroupOwnerAction : BaseAction<object>
    {
        private string groupName;
        private string groupOwner;

        private string groupNameForShow;
        private Entity.Group.GroupBase group;

        private IUserDAL UserDal;
        private IGroupDAL GroupDal;
        private IAuditLogDAL AuditLogDal;

        [InjectionConstructor]
        public ChangeGroupOwnerAction(IUserContext userContext, IUserDAL userDal, IGroupDAL groupDal, IAuditLogDAL logDal)
        {
            this.UserDal = userDal;
            this.GroupDal = groupDal;
            this.AuditLogDal = logDal;
            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(string groupName, string groupOwner)
        {
            this.groupName = groupName;
            this.groupOwner = groupOwner;
        }

        /// <summary>
        /// Checks run in order, and the first failure throws with an HTTP status. A missing name
        /// gives 400 and an unknown group gives 404. A caller who is neither admin nor the current
        /// owner gives 403, and so does a domain group. An unknown new owner gives 404.
        /// </summary>
        protected override bool Validate()
        {
            if (string.IsNullOrWhiteSpace(groupName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "groupName"), HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(groupOwner))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "groupOwner"), HttpStatusCode.BadRequest);
            }

            group = GroupDal.GetSingle(groupName);
            if (group == null)
            {
                throw new RALLEREXException(string.Format("Group '{0}' does not exist.", groupName), HttpStatusCode.NotFound);
            }

            // Messages and the audit text show local groups by FullName and other groups by
            // GroupName.
            groupNameForShow = group.IsLocalGroup ? group.FullName : group.GroupName;

            // The current owner is matched against the login name ignoring case.
            if (!IsLoginUserAdmin() && !LoginUserContext.UserName.EqualsIgnoreCase(group.Owner))
            {
                throw new RALLEREXException(string.Format("You do not have the rights to change the group '{0}' owner", groupNameForShow), HttpStatusCode.Forbidden);
            }

            if (group.IsADGroup)
            {
                throw new RALLEREXException("Cannot change domain group owner", HttpStatusCode.Forbidden);
            }

            if (!UserUtils.CheckExists(UserDal, groupOwner))
            {
                throw new RALLEREXException(string.Format("User '{0}' does not exist.", groupOwner), HttpStatusCode.NotFound);
            }

            return true;
        }

        protected override void DoProcess()
        {
            // Special-user mode is switched on after Validate's lookups have run, so only the
            // owner change and later calls on this instance use it.
            GroupDal.UseSpecialUser = true;
            this.GroupDal.ChangeGroupOwner(groupName, groupOwner);

            // group.Owner comes from the entity loaded in Validate, so it names the previous
            // owner. Example: "Transfer group 'Sales' owner from 'ownerA' to 'ownerB'."
            string details = string.Format("Transfer group '{0}' owner from '{1}' to '{2}'.", groupNameForShow, group.Owner, groupOwner);
            this.AuditLogDal.InsertAuditLog(AuditLogEvent.GROUP_OWNER_TRANSFERRED, string.Empty, string.Empty, details);
        }

    }
}
