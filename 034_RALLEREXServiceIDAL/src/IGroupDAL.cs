/*
 * Declares group storage: lookup by name, listing all groups or those matching ListGroupParams,
 * create-or-update, deletion, adding and removing members, changing the owner, and
 * CheckDuplicateFullname, which tests a full name against a group name.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Group;

namespace RALLEREXService.IDAL
{
    public interface IGroupDAL : IConnectionInfo
    {
        GroupBase GetSingle(string groupName);

        List<GroupBase> ListGroups();

        List<GroupBase> ListGroups(ListGroupParams queryParams);

        void CreateOrUpdate(GroupEntity entity);

        void Delete(string groupName);

        bool CheckDuplicateFullname(string groupName, string fullName);

        void CreateGroupMembers(GroupMembers members);

        void DeleteGroupMembers(GroupMembers members);

        void ChangeGroupOwner(string groupName, string groupOwner);
    }
}
