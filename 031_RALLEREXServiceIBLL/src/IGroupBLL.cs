/*
 * Behind BLLAccess.GroupBLL. Delete, member listing and owner change identify a group by its name
 * string. CreateGroup returns a GroupNameBase, and adding and removing members share one
 * GroupMembers type.
 */
using RALLEREXService.Entity.Group;
using RALLEREXService.Entity.Exceptions;

namespace RALLEREXService.IBLL
{
    public interface IGroupBLL
    {
        GroupList ListGroups(ListGroupParams queryParams);

        GroupNameBase CreateGroup(NewGroup group);

        void DeleteGroup(string groupName);

        void UpdateGroup(NewGroup group);

        GroupMemberList ListGroupMembers(string groupName);

        void AddGroupMembers(GroupMembers members);

        void RemoveGroupMembers(GroupMembers members);

        void ChangeGroupOwner(string groupName, string groupOwner);
    }
}
