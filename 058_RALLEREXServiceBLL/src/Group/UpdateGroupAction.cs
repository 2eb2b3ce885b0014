/*
 * Updates an existing local group using the shared validation and save in
 * CreateOrUpdateBaseAction. Since DoProcess is not overridden, the base saves the row and then
 * syncs local members when a list is supplied. Validate adds an existence check, refuses AD
 * groups, and limits updates to an admin or the owner.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Group;
using RALLEREXService.IDAL;
using DALSettings = RALLEREXService.IDAL.ISetting;

namespace RALLEREXService.BLL.Group
{
    public class UpdateGroupAction : CreateOrUpdateBaseAction<object>
    {
        [InjectionConstructor]
        public UpdateGroupAction(ToadBIIdentityService.IUserContext userContext, IUserDAL userDal, IGroupDAL groupDal, DALSettings settingDal, IEmail emailDal)
            : base(userContext, userDal, groupDal, settingDal, emailDal)
        {

        }

        public void InitActionParameters(NewGroup group) {
            this.group = group;
        }

        protected override bool Validate()
        {
            // The base checks report failure by throwing. Because they include the group-creation
            // role check, an update also needs the role required to create groups.
            base.Validate();

            var oriGroup = GroupUtils.GetSingle(this.GroupDal, group.GroupName);
            if (oriGroup == null)
            {
                throw new RALLEREXException(string.Format("Group '{0}' does not exist.", group.GroupName), HttpStatusCode.NotFound);
            }
            // The group is refused if either the request or the stored group is an AD group.
            if (this.group.IsADGroup || oriGroup.IsADGroup)
            {
                throw new RALLEREXException("Unsupported operation for Active Directory group", HttpStatusCode.BadRequest);
            }

            // Local groups are named by FullName in the message, because their GroupName may be a
            // generated identifier.
            var groupName = this.group.IsLocalGroup ? this.group.FullName : this.group.GroupName;
            if (!this.IsLoginUserAdmin() && !this.LoginUserContext.UserName.EqualsIgnoreCase(oriGroup.Owner))
            {
                throw new RALLEREXException(string.Format("You do not have the rights to delete the group '{0}'", groupName), HttpStatusCode.Forbidden);
            }

            return true;
        }
    }
}
