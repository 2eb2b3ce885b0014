using RALLEREXService.Entity.Group;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.Group
{
    /// <summary>
    /// Each call resolves a new action from the container, sets its input, then runs Process.
    /// </summary>
    public class GroupBLL : IGroupBLL
    {
        /// <summary>
        /// Lists the groups.
        /// </summary>
        /// <returns>Group List</returns>
        public GroupList ListGroups(ListGroupParams queryParams)
        {
            // Process runs Validate before DoProcess; Result is read only after it completes.
            var listGroupsAction = UnityIocHelper.DALInstance.GetService<ListGroupsAction>();
            listGroupsAction.InitActionParameters(queryParams);
            listGroupsAction.Process();
            return listGroupsAction.Result;
        }

        /// <summary>
        /// Creates the group.
        /// </summary>
        /// <returns>New group</returns>
        /// <param name="group">group to create</param>
        public GroupNameBase CreateGroup(NewGroup group) {
            // The result carries the generated name when a local group was created without one.
            var createGroupAction = UnityIocHelper.DALInstance.GetService<CreateGroupAction>();
            createGroupAction.InitActionParameters(group);
            createGroupAction.Process();
            return createGroupAction.Result;
        }
        /// <summary>
        /// Deletes the group.
        /// </summary>
        /// <param name="groupName">Group name.</param>
        public void DeleteGroup(string  groupName)
        {
            // Throws when the group is missing or the caller lacks rights; nothing is returned.
            var deleteGroupAction = UnityIocHelper.DALInstance.GetService<DeleteGroupAction>();
            deleteGroupAction.InitActionParameters(groupName);
            deleteGroupAction.Process();
        }

        /// <summary>
        /// Update the group.
        /// </summary>
        /// <param name="group">Group.</param>
        public void UpdateGroup(NewGroup group)
        {
            // Update shares the create checks, but AD groups are refused.
            var updateGroupAction = UnityIocHelper.DALInstance.GetService<UpdateGroupAction>();
            updateGroupAction.InitActionParameters(group);
            updateGroupAction.Process();
        }
        /// <summary>
        /// Lists the group members.
        /// </summary>
        /// <returns>Group member list</returns>
        /// <param name="groupName">Group name.</param>
        public GroupMemberList ListGroupMembers(string groupName)
        {
            // Throws NotFound for an unknown group instead of returning an empty list.
            var listGroupMemberAction = UnityIocHelper.DALInstance.GetService<ListGroupMembersAction>();
            listGroupMemberAction.InitActionParameters(groupName);
            listGroupMemberAction.Process();
            return listGroupMemberAction.Result;
        }

        /// <summary>
        /// Add the group members.
        /// </summary>
        /// <param name="members">Member group info.</param>
        public void AddGroupMembers(GroupMembers members)
        {
            // Local groups only; members are added by the data layer.
            var addGroupMemberAction = UnityIocHelper.DALInstance.GetService<AddGroupMembersAction>();
            addGroupMemberAction.InitActionParameters(members);
            addGroupMemberAction.Process();
        }

        /// <summary>
        /// Remove the group members.
        /// </summary>
        /// <param name="members">Member group info.</param>
        public void RemoveGroupMembers(GroupMembers members)
        {
            // Local groups only; the names given are removed.
            var removeGroupMemberAction = UnityIocHelper.DALInstance.GetService<RemoveGroupMembersAction>();
            removeGroupMemberAction.InitActionParameters(members);
            removeGroupMemberAction.Process();
        }

        /// <summary>
        /// Changes the group owner.
        /// </summary>
        /// <param name="groupName">Group</param>
        /// <param name="groupOwner">New Owner</param>
        public void ChangeGroupOwner(string groupName, string groupOwner) {
            // Both values are passed to the action unchecked here.
            var changeGroupOwnerAction = UnityIocHelper.DALInstance.GetService<ChangeGroupOwnerAction>();
            changeGroupOwnerAction.InitActionParameters(groupName, groupOwner);
            changeGroupOwnerAction.Process();
        }

    }
}
