/*
 * Applies a client's partial update to a stored artifact: display name, tags, force-update flag,
 * folder placement, visibility and sharing, and extra properties. Validate runs a fixed chain of
 * checks. These checks also resolve the source and target folders and, for moves across secured
 * folders, rewrite the requested sharing to follow the folder. DoProcess then writes each change
 * through the artifact and folder DALs. Permission rewriting either replaces the whole shared-with
 * list when a visibility is sent, or otherwise only merges description and public-manage.
 * Notification session variables are switched off around owner-related changes and reset in a
 * finally block, and linked SQL objects get the same permissions through a nested instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

using ToadBIIdentityService;

using RALLEREXService.BLL.Folder;
using RALLEREXService.BLL.Group;
using RALLEREXService.BLL.User;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.User;

using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class UpdateArtifactAction : BaseArtifactAction<object>
    {
        #region Members

        /// <summary>
        /// The requested changes; null or empty members mean the stored value is left unchanged.
        /// CheckAndChangePermissionForMoveFolder may overwrite its Visibility, PublicCanManage and
        /// SharedWith so that later steps apply the folder's sharing.
        /// </summary>
        private ArtifactEntity newArtifact;
        /// <summary>
        /// Snapshot of the stored artifact, taken from artifact after base.Validate; its Owner is
        /// blanked when moving out of a secured folder.
        /// </summary>
        private ArtifactEntity oldArtifact;
        /// <summary>
        /// Set when the caller lists themselves without manage rights; the add is deferred to
        /// UpdatePermissionSharedSelf.
        /// </summary>
        private bool addSelfWithoutManager;
        /// <summary>
        /// Set when the caller's own share entry is due for removal; that removal is deferred until
        /// every other share change is done.
        /// </summary>
        private bool removeSelfAtLast;
        /// <summary>
        /// Lets the stored owner's share entry be removed; set when permissions are copied from a
        /// folder or applied to a linked object.
        /// </summary>
        private bool updatePermissionFromFolder;
        /// <summary>
        /// Set only for a move out of a secured folder into a non-secured one; makes
        /// MoveFromSecuredToNonSecuredFolder create the move notification.
        /// </summary>
        private bool MoveFolderToCreateNotification;

        /// <summary>
        /// Existing user shares keyed by user name, loaded by GetOldSharedWithInfo.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, SharedMember> usersSharedWith;
        /// <summary>
        /// Per existing user, true while the share is still due for removal; the add step flips
        /// kept entries to false and the remove step deletes the rest.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, bool> usersSharedWith_to_delete;

        /// <summary>
        /// The same pair for groups, keyed by group name.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, SharedMember> groupsSharedWith;
        private System.Collections.Generic.Dictionary<string, bool> groupsSharedWith_to_delete;

        /// <summary>
        /// Target and source folders; each is resolved at most once and left null when no move is
        /// requested, which makes every folder-related step do nothing.
        /// </summary>
        private FolderEntity newFolder;
        private FolderEntity oldFolder;

        #endregion Members

        #region Properties

        public UpdateArtifactParams updateParams { get; set; }

        private ArtifactKey artifactKeyValue;
        /// <summary>
        /// Target folder id; stays -1 until a folder path or id is resolved.
        /// </summary>
        private int folder_parent_id = -1;

        /// <summary>
        /// Id of the folder currently holding the object; stays -1 if the object is in no folder or
        /// no move was checked.
        /// </summary>
        private int old_folder_parent_id = -1;

        /// <summary>
        /// Built lazily on first use from databaseName and objectName and then cached, so it
        /// reflects their values at that moment.
        /// </summary>
        private ArtifactKey ArtifactKeyValue
        {
            get
            {
                if (artifactKeyValue == null) artifactKeyValue = new ArtifactNameBase() { DatabaseName = databaseName, ObjectName = objectName };
                return artifactKeyValue;
            }
        }

        private IFolderDAL FolderDal { get; set; }

        private IGroupDAL GroupDal { get; set; }

        private enum SessionType
        {
            Move,
            Shared,
            Unshared,
            SharedCheck,
            Publish
        };

        #endregion Properties

        #region public Method

        /// <summary>
        /// Unity picks this constructor for injection; the folder and group DALs are kept here
        /// while the user and artifact DALs go to the base class.
        /// </summary>
        [InjectionConstructor]
        public UpdateArtifactAction(IUserContext userContext, IUserDAL userDal, IGroupDAL groupDal, IArtifactDAL artifactDal, IFolderDAL folderDal)
            : base(userContext, userDal, artifactDal)
        {
            FolderDal = folderDal;
            GroupDal = groupDal;
        }

        #region Override method

        /// <summary>
        /// Must run before Validate or UpdateFolderObjectPermission, since both read newArtifact;
        /// updateParams may be null, which only means the move is not a publish.
        /// </summary>
        public void InitActionParameters(string artifactkey, ArtifactEntity artifact, UpdateArtifactParams updateParams)
        {
            InitBaseActionParameters(artifactkey);
            newArtifact = artifact;
            this.updateParams = updateParams;
        }

        protected override void SetSupportedTypes()
        {
        }

        /// <summary>
        /// Order matters here. oldArtifact is taken from artifact only after base.Validate, and the
        /// snapshot and permission checks need it. CheckMoveFolder fills the folder ids and folders
        /// that CheckAndChangePermissionForMoveFolder and the name check use. The sharing check
        /// runs after the move check, so it also covers sharing copied from a folder. A null body
        /// is rejected with 400 before anything else.
        /// </summary>
        protected override bool Validate()
        {
            if (newArtifact == null) throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);

            ArtifactUtils.CheckArtifactTags(newArtifact.Tags);
            this.CheckForceUpdate();
            base.Validate();
            CheckSharedPremission();
            oldArtifact = artifact;
            CheckSnapshot();
            // Runs before the move step rewrites Visibility, so sharing derived from a folder is
            // not blocked by this check.
            CheckPremission();//Check Permission
            CheckMoveFolder();
            CheckAndChangePermissionForMoveFolder();
            CheckSharedUsersAndGroups();
            this.CheckFolderObjectNameExitst();

            return true;
        }

        /// <summary>
        /// The publish flag is set first, and every notification flag is restored in finally even
        /// when a step throws. Placement into a secured folder happens before permissions are
        /// rewritten; placement into a non-secured folder happens after.
        /// </summary>
        protected override void DoProcess()
        {
            try
            {
                SetSessionForMoveObjectActionByPublish();
                UpdateDisplayName();
                UpdateTags();
                UpdateForceUpdate();
                MoveFromSecuredToNonSecuredFolder();//Deal with securedFolders==>NonsecuredFolder
                UpdateSecuredFoldersObject();
                this.UpdatePermission();
                UpdateNonSecuredcFoldersObject();
                UpdateExtraProperties();
            }
            finally
            {
                UpdateSessionVariable();
            }
        }

        /// <summary>
        /// Applies permissions without the full update. It skips the lock check, runs only the base
        /// validation and marks the change as folder-driven, so the owner's share can be dropped
        /// too. It returns silently if base validation fails.
        /// </summary>
        public void UpdateFolderObjectPermission()
        {
            isNeedCheckLocked = false;
            if (!base.Validate()) return;
            oldArtifact = artifact;
            updatePermissionFromFolder = true;
            UpdatePermission();
        }

        #endregion Override method

        #endregion Method

        #region Updatre Permission

        /// <summary>
        /// 1.remove all persmission first except admin of sysytem and owner.
        /// 2.Add all in List newArtifact.SharedWith
        /// 3.Set public or private
        /// 4.If Shared to self and not in List newArtifact.SharedWith.
        ///  4.0 In case Shared to self witch is added in 1 and can not manage
        ///  4.1 Remove Self for Admin users
        ///  4.2 Remove for created user
        /// </summary>

        private bool NeedToUpdateVisibilityAndSharedWith
        {
            // A visibility in the request switches to full replacement of the sharing list;
            // without one, only description and public-manage are merged.
            get
            {
                return newArtifact.Visibility != null;
            }
        }

        /// <summary>
        /// Full path: write base info, load current shares, add requested ones while marking kept
        /// entries, and remove everything still marked. It then handles the caller's own deferred
        /// add or removal, the target folder owner's grant, move notifications and, last, linked
        /// SQL objects.
        /// </summary>
        private void UpdatePermission()
        {
            if (NeedToUpdateVisibilityAndSharedWith)
            {
                UpdatePermissionBaseInfo();//Update Description & Visibility & PublicCanmanage First
                GetOldSharedWithInfo();//Get Old SharedWith Information
                UpdatePermissionAddSharedWith();//Add
                UpdatePermissionRemoveSharedWith();
                UpdatePermissionSharedSelf();
                UpdatePermissionFolderOwner();
                CreateOwnerEmailNotificationForMoveFolder();
                UpdateRelationPermission();
            }
            else
            {
                UpdatePermissionPublicCanManage();
            }
        }

        #endregion Updatre Permission

        #region SessionVariable

        /// <summary>
        /// Reads MoveFolderByPublish, so the folder fields in newArtifact must already be set; the
        /// finally in DoProcess sets this flag back to false.
        /// </summary>
        private void SetSessionForMoveObjectActionByPublish()
        {
            this.SetSessionVariable(SessionType.Publish, MoveFolderByPublish);
        }

        #endregion SessionVariable

        #region Permission

        #region Get Old SharedWith

        /// <summary>
        /// Rebuilds all four dictionaries each time, and every existing share starts marked for
        /// removal. A null list from the DAL leaves them empty, and a name repeated in the list
        /// would make Dictionary.Add throw.
        /// </summary>
        private void GetOldSharedWithInfo()
        {
            usersSharedWith = new System.Collections.Generic.Dictionary<string, SharedMember>();
            usersSharedWith_to_delete = new System.Collections.Generic.Dictionary<string, bool>();

            groupsSharedWith = new System.Collections.Generic.Dictionary<string, SharedMember>();
            groupsSharedWith_to_delete = new System.Collections.Generic.Dictionary<string, bool>();

            System.Collections.Generic.List<SharedMember> artifacts = ArtifactDal.GetAllSharedWiths(ArtifactKeyValue.DatabaseName, ArtifactKeyValue.ObjectName);
            if (artifacts == null) return;
            foreach (SharedMember m in artifacts)
            {
                if (m.isUser)
                {
                    usersSharedWith.Add(m.UserName, m);
                    usersSharedWith_to_delete.Add(m.UserName, true);
                }
                else
                {
                    groupsSharedWith.Add(m.GroupName, m);
                    groupsSharedWith_to_delete.Add(m.GroupName, true);
                }
            }
        }

        #endregion Get Old SharedWith

        #region Update Permission BaseInfo

        /// <summary>
        /// Unlike UpdatePermissionPublicCanManage, this always writes, using the requested
        /// visibility; an empty description keeps the stored one.
        /// </summary>
        private void UpdatePermissionBaseInfo()
        {
            string Description = string.IsNullOrEmpty(newArtifact.Description) ? oldArtifact.Description : newArtifact.Description;
            ArtifactPermissionBaseInfo newPermissionBaseInfo = new ArtifactPermissionBaseInfo()
            {
                DatabaseName = databaseName,
                ObjectName = objectName,
                Description = string.IsNullOrEmpty(newArtifact.Description) ? oldArtifact.Description : newArtifact.Description,
                Visibility = newArtifact.Visibility,
                PublicCanManage = newArtifact.PublicCanManage.ToBoolean()
            };
            ArtifactDal.UpdatePermissionBaseInfo(newPermissionBaseInfo);
        }

        #endregion Update Permission BaseInfo

        #region Add Shared With

        /// <summary>
        /// Returns whether a share must be written for this user, and marks kept entries. The admin
        /// account is never written and never removed. The caller is kept, and without manage
        /// rights the add is deferred. A user already shared with the same CanManage value,
        /// ignoring case, needs no write: an existing bob "true" and a requested bob "TRUE" give
        /// false.
        /// </summary>
        private bool CheckSharedWithCanAddUser(SharedMember member)
        {
            if (member.UserName.EqualsIgnoreCase(ADMIN_USERNAME))
            {
                usersSharedWith_to_delete[member.UserName] = false;
                return false;
            }
            if (member.UserName.EqualsIgnoreCase(UserContext.Instance.UserName))
            {
                usersSharedWith_to_delete[member.UserName] = false;
                if (!member.CanManage.ToBoolean())
                {
                    addSelfWithoutManager = true;
                    return false;
                }
            }
            if (usersSharedWith.ContainsKey(member.UserName))
            {
                usersSharedWith_to_delete[member.UserName] = false;
                if (usersSharedWith[member.UserName].CanManage.EqualsIgnoreCase(member.CanManage)) return false;
            }
            return true;
        }

        /// <summary>
        /// Only runs for SHARED with a list. For any other visibility nothing is marked kept, so
        /// the remove step deletes every existing share except the protected ones.
        /// </summary>
        private void UpdatePermissionAddSharedWith()
        {
            if (newArtifact.Visibility != "SHARED") return;
            if (newArtifact.SharedWith == null) return;

            // The shared-check flag is set to false here; the finally in DoProcess sets it back to
            // true.
            if (NeedToAddSecuredFolderOwnerIntoSharedWithForMoveIntoNonsecuredFolder())
            {
                SetSessionVariable(SessionType.SharedCheck, false);
            }

            System.Collections.Generic.Dictionary<string, String> usersname = new System.Collections.Generic.Dictionary<string, string>();
            foreach (SharedMember member in newArtifact.SharedWith)
            {
                if (member.isUser)
                {
                    if (CheckSharedWithCanAddUser(member))
                    {
                        // For an owner touched by a secured-folder move, the shared flag is
                        // switched off for this one write and back on right after.
                        if (IsOwnerDoSharedOrUnsharedForMoveFolder(member.UserName))
                        {
                            SetSessionVariable(SessionType.Shared, false);
                        }

                        ArtifactSharedMemberEntity _newShared = new ArtifactSharedMemberEntity()
                        {
                            DatabaseName = databaseName,
                            ObjectName = objectName,
                            SharedWith = member.UserName,
                            CanManage = member.CanManage
                        };
                        ArtifactDal.ShareAddUser(_newShared);

                        SetSessionVariable(SessionType.Shared, true);
                    }
                }
                else
                {
                    // Groups in the request are always marked kept. One already shared with the
                    // same CanManage, ignoring case, is skipped; otherwise the share is written,
                    // which for an existing group carries the new CanManage.
                    groupsSharedWith_to_delete[member.GroupName] = false;
                    if (groupsSharedWith.ContainsKey(member.GroupName) &&
                        groupsSharedWith[member.GroupName].CanManage.EqualsIgnoreCase(member.CanManage)) continue;
                    ArtifactSharedMemberEntity _newShared = new ArtifactSharedMemberEntity()
                    {
                        DatabaseName = databaseName,
                        ObjectName = objectName,
                        SharedWith = member.GroupName,
                        CanManage = member.CanManage
                    };
                    ArtifactDal.ShareAddGroup(_newShared);
                }
            }
        }

        #endregion Add Shared With

        #region Remove Shared With

        /// <summary>
        /// Removes every share still marked true. ElementAt starts a new enumeration on each call,
        /// so updating values inside the loop does not break iteration. The admin account is never
        /// removed, and the caller's own entry is deferred to the end.
        /// </summary>
        private void UpdatePermissionRemoveSharedWith()
        {
            for (int k = 0; k < usersSharedWith_to_delete.Count; k++)
            {
                string username = usersSharedWith_to_delete.ElementAt(k).Key;
                if (usersSharedWith_to_delete.ElementAt(k).Value && !username.EqualsIgnoreCase(ADMIN_USERNAME))
                {
                    // The stored owner is kept unless updatePermissionFromFolder is set or the
                    // move step blanked oldArtifact.Owner.
                    if (updatePermissionFromFolder || !username.EqualsIgnoreCase(oldArtifact.Owner))
                    {
                        if (username.EqualsIgnoreCase(UserContext.Instance.UserName))
                        {
                            removeSelfAtLast = true;
                            continue;//Remove Last
                        }
                        if (IsOwnerDoSharedOrUnsharedForMoveFolder(username))
                        {
                            SetSessionVariable(SessionType.Unshared, false);
                        }

                        ArtifactSharedMemberEntity _removedShared = new ArtifactSharedMemberEntity()
                        {
                            DatabaseName = databaseName,
                            ObjectName = objectName,
                            SharedWith = username
                        };
                        ArtifactDal.ShareRemoveUser(_removedShared);
                        usersSharedWith_to_delete[username] = false;

                        SetSessionVariable(SessionType.Unshared, true);
                    }
                }
            }
            // Groups have no protected names: every group not listed in the request is removed.
            for (int k = 0; k < groupsSharedWith_to_delete.Count; k++)
            {
                string groupname = groupsSharedWith_to_delete.ElementAt(k).Key;
                if (groupsSharedWith_to_delete.ElementAt(k).Value)
                {
                    ArtifactSharedMemberEntity _removedShared = new ArtifactSharedMemberEntity()
                    {
                        DatabaseName = databaseName,
                        ObjectName = objectName,
                        SharedWith = groupname
                    };
                    ArtifactDal.ShareRemoveGroup(_removedShared);
                    groupsSharedWith_to_delete[groupname] = false;
                }
            }
        }

        #endregion Remove Shared With

        #region Update Self Permission

        /// <summary>
        /// Runs after all other share changes. It adds the caller without manage rights if that was
        /// requested, then removes the caller if flagged. Each step toggles the shared or unshared
        /// flag in the same way as the add and remove steps.
        /// </summary>
        private void UpdatePermissionSharedSelf()
        {
            if (newArtifact.Visibility != "SHARED" && !removeSelfAtLast) return;
            System.Collections.Generic.Dictionary<string, object> conditionsDic = new System.Collections.Generic.Dictionary<string, object>();
            if (addSelfWithoutManager)
            {
                if (IsOwnerDoSharedOrUnsharedForMoveFolder(UserContext.Instance.UserName))
                {
                    SetSessionVariable(SessionType.Shared, false);
                }

                ArtifactSharedMemberEntity _newShared = new ArtifactSharedMemberEntity()
                {
                    DatabaseName = databaseName,
                    ObjectName = objectName,
                    SharedWith = UserContext.Instance.UserName,
                    CanManage = "false"
                };
                ArtifactDal.ShareAddUser(_newShared);

                SetSessionVariable(SessionType.Shared, true);
            }
            if (removeSelfAtLast)
            {
                if (IsOwnerDoSharedOrUnsharedForMoveFolder(UserContext.Instance.UserName))
                {
                    SetSessionVariable(SessionType.Unshared, false);
                }
                ArtifactSharedMemberEntity _removedShared = new ArtifactSharedMemberEntity()
                {
                    DatabaseName = databaseName,
                    ObjectName = objectName,
                    SharedWith = UserContext.Instance.UserName
                };
                ArtifactDal.ShareRemoveUser(_removedShared);
                SetSessionVariable(SessionType.Unshared, true);
            }
        }

        #endregion Update Self Permission

        #region Update Public Permission

        /// <summary>
        /// Used when no visibility is sent: the stored visibility is kept, and an empty description
        /// or public-manage falls back to the stored value. Nothing is written when both match the
        /// stored ones ignoring case, for example stored "false" and requested "FALSE".
        /// </summary>
        private void UpdatePermissionPublicCanManage()
        {
            string Description = string.IsNullOrEmpty(newArtifact.Description) ? oldArtifact.Description : newArtifact.Description;
            string Visibility = oldArtifact.Visibility;
            string PublicCanManage = string.IsNullOrEmpty(newArtifact.PublicCanManage) ? oldArtifact.PublicCanManage : newArtifact.PublicCanManage;
            if (string.Equals(Description, oldArtifact.Description, StringComparison.OrdinalIgnoreCase) &&
                PublicCanManage.EqualsIgnoreCase(oldArtifact.PublicCanManage)) return;
            ArtifactPermissionBaseInfo newPermissionBaseInfo = new ArtifactPermissionBaseInfo()
            {
                DatabaseName = databaseName,
                ObjectName = objectName,
                Description = Description,
                Visibility = Visibility,
                PublicCanManage = PublicCanManage.ToBoolean()
            };
            ArtifactDal.UpdatePermissionBaseInfo(newPermissionBaseInfo);

            UpdateRelationPermission();//更新RELATION对象权限，当包含DB元素时。
        }

        #endregion Update Public Permission

        #region Update Folder Owner

        /// <summary>
        /// Grants the target secured folder's owner access to the object, unless that owner is the
        /// admin account, is already the artifact owner, or is an administrator.
        /// </summary>
        private void UpdatePermissionFolderOwner()
        {
            if (newFolder == null) return;
            if (!newFolder.IsSecured) return;

            if (newFolder.Owner.EqualsIgnoreCase(ADMIN_USERNAME)) return;
            if (newFolder.Owner.EqualsIgnoreCase(oldArtifact.Owner)) return;
            if (UserUtils.IsAdministrator(newFolder.Owner))
            {
                return;
            }

            ArtifactValue<String> owner = new ArtifactValue<String>() { DatabaseName = databaseName, ObjectName = objectName, Value = newFolder.Owner };
            ArtifactDal.GrantObject(databaseName, objectName, newFolder.Owner);
        }

        #endregion Update Folder Owner

        #region Update Relation For SQL

        /// <summary>
        /// Only SQL artifacts with a blob link are followed. The linked object gets the same
        /// visibility, description, public-manage and share list through a fresh action running
        /// UpdateFolderObjectPermission. That action resolves no folders, so its folder steps do
        /// nothing. If the linked object is itself SQL with a link, the chain continues.
        /// </summary>
        private void UpdateRelationPermission()
        {
            if (oldArtifact.Type != "SQL") return;
            // An empty or missing link ends the step with no nested update.
            string blobKey = ArtifactDal.GetBlobLink(oldArtifact.Key); if (string.IsNullOrEmpty(blobKey)) return;//更新ARTIFACT的权限信息
            ArtifactEntity relationArtifact = new ArtifactEntity(oldArtifact.Database, blobKey);
            relationArtifact.Visibility = newArtifact.Visibility;
            relationArtifact.Description = newArtifact.Description;
            relationArtifact.PublicCanManage = newArtifact.PublicCanManage;
            relationArtifact.SharedWith = newArtifact.SharedWith;
            string key = ArtifactUtils.FormatArtifactKey(oldArtifact.Database, blobKey);
            UpdateArtifactAction action = new UpdateArtifactAction(LoginUserContext, UserDal, GroupDal, ArtifactDal, FolderDal);
            action.InitActionParameters(key, relationArtifact, this.updateParams);
            action.UpdateFolderObjectPermission();
        }

        #endregion Update Relation For SQL

        #endregion Permission

        #region Check

        /// <summary>
        /// True only for a move request whose updateParams.ActionBy equals "publish", ignoring
        /// case.
        /// </summary>
        private bool MoveFolderByPublish
        {
            get
            {
                return NeedToChangeFolder && updateParams != null && "publish".EqualsIgnoreCase(updateParams.ActionBy);
            }
        }

        /// <summary>
        /// Checked only when a visibility is sent. If the object sits in a secured folder, an
        /// explicit sharing change is refused with 403.
        /// </summary>
        private bool CheckPremission()
        {
            if (!NeedToUpdateVisibilityAndSharedWith) return true;
            if (FolderDal.GetSingle(databaseName, objectName)?.IsSecured == true) throw new RALLEREXException("The object was moved into a secured folder. Please refresh Home page to reflect the change", HttpStatusCode.Forbidden);
            return true;
        }

        private bool CheckSharedPremission()
        {
            if (!NeedToUpdateVisibilityAndSharedWith) return true;
            return ArtifactUtils.CheckSharedPremission(new Sharing()
            {
                Visibility = newArtifact.Visibility,
                PublicCanManage = newArtifact.PublicCanManage,
                SharedWith = newArtifact.SharedWith
            });
        }

        /// <summary>
        /// Rejects anything but a valid boolean with 400, and refuses roles other than ADMIN and
        /// POWER with 403; a login user not found by UserDal passes.
        /// </summary>
        private bool CheckForceUpdate()
        {
            if (newArtifact.ForceUpdate == null) return true;
            if (!newArtifact.ForceUpdate.IsValidBoolean()) throw new RALLEREXException("The value of 'force_update' field can only be 'true' or 'false'", HttpStatusCode.BadRequest);
            UserEntity LoginUser = UserDal.GetSingle(UserContext.Instance.UserName);
            if (LoginUser != null && LoginUser.UserOfRole != UserRole.ADMIN && LoginUser.UserOfRole != UserRole.POWER)
                throw new RALLEREXException("You do not have the rights to set value of field 'force_update'.", HttpStatusCode.Forbidden);
            return true;
        }

        private bool NeedToChangeFolder
        {
            get
            {
                bool folder = !string.IsNullOrEmpty(newArtifact.Folder);
                bool id = (newArtifact.FolderId != 0);//在UI中 默认文件层次为/Home,因此folderID = 0 不可能
                return folder || id;
            }
        }

        /// <summary>
        /// At most one of folder path and folder id may be given; if neither is given there is no
        /// move and the folders stay unresolved.
        /// </summary>
        private bool CheckMoveFolder()
        {
            bool folder = !string.IsNullOrEmpty(newArtifact.Folder);
            bool id = (newArtifact.FolderId != 0);
            if (folder && id) throw new RALLEREXException("Two parameters 'folder_id' and 'folder' exist at the same time, recommended to use one of them.", HttpStatusCode.BadRequest);
            if (id) return CheckMoveFolderWithID();
            if (folder) return CheckMoveFolderWithPath();
            return true;
        }

        /// <summary>
        /// A path like "/Sales/Q1" matches with group 1 as "Sales" and group 3 capturing "Q1".
        /// Segments may not start with an underscore, so "/_tmp" fails to parse. The first segment
        /// is looked up under parent -1 and each later capture under the previous id, leaving
        /// folder_parent_id at the last folder.
        /// </summary>
        private bool CheckMoveFolderWithPath()
        {
            if (string.IsNullOrEmpty(newArtifact.Folder)) return true;
            if (newArtifact.Folder.Trim()[0] != '/') throw new RALLEREXException("The folder name must be the fully qualified path of the artifact's folder beginning with a forward slash '/'", HttpStatusCode.BadRequest);

            const string COMMON_FOLDER_REGEX = @"^/((?!_)[^/]+){1}((?:/)((?!_)[^/]+))*$";

            Regex regExp = new Regex(COMMON_FOLDER_REGEX, RegexOptions.IgnoreCase);
            Match match = regExp.Match(newArtifact.Folder);
            if (!match.Success) throw new RALLEREXException("Can not parse folder", HttpStatusCode.BadRequest);
            string firstGroup = match.Groups[1].Value.Trim();
            if (string.IsNullOrWhiteSpace(firstGroup)) throw new RALLEREXException("The folder field of the artifact is invalid", HttpStatusCode.BadRequest);
            FolderEntity parentFolder = FolderDal.GetSingle(firstGroup, -1);
            if (parentFolder == null) throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Folder '{0}' does not exist or is not shared with you.", newArtifact.Folder), HttpStatusCode.BadRequest);
            folder_parent_id = parentFolder.FolderId;
            for (int k = 0; k < match.Groups[3].Captures.Count; k++)
            {
                string groupValue = match.Groups[3].Captures[k].Value.Trim();
                if (string.IsNullOrWhiteSpace(groupValue)) throw new RALLEREXException("The folder field of the artifact is invalid", HttpStatusCode.BadRequest);
                FolderEntity _childFolder = FolderDal.GetSingle(groupValue, folder_parent_id);
                if (_childFolder == null) throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Folder '{0}' does not exist or is not shared with you.", newArtifact.Folder), HttpStatusCode.ExpectationFailed);
                folder_parent_id = _childFolder.FolderId;
            }

            GetAndSetOldFolder();//设置oldfolder
            GetAndSetNewFolder();
            return true;
        }

        /// <summary>
        /// Ids below -1 are rejected. -1, the parent id the path lookup uses for top-level folders,
        /// is accepted. Here the target folder is resolved before the source, the reverse of the
        /// path case.
        /// </summary>
        private bool CheckMoveFolderWithID()
        {
            if (newArtifact.FolderId < -1)
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Folder '{0}' does not exist or is not shared with you.", string.Format(CultureInfo.CurrentCulture, "id={0}", newArtifact.FolderId)), HttpStatusCode.BadRequest);

            folder_parent_id = newArtifact.FolderId;
            GetAndSetNewFolder();
            if (newFolder == null)
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Folder '{0}' does not exist or is not shared with you.", string.Format(CultureInfo.CurrentCulture, "id={0}", newArtifact.FolderId)), HttpStatusCode.BadRequest);
            GetAndSetOldFolder();
            return true;
        }

        /// <summary>
        /// Falls back to old_folder_parent_id, which is -1 by default, when the object is in no
        /// folder.
        /// </summary>
        private int GetOldFolderParent()
        {
            FolderEntity folder = FolderDal.GetSingle(databaseName, objectName);
            if (folder == null) return old_folder_parent_id;
            return folder.FolderId;
        }

        /// <summary>
        /// Both resolvers cache: once a folder is set it is not looked up again, even if the id
        /// changes.
        /// </summary>
        private void GetAndSetNewFolder()
        {
            if (newFolder == null) newFolder = FolderUtils.GetSingel(FolderDal, folder_parent_id);
        }

        private void GetAndSetOldFolder()
        {
            if (oldFolder == null)
            {
                old_folder_parent_id = GetOldFolderParent();
                oldFolder = FolderUtils.GetSingel(FolderDal, old_folder_parent_id);
            }
        }

        /// <summary>
        /// Applies only to moves without an explicit visibility. Moves within the same folder, or
        /// between two non-secured folders, need no rights check and keep the sharing. Otherwise
        /// the caller needs manage rights on the target (publisher rights for a publish) and manage
        /// rights on the source.
        /// </summary>
        private bool CheckAndChangePermissionForMoveFolder()
        {
            if (NeedToUpdateVisibilityAndSharedWith || !NeedToChangeFolder) return true;
            GetAndSetOldFolder();
            GetAndSetNewFolder();
            // Either folder being unresolved after a move request is reported as 403.
            if (newFolder == null || oldFolder == null) throw new RALLEREXException("The specified folder path does not exist", HttpStatusCode.Forbidden);
            if (newFolder.FolderId == oldFolder.FolderId) return true;

            // 如果父文件夹（被移入和移出的父文件夹）isSecured都为false，允许移入所写操作。
            if (!newFolder.IsSecured && !oldFolder.IsSecured) return true;

            if (!MoveFolderByPublish && !newFolder.IsManager)
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "You do not have {0} rights to {1} the folder '{2}'", "manage", "move into", newFolder.FolderName), HttpStatusCode.Forbidden);
            }
            if (MoveFolderByPublish && !newFolder.IsPublisher)
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "You do not have {0} rights to {1} the folder '{2}'", "publish", "publish into", newFolder.FolderName), HttpStatusCode.Forbidden);
            }
            if (!oldFolder.IsManager) throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "You do not have {0} rights to {1} the folder '{2}'", "manage", "move out", oldFolder.FolderName), HttpStatusCode.Forbidden);

            // Moving into a secured folder, the object takes the folder's sharing, and the owner's
            // own share may be dropped.
            if (newFolder.IsSecured)
            {
                //改变文件效果同只对于单独文件对象的改变
                newArtifact.Visibility = newFolder.Visibility;
                newArtifact.PublicCanManage = newFolder.CanManage.ToString(CultureInfo.CurrentCulture);
                newArtifact.SharedWith = newFolder.SharedWith;
                updatePermissionFromFolder = true;
            }
            else if (oldFolder.IsSecured)
            {
                newArtifact.PublicCanManage = oldFolder.CanManage.ToString(CultureInfo.CurrentCulture);
                newArtifact.SharedWith = oldFolder.SharedWith.Where(x => x.isManager && !x.UserName.EqualsIgnoreCase(oldArtifact.Owner)).ToList();
                newArtifact.Visibility = GetOldFolderVisibility(oldFolder, newArtifact.SharedWith.Count);//为了避免数据库内部，Subject为空时，自动更新。
                oldArtifact.Owner = "";
                MoveFolderToCreateNotification = true;
            }
            return true;
        }

        /// <summary>
        /// Adds the old secured folder's owner, with manage rights, to the requested share list
        /// when the check below holds.
        /// </summary>
        private void AddSecuredFolderOwnerIntoSharedWithForMoveIntoNonsecuredFolder()
        {
            if (NeedToAddSecuredFolderOwnerIntoSharedWithForMoveIntoNonsecuredFolder())
            {
                newArtifact.SharedWith.Add(new SharedMember { UserName = oldFolder.Owner, CanManage = "true" });
            }
        }

        /// <summary>
        /// True when source and target are the same folder, or when moving from a secured folder
        /// into a non-secured one whose owner is neither the admin account nor owner. False when
        /// either folder is unresolved.
        /// </summary>
        private bool NeedToAddSecuredFolderOwnerIntoSharedWithForMoveIntoNonsecuredFolder()
        {
            if (newFolder == null || oldFolder == null) return false;
            if (newFolder.FolderId == oldFolder.FolderId) return true;
            if (newFolder.IsSecured || !oldFolder.IsSecured) return false;
            if (oldFolder.Owner.EqualsIgnoreCase(ADMIN_USERNAME)) return false;
            if (owner.EqualsIgnoreCase(oldFolder.Owner)) return false;
            return true;
        }

        /// <summary>
        /// Examples: a PUBLIC folder without public manage gives PRIVATE, and a SHARED folder with
        /// no remaining managers gives PRIVATE; any other visibility is copied.
        /// </summary>
        private string GetOldFolderVisibility(FolderEntity oldFolder, int sharedCount)
        {
            if (oldFolder.Visibility == "PUBLIC" && !oldFolder.CanManage) return "PRIVATE";
            if (oldFolder.Visibility == "SHARED" && sharedCount == 0) return "PRIVATE";
            return oldFolder.Visibility;
        }

        /// <summary>
        /// Reads oldArtifact.Type, so it must run after oldArtifact is set.
        /// </summary>
        private bool CheckSnapshot()
        {
            if (!oldArtifact.Type.EqualsIgnoreCase("SNAPSHOT")) return true;
            if (ArtifactUtils.IsSnapshotRefreshing(ArtifactDal, databaseName, objectName))
            {
                throw new RALLEREXException(
                    string.Format(CultureInfo.CurrentCulture, "Snapshot '{0}' is refreshing. You cannot manage it until the refresh completes.", objectName), HttpStatusCode.Forbidden);
            }
            return true;
        }

        /// <summary>
        /// Runs only for exactly "SHARED", compared case-sensitively. Every listed user and group
        /// must exist. A user listed twice with identical spelling is rejected with 400, while
        /// names differing only in case pass this dictionary. Groups are not checked for
        /// duplicates.
        /// </summary>
        private bool CheckSharedUsersAndGroups()
        {
            if (!string.Equals(newArtifact.Visibility, "SHARED")) return true;
            string adminname = string.Empty;
            System.Collections.Generic.Dictionary<string, string> usernames = new System.Collections.Generic.Dictionary<string, string>();
            foreach (SharedMember member in newArtifact.SharedWith)
            {
                if (member.isUser)
                {
                    if (!UserUtils.CheckExists(UserDal, member.UserName))
                    {
                        throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "User '{0}' does not exist.", member.UserName), HttpStatusCode.BadRequest);
                    }
                    if (usernames.ContainsKey(member.UserName))
                        throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Duplicate user('{0}') in 'SharedWith' list", member.UserName), HttpStatusCode.BadRequest);
                    usernames.Add(member.UserName, member.UserName);
                }
                else
                {
                    if (!GroupUtils.CheckExists(GroupDal, member.GroupName))
                    {
                        throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Group '{0}' does not exist.", member.GroupName), HttpStatusCode.BadRequest);
                    }
                }
            }
            return true;
        }

        private bool CheckFolderObjectNameExitst()
        {
            // The name clash is checked only when the name actually changes. The check uses the
            // target folder, or the current folder when no move is requested, and the object type.
            if (newArtifact.Name == null || newArtifact.Name == oldArtifact.Name) return true;
            // With a move, folder_parent_id is the resolved target; otherwise the current folder
            // is looked up.
            int targetFolderId = NeedToChangeFolder ? folder_parent_id : GetOldFolderParent();
            // A change of case only, within the same folder, would match the object itself.
            if ((!NeedToChangeFolder || folder_parent_id == old_folder_parent_id) && newArtifact.Name.EqualsIgnoreCase(oldArtifact.Name ?? oldArtifact.Key)) return true;
            // newArtifact.Name is non-null here, so name is always the requested name.
            string name = newArtifact.Name == null ? oldArtifact.Name : newArtifact.Name;
            if (FolderDal.CheckFolderObjectNameExists(targetFolderId, oldArtifact.Type, name)) throw new RALLEREXException("Artifact with same name already exists", HttpStatusCode.Conflict);
            return true;
        }

        #endregion Check

        #region Update

        /// <summary>
        /// Same condition as the name check: a null or unchanged name writes nothing.
        /// </summary>
        private void UpdateDisplayName()
        {
            if (newArtifact.Name == null || newArtifact.Name == oldArtifact.Name) return;
            ArtifactNameBase artifactName = new ArtifactNameBase()
            {
                DatabaseName = databaseName,
                ObjectName = objectName,
                DisplayName = newArtifact.Name
            };
            ArtifactDal.UpdateArtifactDisplayName(artifactName);
        }

        private void UpdateTags()
        {
            ArtifactUtils.AddArtifactTags(databaseName, objectName, newArtifact.Tags);
        }

        /// <summary>
        /// Runs before UpdatePermission, while UpdateNonSecuredcFoldersObject runs after it.
        /// </summary>
        private void UpdateSecuredFoldersObject()//folder -> securedfolder  || securedfolder -> securedfolder
        {
            if (newFolder != null && newFolder.IsSecured)
            {
                UpdateFoldersObject();
            }
        }

        private void UpdateNonSecuredcFoldersObject()
        {
            if (newFolder != null && !newFolder.IsSecured)
            {
                UpdateFoldersObject();
            }
        }

        /// <summary>
        /// Adds the object to the target only when source and target ids differ; with no move both
        /// stay -1 and nothing is written.
        /// </summary>
        private void UpdateFoldersObject()
        {
            if (old_folder_parent_id == folder_parent_id) return;
            FolderDal.AddFolderObject(folder_parent_id, ArtifactKeyValue);
        }

        /// <summary>
        /// Writes only when a value was sent and differs, ignoring case, from the stored one.
        /// </summary>
        private void UpdateForceUpdate()
        {
            System.Collections.Generic.Dictionary<string, object> conditionsDic = new System.Collections.Generic.Dictionary<string, object>();
            if (newArtifact.ForceUpdate != null && !oldArtifact.ForceUpdate.EqualsIgnoreCase(newArtifact.ForceUpdate))
                ArtifactDal.SetForceUpdate(ArtifactKeyValue, newArtifact.ForceUpdate.ToBoolean());
        }

        /// <summary>
        /// Runs only for moves out of a secured folder into a different folder. After the
        /// notification is created the move flag is turned off, and the finally in DoProcess turns
        /// it back on.
        /// </summary>
        private void MoveFromSecuredToNonSecuredFolder()
        {
            if (!MoveFolderToCreateNotification) return;
            if (old_folder_parent_id == folder_parent_id) return;
            ArtifactDal.CreateNotifactionForObjectMove(databaseName, objectName, folder_parent_id);
            SetSessionVariable(SessionType.Move, false);
        }

        /// <summary>
        /// Maps the enum value to a session variable name and stores "true" or "false" through
        /// ArtifactDal.
        /// </summary>
        private void SetSessionVariable(SessionType type, bool createNotification)
        {
            string stringType = string.Empty;
            string create = createNotification ? "true" : "false";
            switch (type)
            {
                case SessionType.Move:
                    stringType = "OBJECT_MOVED_CREATE_NOTIFICATION";
                    break;

                case SessionType.Shared:
                    stringType = "OBJECT_SHARED_CREATE_NOTIFICATION";
                    break;

                case SessionType.Unshared:
                    stringType = "OBJECT_UNSHARED_CREATE_NOTIFICATION";
                    break;

                case SessionType.SharedCheck:
                    stringType = "OBJECT_SHARED_CHECK_OWNER";
                    break;

                case SessionType.Publish:
                    stringType = "SESSION_FOLDER_ADD_OBJECT_FOR_PUBLISH";
                    break;

                default:
                    break;
            }
            ArtifactDal.SetSessionVariable(stringType, create);
        }

        /// <summary>
        /// Counts only when at least one side of the move is a secured folder; the name must then
        /// be the artifact owner or the owner of a secured source or target folder.
        /// </summary>
        private bool IsOwnerDoSharedOrUnsharedForMoveFolder(string sharedWith)
        {
            if (newFolder == null || oldFolder == null) return false;
            if (!newFolder.IsSecured && !oldFolder.IsSecured) return false;
            if (sharedWith.EqualsIgnoreCase(artifact.Owner)) return true;
            if (newFolder.IsSecured && sharedWith.EqualsIgnoreCase(newFolder.Owner)) return true;
            if (oldFolder.IsSecured && sharedWith.EqualsIgnoreCase(oldFolder.Owner)) return true;
            return false;
        }

        /// <summary>
        /// Example with moveInOwner "ann" and moveOutOwner "bob": if ann is absent from
        /// moveOutSharedWith or lacks manage there, she gets a shared notification with manage. If
        /// bob is in moveInSharedWith without manage, he gets a shared notification without manage;
        /// if he is absent, he gets an unshared notification; with manage, nothing is sent.
        /// Identical owners or a null outgoing list send nothing.
        /// </summary>
        private void CreateOwnerEmailNotificationForMoveFolder(string moveInOwner, List<SharedMember> moveInSharedWith, string moveOutOwner, List<SharedMember> moveOutSharedWith)
        {
            if (moveOutSharedWith == null) return;
            if (moveInOwner.EqualsIgnoreCase(moveOutOwner)) return;
            Boolean canManage = false;
            SharedWithContainsOwner(moveOutSharedWith, moveInOwner, out canManage);
            if (!canManage)
            {
                CreateNotificationForOwner(SessionType.Shared, moveInOwner, true);
            }
            if (SharedWithContainsOwner(moveInSharedWith, moveOutOwner, out canManage))
            {
                if (!canManage) CreateNotificationForOwner(SessionType.Shared, moveOutOwner, canManage);
            }
            else
            {
                CreateNotificationForOwner(SessionType.Unshared, moveOutOwner);
            }
        }

        /// <summary>
        /// Picks the owners and share lists by direction of the move. Into a secured folder, the
        /// folder owner is compared with the artifact owner. Out of one, owner is compared with the
        /// old folder owner using the requested shares. Between two secured folders, the two folder
        /// owners are compared.
        /// </summary>
        private void CreateOwnerEmailNotificationForMoveFolder()
        {
            if (newFolder == null || oldFolder == null) return;
            if (newFolder.FolderId == oldFolder.FolderId) return;

            if (!oldFolder.IsSecured && newFolder.IsSecured)
            {
                CreateOwnerEmailNotificationForMoveFolder(newFolder.Owner, newFolder.SharedWith, artifact.Owner, artifact.SharedWith);
            }
            if (oldFolder.IsSecured && !newFolder.IsSecured)
            {
                CreateOwnerEmailNotificationForMoveFolder(owner, newArtifact.SharedWith, oldFolder.Owner, oldFolder.SharedWith);
            }
            if (oldFolder.IsSecured && newFolder.IsSecured)
            {
                CreateOwnerEmailNotificationForMoveFolder(newFolder.Owner, newFolder.SharedWith, oldFolder.Owner, oldFolder.SharedWith);
            }
        }

        /// <summary>
        /// Only user entries match, ignoring case; canManage is false whenever no entry is found.
        /// </summary>
        private bool SharedWithContainsOwner(System.Collections.Generic.List<SharedMember> shared, string owner, out Boolean canManage)
        {
            canManage = false;
            if (shared == null) return false;
            SharedMember member = shared.Find(x => x.isUser && x.UserName.EqualsIgnoreCase(owner));
            if (member != null)
            {
                canManage = member.CanManage.ToBoolean();
                return true;
            }
            return false;
        }

        private void CreateNotificationForOwner(SessionType type, string owner, bool canManage = false)
        {
            System.Collections.Generic.Dictionary<string, object> conditionsDic = new System.Collections.Generic.Dictionary<string, object>();
            switch (type)
            {
                case SessionType.Shared:
                    ArtifactDal.CreateNotificationForShared(databaseName, objectName, owner, canManage);
                    break;

                case SessionType.Unshared:
                    ArtifactDal.CreateNotificationForUnShared(databaseName, objectName, owner);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Restores the default flags: move, shared, unshared and shared-check notifications on,
        /// publish off.
        /// </summary>
        private void UpdateSessionVariable()
        {
            SetSessionVariable(SessionType.Move, true);
            SetSessionVariable(SessionType.Shared, true);
            SetSessionVariable(SessionType.Unshared, true);
            SetSessionVariable(SessionType.SharedCheck, true);
            SetSessionVariable(SessionType.Publish, false);
        }

        /// <summary>
        /// Sets every sent key, then sets to null any stored key missing from the request. Example:
        /// stored {a, b} and sent {a: 1} give a = 1 and b cleared. An empty dictionary clears all
        /// keys, while null changes nothing.
        /// </summary>
        private void UpdateExtraProperties()
        {
            if (newArtifact.ExtraProperties == null) return;
            oldArtifact.ExtraProperties = ArtifactUtils.GetExtraProperties(ArtifactDal, databaseName, objectName);
            foreach (var key in newArtifact.ExtraProperties.Keys)
            {
                ArtifactDal.SetExtraProperty(oldArtifact.Database, oldArtifact.Key, key, newArtifact.ExtraProperties[key]);
            }
            if (oldArtifact.ExtraProperties == null) return;
            foreach (var key in oldArtifact.ExtraProperties.Keys)
            {
                if (!newArtifact.ExtraProperties.ContainsKey(key))
                    ArtifactDal.SetExtraProperty(oldArtifact.Database, oldArtifact.Key, key, null);
            }
        }

        #endregion Update
    }
}
