/*
 * Replaces the sharing settings of a secured folder with those in a request body and carries them
 * to the objects inside it. Validate rejects the publish flow, checks the body, and loads the
 * current folder, which must exist, be secured and be managed by the caller. DoProcess then runs
 * in a fixed order. It pushes the new settings to the folder's objects when the member list
 * changed and writes visibility and can-manage. It loads the old members into case-insensitive
 * maps that mark everyone for deletion, then adds or updates the requested members, clearing their
 * marks. Finally it removes whoever is still marked and handles the caller's own entry.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using RALLEREXService.BLL.Artifact;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using Unity.Attributes;

namespace RALLEREXService.BLL.Folder
{
    public class UpdateFolderAction : BaseAction<object>
    {
        private IFolderDAL FolderDal { get; set; }
        private IUserDAL UserDal { get; set; }
        private IGroupDAL GroupDal { get; set; }
        private IArtifactDAL ArtifactDal { get; set; }

        /// <summary>
        /// newFolder is the request body, and oldFolder is the folder as stored before any change.
        /// oldFolder is loaded once in Validate and never reloaded, so later comparisons see the
        /// state before this update.
        /// </summary>
        private FolderEntity newFolder;
        private FolderEntity oldFolder;
        private UpdateFolderParams updateParams;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set while adding members when the caller asks to stay shared without manage rights. The
        /// add is held back until UpdatePermissionSharedSelf.
        /// </summary>
        private bool addSelfWithoutManager = false;
        /// <summary>
        /// Holds the publish right the caller requested, used only for that held-back add.
        /// </summary>
        private bool addSelfWithPublisher = false;
        /// <summary>
        /// Set when the caller is not kept in the new list; the removal is held back to the very
        /// end.
        /// </summary>
        private bool removeSelfAtLast = false;

        /// <summary>
        /// user -> SharedMember
        /// </summary>
        Dictionary<string, SharedMember> usersSharedWith;
        /// <summary>
        /// user -> bool (value = true means delete user)
        /// </summary>
        Dictionary<string, bool> usersSharedWith_to_delete;

        /// <summary>
        /// group -> SharedMember
        /// </summary>
        Dictionary<string, SharedMember> groupsSharedWith;
        /// <summary>
        /// group -> bool (value = true means delete group)
        /// </summary>
        Dictionary<string, bool> groupsSharedWith_to_delete;

        [InjectionConstructor]
        public UpdateFolderAction(IUserContext userContext, IFolderDAL folderDal, IUserDAL userDal, IGroupDAL groupDal, IArtifactDAL artifactDal)
        {
            FolderDal = folderDal;
            UserDal = userDal;
            GroupDal = groupDal;
            ArtifactDal = artifactDal;
            LoginUserContext = userContext;
        }

        public void InitActionParameters(FolderEntity folder, UpdateFolderParams updateParams)
        {
            newFolder = folder;
            this.updateParams = updateParams;
        }

        protected override bool Validate()
        {
            // In the publish flow, validation logs an error and returns false instead of throwing.
            if ("publish".EqualsIgnoreCase(updateParams.ActionBy))
            {
                log.Error("RALLEREX-12690 Not allow modifying secured folder permission at publishing flow.");
                return false;
            }

            if (null == newFolder)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            if (!newFolder.Visibility.EqualsIgnoreCase("SHARED"))        // Support public in the options, but not a feature
            {
                throw new RALLEREXException("The value of 'visibility' field of the folder is invalid", HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(newFolder.ModifiedBy))
            {
                throw new RALLEREXException("The value of 'modified_by' field can not be empty", HttpStatusCode.BadRequest);
            }

            // A missing list becomes empty, so the counts and loops below never meet null. An
            // empty list removes every existing member.
            if (null == newFolder.SharedWith)
            {
                newFolder.SharedWith = new List<SharedMember>();
            }

            if (newFolder.Visibility.EqualsIgnoreCase("SHARED") && newFolder.SharedWith != null)
            {
                foreach (var member in newFolder.SharedWith)
                {
                    // can_manage must parse as a boolean; no other field of the member is checked
                    // here.
                    if (!member.CanManage.IsValidBoolean())
                    {
                        throw new RALLEREXException("The value of 'can_manage' field can only be 'true' or 'false'", HttpStatusCode.BadRequest);
                    }
                }
            }

            // Validate passes only if the stored folder loads and the checks in
            // GetAndCheckOldFolder hold. Those checks throw on failure instead of returning false.
            return this.GetAndCheckOldFolder();
        }

        protected override void DoProcess()
        {
            // The order matters: the member maps must be built before adds and removals, adds must
            // clear deletion marks before removals run, and the caller's own entry comes last.
            this.SetFolderObjectsPermission();

            this.UpdatePermissionBaseInfo();

            this.SetOldSharedWithInfo();

            this.UpdatePermissionAddSharedWith();
            this.UpdatePermissionRemoveSharedWith();
            this.UpdatePermissionSharedSelf();
        }

        bool GetAndCheckOldFolder()
        {
            // include_shared_with should always be true
            oldFolder = FolderDal.GetSingle(newFolder.FolderId, true, "");
            if (null == oldFolder)
            {
                string temp_name = string.Format("id[{0}]", newFolder.FolderId);
                throw new RALLEREXException(string.Format("Folder '{0}' does not exist or is not shared with you.", temp_name), HttpStatusCode.Forbidden);
            }

            if (!oldFolder.IsSecured)
            {
                throw new RALLEREXException(string.Format("Can not change non-secured folder '{0}' permission", oldFolder.FolderName), HttpStatusCode.Forbidden);
            }

            if (!oldFolder.IsManager)
            {
                throw new RALLEREXException(string.Format("You do not have manage rights to {0} the folder '{1}'",
                    "update", oldFolder.FolderName), HttpStatusCode.Forbidden);
            }

            return true;
        }

        void SetFolderObjectsPermission()
        {
            if (!NeedToChangeObjectsPermission())
            {
                return;
            }

            var updateParams = new UpdateArtifactParams() { ActionBy = this.updateParams.ActionBy };
            // Every object in the folder is given the folder's visibility, CanManage and member
            // list through UpdateArtifactAction, keyed by its database and object names.
            var all_artifacts = this.FolderDal.ListObjects(newFolder.FolderId.ToString());

            foreach (var artifact_ent in all_artifacts)
            {
                var key = ArtifactUtils.FormatArtifactKey(artifact_ent.DatabaseName, artifact_ent.ObjectName);
                try
                {
                    var newArtifact = new ArtifactEntity(artifact_ent.DatabaseName, artifact_ent.ObjectName)
                    {
                        Visibility = this.newFolder.Visibility,
                        PublicCanManage = this.newFolder.CanManage.ToString(),
                        SharedWith = this.newFolder.SharedWith
                    };

                    var action = new UpdateArtifactAction(LoginUserContext, UserDal, GroupDal, ArtifactDal, FolderDal);
                    action.InitActionParameters(key, newArtifact, updateParams);
                    action.UpdateFolderObjectPermission();
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Failed to change artifact '{0}' permission. Error message: {1}", key, ex.Message);
                    continue;
                }
            }
        }

        /// <summary>
        /// True when the lists differ in size, when a new member has no old member of the same kind
        /// and name (compared case-insensitively), or when a matched member's manager flag differs.
        /// Example: old [alice as manager] and new [alice not manager] give true. The same names
        /// and flags in a different order give false.
        /// </summary>
        bool NeedToChangeObjectsPermission()
        {
            if (newFolder.SharedWith.Count != oldFolder.SharedWith.Count)
            {
                return true;
            }

            foreach (var newMemeber in newFolder.SharedWith)
            {
                var oldMember = oldFolder.SharedWith.Find(x => (x.isUser && x.UserName.EqualsIgnoreCase(newMemeber.UserName)) ||
                                                               (!x.isUser && x.GroupName.EqualsIgnoreCase(newMemeber.GroupName)));
                if (null == oldMember)
                {
                    return true;
                }

                if (oldMember.isManager != newMemeber.isManager)
                {
                    return true;
                }
            }

            return false;
        }

        void UpdatePermissionBaseInfo()
        {
            FolderDal.UpdatePermissionBaseInfo(newFolder.FolderId, newFolder.Visibility, newFolder.CanManage);
        }

        /// <summary>
        /// The keys are case-insensitive, so "Alice" and "alice" are one entry. Every old member
        /// starts with a true deletion mark, and the add step clears the marks of members kept in
        /// the new list.
        /// </summary>
        void SetOldSharedWithInfo()
        {
            usersSharedWith = new Dictionary<string, SharedMember>(StringComparer.OrdinalIgnoreCase);
            usersSharedWith_to_delete = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

            groupsSharedWith = new Dictionary<string, SharedMember>(StringComparer.OrdinalIgnoreCase);
            groupsSharedWith_to_delete = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

            foreach (var shared in oldFolder.SharedWith)        // Note: The collection SharedWith doesn't include self
            {
                if (shared.isUser)
                {
                    usersSharedWith.Add(shared.UserName, shared);
                    usersSharedWith_to_delete.Add(shared.UserName, true);
                }
                else // group
                {
                    groupsSharedWith.Add(shared.GroupName, shared);
                    groupsSharedWith_to_delete.Add(shared.GroupName, true);
                }
            }
        }

        void UpdatePermissionAddSharedWith()
        {
            if (!newFolder.Visibility.EqualsIgnoreCase("SHARED") ||
                null == newFolder.SharedWith)
            {
                return;
            }

            foreach (var member in newFolder.SharedWith)
            {
                if (member.isUser)  // is user
                {
                    if (CheckSharedWithCanAddUser(member))
                    {
                        FolderDal.ShareFolderAddMember(newFolder.FolderId, member);
                    }
                }
                else // group
                {
                    // Any group in the new list is kept. It is sent to the data layer only when it
                    // is new or its manager or publisher flag changed.
                    groupsSharedWith_to_delete[member.GroupName] = false;

                    // Currently, Group can not be manager
                    if (!groupsSharedWith.ContainsKey(member.GroupName) ||
                        groupsSharedWith[member.GroupName].isManager != member.isManager ||
                        groupsSharedWith[member.GroupName].isPublisher != member.isPublisher)
                    {
                        FolderDal.ShareFolderAddMember(newFolder.FolderId, member);
                    }
                }
            }
        }

        void UpdatePermissionRemoveSharedWith()
        {
            // Walks the maps by index with ElementAt. A mark still true after the adds means that
            // user or group is not in the new list.
            for (int index = 0; index < usersSharedWith_to_delete.Count; ++index)
            {
                var user_name = usersSharedWith_to_delete.ElementAt(index).Key;
                var bDelete = usersSharedWith_to_delete.ElementAt(index).Value;
                if (!bDelete) continue;

                if (user_name.EqualsIgnoreCase(LoginUserContext.UserName))
                {
                    // Always remove self at last,
                    // because after this action, current user will lose the manage permission of this folder
                    removeSelfAtLast = true;
                    continue;
                }

                FolderDal.ShareFolderRemoveUser(newFolder.FolderId, user_name);
                usersSharedWith_to_delete[user_name] = false;
            }

            for (int index = 0; index < groupsSharedWith_to_delete.Count; ++index)
            {
                var group_name = groupsSharedWith_to_delete.ElementAt(index).Key;
                var bDelete = groupsSharedWith_to_delete.ElementAt(index).Value;
                if (!bDelete) continue;

                FolderDal.ShareFolderRemoveGroup(newFolder.FolderId, group_name);
                groupsSharedWith_to_delete[group_name] = false;
            }
        }

        void UpdatePermissionSharedSelf()
        {
            if (!newFolder.Visibility.EqualsIgnoreCase("SHARED"))
            {
                return;
            }

            // The caller asked to stay shared without manage rights, so the caller is re-added as
            // a plain member with the remembered publish right, and only after all other changes.
            if (addSelfWithoutManager)
            {
                var member = new SharedMember()
                {
                    UserName = LoginUserContext.UserName,
                    CanManage = "false",
                    CanPublish = this.addSelfWithPublisher.ToString()
                };
                FolderDal.ShareFolderAddMember(newFolder.FolderId, member);
            }

            // Always remove self at last
            if (removeSelfAtLast)
            {
                FolderDal.ShareFolderRemoveUser(newFolder.FolderId, LoginUserContext.UserName);
            }
        }

        /// <summary>
        /// Check the member (should be the shared with user) can be added to folder, 
        /// Admin/Self/Others may have different rules
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        bool CheckSharedWithCanAddUser(SharedMember member)
        {
            // Returns true only when the user must be written. The admin entry is never written,
            // and the caller's own entry is written only with manage rights. An existing member is
            // written only when a flag changed.
            if (member.UserName.EqualsIgnoreCase(ADMIN_USERNAME)) //Admin
            {
                //ignore Admin, and do not change Admin permission to this folder
                usersSharedWith_to_delete[member.UserName] = false;
                return false;
            }

            // When the caller keeps manage rights, the check falls through to the rule for other
            // members. Without them, the add is held back and false is returned.
            if (member.UserName.EqualsIgnoreCase(LoginUserContext.UserName)) // Self
            {
                usersSharedWith_to_delete[member.UserName] = false;

                // Remembered for the held-back add in UpdatePermissionSharedSelf.
                addSelfWithPublisher = member.CanPublish.ToBoolean();

                if (!member.CanManage.ToBoolean())
                {
                    addSelfWithoutManager = true;
                    return false;
                }
            }
            
            // An existing member with the same manager and publisher flags needs no write; a new
            // user or a changed flag returns true. Example: bob, stored as a publisher without
            // manage rights and requested the same way, gives false.
            if (usersSharedWith.ContainsKey(member.UserName)) // Others
            {
                usersSharedWith_to_delete[member.UserName] = false;

                if (usersSharedWith[member.UserName].isManager == member.isManager &&
                    usersSharedWith[member.UserName].isPublisher == member.isPublisher)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
