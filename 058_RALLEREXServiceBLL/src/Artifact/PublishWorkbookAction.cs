/*
 * Publishes a workbook artifact into a folder, optionally inside a subfolder named after the
 * workbook, and then applies its tags, schedules, connections, run details and sharing.
 * InitActionParameters must be called before Process, because every step reads the stored request.
 * Validation also changes that request: it fills missing sections with empty defaults and may
 * point FolderInfo.ParentFolderId at a subfolder. Processing then reads those changed values.
 * Several steps are handed to other actions obtained from GetServiceInstance, with their manage
 * and lock checks turned off. The private flags record what processing created, so a failure
 * removes only those items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Reflection;
using log4net;
using ToadBIIdentityService;
using Unity.Attributes;
using RALLEREXService.BLL.Extensions;
using RALLEREXService.BLL.User;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Artifact
{
    /// <summary>
    /// Publishes a workbook: Validate checks the request, folder rights and name clashes, then
    /// DoProcess creates any subfolder and the workbook and applies the remaining properties
    /// before returning.
    /// </summary>
    public class PublishWorkbookAction : BaseAction<object>
    {
        /// <summary>
        /// ValidateParams rejects object names longer than this. A 128-character name passes; 129
        /// characters gives 400 Bad Request.
        /// </summary>
        private const int MAX_LENGTH_NAME = 128;
        private readonly static ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by InitActionParameters. ValidateParams replaces its null sections with defaults and
        /// CheckFolder may rewrite FolderInfo.ParentFolderId, so later steps see the modified
        /// request, not the caller's original values.
        /// </summary>
        private PublishWorkbookParams wbParams;
        private IArtifactDAL ArtifactDal { get; set; }
        private IFolderDAL FolderDal { get; set; }

        //Roll-Back
        private bool IsCreatedWorkbook { get; set; }
        /// <summary>
        /// Set only after CreateWorkbookSubFolder has created the folder and stored its id in
        /// ParentFolderId. Roll-back uses that id to delete the folder.
        /// </summary>
        private bool IsCreatedWorkbookFolder { get; set; }
        /// <summary>
        /// Set by CheckFolder when a subfolder is requested but none named after the object exists
        /// under the parent. CreateWorkbookSubFolder creates the folder only when this is true.
        /// </summary>
        private bool IsNeedToCreateWorkbookFolder { get; set; }

        /// <summary>
        /// Unity builds the action with this constructor. The user context supplies the user name
        /// that every folder and artifact lookup in this class passes on.
        /// </summary>
        [InjectionConstructor]
        public PublishWorkbookAction(IUserContext userContext, IArtifactDAL artifactDal, IFolderDAL folderDal)
        {
            ArtifactDal = artifactDal;
            LoginUserContext = userContext;
            FolderDal = folderDal;
        }
        #region Validate

        public void InitActionParameters(PublishWorkbookParams wbParams)
        {
            this.wbParams = wbParams;
        }

        /// <summary>
        /// The new workbook's key, built from its database and object names. The schedule,
        /// run-detail and permission sub-actions all receive this key. It is empty before
        /// InitActionParameters runs.
        /// </summary>
        private string ArtifactKey
        {
            get
            {
                // Only wbParams is tested here. WorkbookInfo is dereferenced unchecked, which
                // relies on ValidateParams having already rejected a missing workbook_info.
                if (wbParams == null)
                    return string.Empty;
                else
                    return ArtifactUtils.FormatArtifactKey(wbParams.WorkbookInfo.DatabaseName
                       , wbParams.WorkbookInfo.ObjectName);
            }
        }

        /// <summary>
        /// ValidateParams must run first, because it replaces null Tags-adjacent sections such as
        /// ScheduleInfo.Schedules, Sharing and FolderInfo that the following checks dereference.
        /// Every failure throws a RALLEREXException carrying an HTTP status, so the method either
        /// throws or returns true.
        /// </summary>
        protected override bool Validate()
        {
            ValidateParams();
            ArtifactUtils.CheckArtifactTags(wbParams.Tags);
            ArtifactUtils.CheckSchedules(wbParams.ScheduleInfo.Schedules);
            ArtifactUtils.CheckSharedPremission(wbParams.Sharing);
            CheckFolder();
            CheckWorkbook(wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName);

            return true;
        }

        private void CheckFolder()
        {
            FolderEntity folder = null;
            // Switches the shared folder DAL into its special-user mode for all later lookups.
            // This class never switches it back.
            FolderDal.UseSpecialUser = true;
            //Get the folder by the folder id if the folder is existed
            if (wbParams.FolderInfo.ParentFolderId != -1)
            {
                // A ParentFolderId of -1 skips this block. Otherwise the parent must be returned
                // for this user (400 if not), and a secured parent also requires publisher rights
                // (403 if not).
                folder = FolderDal.GetSingle(wbParams.FolderInfo.ParentFolderId, false, LoginUserContext.UserName);
                if (folder == null)
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Folder '{0}' does not exist or is not shared with you.", wbParams.FolderInfo.ParentFolderId), HttpStatusCode.BadRequest);

                if (folder.IsSecured && !folder.IsPublisher)
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "You do not have manage rights to {0} the folder '{1}'", "publish into", folder.FolderName), HttpStatusCode.Forbidden);
            }
            //Create the workbook folder if it is needed
            if (wbParams.FolderInfo.IsCreateSubFolder)
            {
                // Looks for a child folder of the parent named after the object. If one exists,
                // ParentFolderId is replaced by its id. For example, parent 10 with an existing
                // "Sales" subfolder of id 42 makes ParentFolderId 42, so the clash check, the
                // folder link and the permission update all target folder 42.
                folder = FolderDal.GetSingle(wbParams.WorkbookInfo.ObjectName, wbParams.FolderInfo.ParentFolderId, LoginUserContext.UserName);
                if (folder != null)
                {
                    if (folder.IsSecured && !folder.IsPublisher)
                        throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "You do not have manage rights to {0} the folder '{1}'", "publish into", folder.FolderName), HttpStatusCode.Forbidden);

                    wbParams.FolderInfo.ParentFolderId = folder.FolderId;
                    CheckWorkbookInFolder(wbParams.FolderInfo.ParentFolderId);
                }
                else
                {
                    // No clash check is needed because the subfolder does not exist yet. The
                    // folder itself is created later in DoProcess.
                    IsNeedToCreateWorkbookFolder = true;
                }
            }
            //Folder to check the workbook is whether existed
            else
            {
                // With no subfolder requested, the parent folder itself is searched for an object
                // of the same type and name.
                CheckWorkbookInFolder(wbParams.FolderInfo.ParentFolderId);
            }

        }

        /// <summary>
        /// Requires a secured folder's sharing to match the request exactly: visibility compared
        /// case-insensitively, the public manage flag, and the shared-with list. Members match on
        /// the manager and publisher flags plus the user name for users or the group name for
        /// groups. Counts must be equal, and every requested member must find some existing entry.
        /// A missing or unsecured folder passes.
        /// </summary>
        private void CheckFolderPermission(int folderId)
        {
            var folder = FolderDal.GetSingle(folderId, true, LoginUserContext.UserName);
            if (folder == null || !folder.IsSecured)
                return;

            if (!folder.Visibility.EqualsIgnoreCase(wbParams.Sharing.Visibility))
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The value of the sharing parameter '{0}' is not the same with exists value.", "visibility")
                                        , HttpStatusCode.Forbidden);

            if (folder.CanManage != wbParams.Sharing.PublicCanManage.ToBoolean())
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The value of the sharing parameter '{0}' is not the same with exists value.", "can_manage")
                                        , HttpStatusCode.Forbidden);

            if (wbParams.Sharing.SharedWith == null || folder.SharedWith.Count != wbParams.Sharing.SharedWith.Count)
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The value of the sharing parameter '{0}' is not the same with exists value.", "shared_with")
                                        , HttpStatusCode.Forbidden);
            foreach (var member in wbParams.Sharing.SharedWith)
            {
                var existsMember = folder.SharedWith.Find(x => x.isManager == member.isManager
                        && x.isPublisher == member.isPublisher
                        && ((x.isUser && member.UserName.EqualsIgnoreCase(x.UserName))
                                        || (!x.isUser && member.GroupName.EqualsIgnoreCase(x.GroupName))));
                if (existsMember == null)
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The value of the sharing parameter '{0}' is not the same with exists value.", "shared_with")
                                        , HttpStatusCode.Forbidden);

            }
        }

        /// <summary>
        /// An object of the same type and name found in the folder is checked under its own
        /// database and object name, which can differ from the requested database.
        /// </summary>
        private void CheckWorkbookInFolder(int folderId)
        {
            ArtifactKey artifactKey = FolderDal.GetFolderObject(wbParams.WorkbookInfo.ObjectType, wbParams.WorkbookInfo.ObjectName, folderId);
            if (artifactKey != null)
            {
                CheckWorkbook(artifactKey.DatabaseName, artifactKey.ObjectName);
            }
        }

        /// <summary>
        /// A workbook not returned for this user means no clash. The manage-rights test comes
        /// before the overwrite test: with overwrite set but no manage right the caller gets the
        /// rights error, and without overwrite they get "already exists". A workbook that passes
        /// both is still refused while another user holds its lock. All three cases return 403.
        /// </summary>
        private void CheckWorkbook(string databaseName, string objectName)
        {
            ArtifactEntity existsWorkbook = ArtifactDal.GetSingleWithRight(databaseName, objectName, LoginUserContext.UserName);
            if (existsWorkbook == null)
                return;

            if (wbParams.WorkbookInfo.OverWrite && !existsWorkbook.IsManager)
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "You don't have manage rights to overwrite '{0}'. Please try another name.", objectName)
                                        , HttpStatusCode.Forbidden);

            if (!wbParams.WorkbookInfo.OverWrite)
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "A {0} named '{1}' already exists. Please set the override attribute.", existsWorkbook.Type.ToLower(CultureInfo.CurrentCulture), objectName)
                                        , HttpStatusCode.Forbidden);

            if (ArtifactUtils.IsLockedByOther(LoginUserContext, existsWorkbook.LockedBy))
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "This artifact is currently locked by user '{0}'. You cannot manage it until this lock is released.", existsWorkbook.LockedBy)
                                        , HttpStatusCode.Forbidden);
        }

        /// <summary>
        /// Requires workbook_info, an object_name of 1 to 128 characters, a workbook_name, and an
        /// owner that equals the login user ignoring case and exists in the user store. The
        /// database name is not checked here.
        /// </summary>
        private void ValidateParams()
        {
            if (wbParams == null)
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Request parameter '{0}' must be specified", "PublishWorkbookParams")
                                        , HttpStatusCode.BadRequest);
            if (wbParams.WorkbookInfo == null)
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Request parameter '{0}' must be specified", "workbook_info")
                                        , HttpStatusCode.BadRequest);
            if (string.IsNullOrEmpty(wbParams.WorkbookInfo.ObjectName))
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Request parameter '{0}' can not be empty", "object_name")
                                        , HttpStatusCode.BadRequest);
            if (wbParams.WorkbookInfo.ObjectName.Length > MAX_LENGTH_NAME)
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The length of '{0}' parameter exceeds {1}", "object_name", MAX_LENGTH_NAME)
                                        , HttpStatusCode.BadRequest);

            if (string.IsNullOrEmpty(wbParams.WorkbookInfo.WorkbookName))
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Request parameter '{0}' can not be empty", "workbook_name")
                                        , HttpStatusCode.BadRequest);
            if (string.IsNullOrEmpty(wbParams.WorkbookInfo.Owner))
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Request parameter '{0}' can not be empty", "owner")
                                        , HttpStatusCode.BadRequest);
            if (!wbParams.WorkbookInfo.Owner.EqualsIgnoreCase(LoginUserContext.UserName))
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The owner name '{0}' should be as same as the login user '{1}'", wbParams.WorkbookInfo.Owner, LoginUserContext.UserName)
                                        , HttpStatusCode.BadRequest);
            // The user DAL comes from the container directly, not from constructor injection.
            if (!UserUtils.CheckExists(UnityIocHelper.DALInstance.GetService<IUserDAL>(), wbParams.WorkbookInfo.Owner))
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "User '{0}' does not exist.", wbParams.WorkbookInfo.Owner)
                                        , HttpStatusCode.BadRequest);

            // The optional sections get empty defaults, so later steps can dereference FolderInfo,
            // Sharing.SharedWith, ScheduleInfo.Schedules, RunDetails and ConnectionMedidators
            // without null checks.
            if (wbParams.FolderInfo == null)
                wbParams.FolderInfo = new FolderInfo();

            if (wbParams.Sharing == null)
            {
                wbParams.Sharing = new Sharing();
            }
            if (wbParams.Sharing.SharedWith == null)
            {
                wbParams.Sharing.SharedWith = new List<SharedMember>();
            }

            if (wbParams.ScheduleInfo == null)
                wbParams.ScheduleInfo = new EditArtifactSchedules();
            if (wbParams.ScheduleInfo.Schedules == null)
                wbParams.ScheduleInfo.Schedules = new List<ArtifactScheduleInfo>();

            if (wbParams.RunDetails == null)
                wbParams.RunDetails = new ArifactAuthentication();

            if (wbParams.ConnectionMedidators == null)
                wbParams.ConnectionMedidators = new List<ConnectMediator>();
        }



        #endregion

        #region DoProcess

        /// <summary>
        /// Order matters: the subfolder must exist before the workbook is linked into it, and the
        /// workbook must exist before its properties are set. Roll-back removes only the new
        /// workbook and subfolder recorded by the flags, then rethrows.
        /// </summary>
        protected override void DoProcess()
        {
            try
            {
                CreateWorkbookSubFolder();

                CreateWorkbook();

                // The property updates run in this call, so their exceptions reach the catch
                // below and trigger the roll-back.
                UpdateWorkbookProperties();
            }
            catch (Exception ex)
            {
                DeleteWorkbookAndFolder();
                throw ex;
            }
        }

        /// <summary>
        /// Creation runs through CreateFolderAction.Process, so that action applies its own checks.
        /// The new folder's id is then found by name and parent, and it replaces ParentFolderId for
        /// every later step and for roll-back.
        /// </summary>
        private void CreateWorkbookSubFolder()
        {
            if (!IsNeedToCreateWorkbookFolder)
                return;

            log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - create workbook subfolder '{0}'", wbParams.WorkbookInfo.ObjectName));
            FolderEntity folder = new FolderEntity()
            {
                Owner = LoginUserContext.UserName,
                FolderName = wbParams.WorkbookInfo.ObjectName,
                FolderParent = wbParams.FolderInfo.ParentFolderId,
                Attribute= "Workbook"
            };
            var createAction = GetServiceInstance<Folder.CreateFolderAction>();
            createAction.InitActionParameters(folder);
            createAction.Process();

            folder = FolderDal.GetSingle(wbParams.WorkbookInfo.ObjectName, wbParams.FolderInfo.ParentFolderId, string.Empty);
            wbParams.FolderInfo.ParentFolderId = folder.FolderId;

            // Set last, so roll-back deletes the folder only once its id is already in
            // ParentFolderId.
            IsCreatedWorkbookFolder = true;
        }

        /// <summary>
        /// When overwriting, up to two artifacts are deleted: the one with the requested database
        /// and object name, and the same-named object of that type already in the target folder.
        /// For example, a request for A.Sales into a folder holding B.Sales deletes A.Sales if it
        /// exists and also B.Sales.
        /// </summary>
        private void CreateWorkbook()
        {
            //Delete the existing workbook for overwrite
            if (wbParams.WorkbookInfo.OverWrite)
            {
                if (ArtifactDal.IsArtifactExists(wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName))
                {
                    log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - delete workbook '{0}.{1}'", wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName));
                    ArtifactDal.DeleteArtifact(wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName
                        , wbParams.WorkbookInfo.ObjectType);
                }
                var folderObject = FolderDal.GetFolderObject(wbParams.WorkbookInfo.ObjectType, wbParams.WorkbookInfo.ObjectName, wbParams.FolderInfo.ParentFolderId);
                if (folderObject != null)
                {
                    log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - delete workbook '{0}.{1}'", folderObject.DatabaseName, folderObject.ObjectName));
                    ArtifactDal.DeleteArtifact(folderObject.DatabaseName, folderObject.ObjectName, folderObject.ObjectType);
                }
            }
            log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - create workbook '{0}.{1}'", wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName));
            ArtifactDal.CreateWorkbook(wbParams.WorkbookInfo);
            // The flag is set only after CreateWorkbook returns, so a failed create never triggers
            // a delete of the requested name.
            IsCreatedWorkbook = true;
        }

        private void UpdateWorkbookProperties()
        {
            // Runs within DoProcess; a step that throws stops every later step in this list.
            AddFolderObject();
            AddArtifactTags();
            UpdateWorkbookSchedule();
            UpdateWorkbookConnections();
            UpdateWorkbookRunDetails();
            UpdatePermission();
        }

        /// <summary>
        /// Links the workbook to ParentFolderId, which by now is the found or newly created
        /// subfolder when one was requested.
        /// </summary>
        private void AddFolderObject()
        {
            log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - update workbook properties - AddFolderObject"));
            ArtifactKey artifactKey = new ArtifactKey()
            {
                DatabaseName = wbParams.WorkbookInfo.DatabaseName,
                ObjectName = wbParams.WorkbookInfo.ObjectName,
                ObjectType = wbParams.WorkbookInfo.ObjectType
            };
            FolderDal.AddFolderObject(wbParams.FolderInfo.ParentFolderId, artifactKey);
        }

        private void AddArtifactTags()
        {
            log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - update workbook properties - AddArtifactTags"));
            ArtifactUtils.AddArtifactTags(wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName, wbParams.Tags);
        }

        /// <summary>
        /// When the target folder is secured, its visibility, public manage flag and shared-with
        /// list are replaced by the request's values through UpdateFolderAction. After that, the
        /// workbook's own permissions are set in every case.
        /// </summary>
        private void UpdatePermission()
        {
           log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - update workbook properties - UpdateArtifactPermission"));
            var folder = FolderDal.GetSingle(wbParams.FolderInfo.ParentFolderId, false, LoginUserContext.UserName);
            if (folder.IsSecured)
            {
                log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - update workbook subfolder '{0}' permission.", wbParams.WorkbookInfo.ObjectName));
                folder.Visibility = wbParams.Sharing.Visibility;
                folder.CanManage = wbParams.Sharing.PublicCanManage.ToBoolean();
                folder.SharedWith = wbParams.Sharing.SharedWith;

                var updateFolderAction= GetServiceInstance<Folder.UpdateFolderAction>();
                updateFolderAction.InitActionParameters(folder, new UpdateFolderParams { ActionBy= "publish workbook" });
                updateFolderAction.Process();
            }

            UpdateArtifactParams updateParams = new UpdateArtifactParams() { ActionBy = "publish workbook" };
            ArtifactEntity artifact = new ArtifactEntity(wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName);
            artifact.Visibility = wbParams.Sharing.Visibility;
            artifact.PublicCanManage = wbParams.Sharing.PublicCanManage;
            artifact.SharedWith = wbParams.Sharing.SharedWith;

            var action= GetServiceInstance<UpdateArtifactAction>();
            // Manage and lock checks are off for this sub-action; Validate already applied them to
            // any workbook being replaced. Only UpdateFolderObjectPermission is called, not
            // Process.
            action.isNeedCheckManage = false;
            action.isNeedCheckLocked = false;
            action.InitActionParameters(this.ArtifactKey, artifact, updateParams);
            action.UpdateFolderObjectPermission();
        }

        private void UpdateWorkbookSchedule()
        {
            log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - update workbook schedule"));
            // Passes the request's schedules, which is an empty list when none were sent, to the
            // schedule action keyed by ArtifactKey.
            var action= GetServiceInstance<UpateArtifactSchedulesAction>();
            action.isNeedCheckManage = false;
            action.isNeedCheckLocked = false;
            action.InitActionParameters(this.ArtifactKey, wbParams.ScheduleInfo);
            action.Process();
        }

        private void UpdateWorkbookConnections()
        {
            log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - update workbook connections"));
            // Each mediator is stored against the owner and object name. An empty list stores
            // nothing.
            foreach (var connection in wbParams.ConnectionMedidators)
            {
                ArtifactDal.CreateScriptConnections(this.wbParams.WorkbookInfo.Owner, this.wbParams.WorkbookInfo.ObjectName, connection);
            }
        }

        private void UpdateWorkbookRunDetails()
        {
            log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - update workbook run details"));
            // Run details default to an empty ArifactAuthentication when the request had none, and
            // they are saved with the manage and lock checks off.
            var action= GetServiceInstance<SaveArifactAuthenticationAction>();
            action.isNeedCheckManage = false;
            action.isNeedCheckLocked = false;
            action.InitActionParameters(this.ArtifactKey, wbParams.RunDetails);
            action.Process();
        }

        /// <summary>
        /// The workbook is deleted before the subfolder. ParentFolderId is the new subfolder's id
        /// whenever IsCreatedWorkbookFolder is true, so only that folder is deleted, never the
        /// caller's original parent.
        /// </summary>
        private void DeleteWorkbookAndFolder()
        {
            if (IsCreatedWorkbook)
            {
                log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - delete workbook '{0}.{1}'", wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName));
                ArtifactDal.DeleteArtifact(wbParams.WorkbookInfo.DatabaseName, wbParams.WorkbookInfo.ObjectName
                        , wbParams.WorkbookInfo.ObjectType);
            }
            if (IsCreatedWorkbookFolder)
            {
                log.Info(string.Format(CultureInfo.CurrentCulture, "Publish workbook - delete sub folder '{0}'", wbParams.FolderInfo.ParentFolderId));
                FolderDal.DeleteFolder(wbParams.FolderInfo.ParentFolderId);
            }
        }
        #endregion
    }
}
