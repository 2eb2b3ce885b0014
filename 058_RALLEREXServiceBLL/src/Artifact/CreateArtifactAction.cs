/*
 * Creates a new artifact from a request entity in two phases run by the base action. Validate
 * checks the required fields, tags, force_update rights, sharing settings, target folder path,
 * contributor and type, and throws RALLEREXException with an HTTP status at the first failure.
 * DoProcess then stores the blob and attaches the folder, display name, permissions, tags,
 * force_update and extra properties. InitActionParameters must run first, because every step reads
 * the single newArtifact field. CreateArtifactBlob must come first in DoProcess, because it sets
 * the Database and Key that every later step and ArtifactKeyValue read.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Log;
using RALLEREXService.Entity.User;
using static RALLEREXService.IBLL.BLLAccess;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class CreateArtifactAction : BaseAction<CreateArtifactResponse>
    {
        /// <summary>
        /// Request entity set by InitActionParameters. Validation writes FolderId into it and
        /// DoProcess writes Database and Key, so later steps see those values.
        /// </summary>
        private ArtifactEntity newArtifact;
        private IUserDAL UserDal { get; set; }
        private IArtifactDAL ArtifactDal { get; set; }
        private IFolderDAL FolderDal { get; set; }
        private IGroupDAL GroupDal { get; set; }
        private IAuditLogDAL AuditLogDal { get; set; }

        [InjectionConstructor]
        public CreateArtifactAction(IUserContext userContext, IUserDAL userDal, IGroupDAL groupDal, IFolderDAL folderDal,
            IArtifactDAL artifactDal, IAuditLogDAL auditLogDal)
        {
            UserDal = userDal;
            GroupDal = groupDal;
            FolderDal = folderDal;
            ArtifactDal = artifactDal;
            LoginUserContext = userContext;
            AuditLogDal = auditLogDal;
        }

        public void InitActionParameters(ArtifactEntity artifact)
        {
            newArtifact = artifact;
        }

        /// <summary>
        /// The Check methods report failure by throwing, so their bool results are ignored and this
        /// returns true whenever no exception escapes. CheckEmpty runs first so the later checks
        /// can read Visibility, Type and the other required fields without null tests.
        /// </summary>
        protected override bool Validate()
        {
            CheckEmpty();
            ArtifactUtils.CheckArtifactTags(newArtifact.Tags);
            CheckForceUpdate();
            CheckSharedPremission();
            CheckAndSetFolderID();
            CheckContributor();
            CheckObjectType();

            return true;
        }

        protected override void DoProcess()
        {
            Result = new CreateArtifactResponse();
            CreateArtifactBlob();
            CreateFolderObject();
            SetDisplayName();
            AddPermissions();
            CreateNotifactionForObjectMove();
            AddTags();
            AddForceUpdate();
            AddExtraProperties();
        }

        /// <summary>
        /// Only null is rejected; an empty string in any of these fields passes. The names in the
        /// messages are the request's JSON names, such as contributor_code for ContributorCode.
        /// </summary>
        private bool CheckEmpty()
        {
            if (newArtifact == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            if (newArtifact.ContributorCode == null)
            {
                throw new RALLEREXException(
                    string.Format("Required field '{0}' is missing from the artifact object", "contributor_code"),
                    HttpStatusCode.BadRequest);
            }

            if (newArtifact.Description == null)
            {
                throw new RALLEREXException(
                    string.Format("Required field '{0}' is missing from the artifact object", "description"),
                    HttpStatusCode.BadRequest);
            }

            if (newArtifact.Name == null)
            {
                throw new RALLEREXException(string.Format("Required field '{0}' is missing from the artifact object", "name"),
                    HttpStatusCode.BadRequest);
            }

            if (newArtifact.Visibility == null)
            {
                throw new RALLEREXException(
                    string.Format("Required field '{0}' is missing from the artifact object", "visibility"),
                    HttpStatusCode.BadRequest);
            }

            if (newArtifact.Type == null)
            {
                throw new RALLEREXException(
                    string.Format("Required field '{0}' is missing from the artifact object", "artifact_type"),
                    HttpStatusCode.BadRequest);
            }
            return true;
        }

        /// <summary>
        /// force_update is optional, but when present it must be a valid boolean string and the
        /// caller must be allowed to set it. The user is looked up by the name in
        /// UserContext.Instance. If no user record comes back, the role check is skipped and the
        /// value is accepted. A found user whose role is neither ADMIN nor POWER gets 403.
        /// </summary>
        private bool CheckForceUpdate()
        {
            if (newArtifact.ForceUpdate == null)
            {
                return true;
            }

            if (!newArtifact.ForceUpdate.IsValidBoolean())
            {
                throw new RALLEREXException("The value of 'force_update' field can only be 'true' or 'false'", HttpStatusCode.BadRequest);
            }

            var userEntity = UserDal.GetSingle(UserContext.Instance.UserName);

            if (userEntity != null && userEntity.UserOfRole != UserRole.ADMIN && userEntity.UserOfRole != UserRole.POWER)
            {
                throw new RALLEREXException("You do not have the rights to set value of field 'force_update'.", HttpStatusCode.Forbidden);
            }
            return true;
        }

        /// <summary>
        /// Copies Visibility, PublicCanManage and SharedWith into a Sharing object so the rule in
        /// ArtifactUtils judges them together; Validate does not use the returned value.
        /// </summary>
        private bool CheckSharedPremission()
        {
            return ArtifactUtils.CheckSharedPremission(new Sharing()
            {
                Visibility = newArtifact.Visibility,
                PublicCanManage = newArtifact.PublicCanManage,
                SharedWith = newArtifact.SharedWith
            });
        }

        /// <summary>
        /// Resolves a path such as "/Sales/Q1" one segment at a time and stores the id of the last
        /// folder in FolderId. A null or empty Folder returns at once and leaves FolderId
        /// untouched, so later folder work is skipped.
        /// </summary>
        private bool CheckAndSetFolderID()
        {
            if (string.IsNullOrEmpty(newArtifact.Folder))
            {
                return true;
            }

            // Empty Folder has already returned, but a value of only spaces gives an empty trimmed
            // string, and indexing it throws IndexOutOfRangeException instead of RALLEREXException.
            if(newArtifact.Folder.Trim()[0]!='/')
            {
                throw new RALLEREXException("The folder name must be the fully qualified path of the artifact's folder beginning with a forward slash '/'", HttpStatusCode.BadRequest);
            }

            // Group 1 holds the first segment and group 3 captures every later one. For
            // "/Sales/Q1/Reports", group 1 is "Sales" and group 3 captures "Q1" and "Reports". A
            // trailing slash, an empty segment or a segment starting with an underscore fails the
            // match.
            var match = Regex.Match(newArtifact.Folder, "^/((?!_)[A-Za-z0-9_]+){1}((?:/)((?!_)[A-Za-z0-9_]+))*$", RegexOptions.IgnoreCase);

            if (!match.Success)
            {
                throw new RALLEREXException("The folder field of the artifact contains invalid characters, only letters, numbers, underscore(_) are allowed, and underscore is not allowed as the first character", HttpStatusCode.BadRequest);
            }
            string folderName = match.Groups[1].Value.Trim();

            if (string.IsNullOrWhiteSpace(folderName))
            {
                throw new RALLEREXException("The folder field of the artifact is invalid", HttpStatusCode.BadRequest);
            }

            if (folderName.Length > 128)
            {
                throw new RALLEREXException("The folder field of the artifact contains a path whose length exceeds 128", HttpStatusCode.BadRequest);
            }

            // The top-level folder is looked up with parent id -1. Each later segment is then
            // looked up under the id found for the segment before it.
            var folder = FolderDal.GetSingle(folderName, -1, "");

            if (folder == null)
            {
                // A missing top-level folder gives 400, while a missing subfolder further down
                // gives 417.
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Folder '{0}' does not exist or is not shared with you.", newArtifact.Folder), HttpStatusCode.BadRequest);
            }

            int parentFolderId = folder.FolderId;

            var subFolders = match.Groups[3].Captures;
            for (int i = 0; i < subFolders.Count; i++)
            {
                string subFolderName = subFolders[i].Value.Trim();

                if (string.IsNullOrWhiteSpace(subFolderName))
                {
                    throw new RALLEREXException("The folder field of the artifact is invalid", HttpStatusCode.BadRequest);
                }
                if (subFolderName.Length > 128)
                {
                    throw new RALLEREXException("The folder field of the artifact contains a path whose length exceeds 128", HttpStatusCode.BadRequest);
                }

                folder = FolderDal.GetSingle(subFolderName, parentFolderId, "");
                if (folder == null)
                {
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Folder '{0}' does not exist or is not shared with you.", newArtifact.Folder),
                        HttpStatusCode.ExpectationFailed);
                }
                parentFolderId = folder.FolderId;
            }

            // Manage rights are checked only on the last folder of the path, the one the artifact
            // goes into.
            if (folder.IsSecured && !folder.IsManager)
            {
                throw new RALLEREXException(
                    string.Format(CultureInfo.CurrentCulture, "You do not have manage rights to {0} the folder '{1}'",
                        "create into", folder.FolderName), HttpStatusCode.Forbidden);
            }

            // Both the Key and the DisplayName are checked against names of the same type already
            // in the target folder; either clash gives 409.
            if (FolderDal.CheckFolderObjectNameExists(parentFolderId, newArtifact.Type, newArtifact.Key))
            {
                throw new RALLEREXException("Artifact with same name already exists", HttpStatusCode.Conflict);
            }
            if (FolderDal.CheckFolderObjectNameExists(parentFolderId, newArtifact.Type, newArtifact.DisplayName))
            {
                throw new RALLEREXException(
                    string.Format(CultureInfo.CurrentCulture, "A {0} named '{1}' already exists in that folder.",
                        newArtifact.Type.ToLower(CultureInfo.CurrentCulture), newArtifact.Name),
                    HttpStatusCode.Conflict);
            }

            // Set only after every folder check has passed.
            newArtifact.FolderId = parentFolderId;

            return true;
        }

        /// <summary>
        /// The contributor code must already be registered in the artifact store; an unknown code
        /// gives 400.
        /// </summary>
        private void CheckContributor()
        {
            if (!ArtifactDal.IsContributorsExists(newArtifact.ContributorCode))
            {
                throw new RALLEREXException(string.Format("Contributor '{0}' has not been registered yet", newArtifact.ContributorCode), HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// The artifact type must already be registered; an unknown type gives 400.
        /// </summary>
        private void CheckObjectType()
        {
            if (!ArtifactDal.IsObjectTypeExists(newArtifact.Type))
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Artifact type '{0}' has not been registered yet", newArtifact.Type), HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Builds a fresh key object on each read from the current Database, Key and Type. It only
        /// names the stored artifact after CreateArtifactBlob has set Database and Key.
        /// </summary>
        private ArtifactKey ArtifactKeyValue
        {
            get
            {
                return new ArtifactNameBase()
                {
                    DatabaseName = newArtifact.Database,
                    ObjectName = newArtifact.Key,
                    ObjectType = newArtifact.Type
                };
            }
        }

        /// <summary>
        /// Any Database value sent in the request is overwritten; for a login user "user1" the
        /// database becomes "data_user1".
        /// </summary>
        private void CreateArtifactBlob()
        {
            //Default database_name is data_username
            newArtifact.Database = "data_" + LoginUserContext.UserName;

            var artifactBlob = new ArtifactBlob()
            {
                DatabaseName = newArtifact.Database,
                ObjectType = newArtifact.Type,
                Version = newArtifact.Version,
                Description = newArtifact.Description
            };

            // The store returns the new artifact's key, which becomes both the response key and
            // the Key used by every later step.
            var key = ArtifactDal.CreateArtifactBlob(artifactBlob);

            Result.Key = key;

            newArtifact.Key = key;
        }

        /// <summary>
        /// FolderId is above zero only when CheckAndSetFolderID resolved a folder.
        /// </summary>
        private void CreateFolderObject()
        {
            if (newArtifact.FolderId > 0)
            {
                FolderDal.AddFolderObject2(newArtifact.FolderId, ArtifactKeyValue);
            }
        }

        /// <summary>
        /// Filing a new artifact into a folder is reported as an OBJECT_MOVED event. It sends one
        /// notification to the users the store lists for the artifact and one to the ADMIN role,
        /// then writes an audit entry.
        /// </summary>
        private void CreateNotifactionForObjectMove()
        {
            if (newArtifact.FolderId > 0)
            {
                var jsonParams = JObject.Parse(GetUserNotificationJsonString());
                NotificationBLL.CreateUserNotification(jsonParams);

                jsonParams = JObject.Parse(GetRoleNotificationJsonString());
                NotificationBLL.CreateRolesNotification(jsonParams);

                InsertAuditLog();
            }
        }

        /// <summary>
        /// Splits the folder path into its last segment and the path above it. For "/Sales/Q1" the
        /// split gives "", "Sales" and "Q1", so folder_name is "Q1" and folder_path is "/Sales".
        /// For "/Sales", folder_path is empty. String values go through EscapeJsonString, and
        /// folder_id is written as a quoted string.
        /// </summary>
        private string GetNotificationJsonString()
        {
            string[] midfolders = newArtifact.Folder.Split('/');
            string folderName = midfolders[midfolders.Length - 1];
            string folderPath = string.Empty;
            for (int i = 1; i < midfolders.Length - 1; i++)
            {
                folderPath = folderPath + "/" + midfolders[i];
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("{\"database_name\":\"" + Common.Utils.EscapeJsonString(newArtifact.Database) + "\", ");
            sb.Append("\"object_name\":\"" + Common.Utils.EscapeJsonString(newArtifact.Key) + "\", ");
            sb.Append("\"object_type\":\"" + Common.Utils.EscapeJsonString(newArtifact.Type) + "\", ");
            sb.Append("\"display_name\":\"" + Common.Utils.EscapeJsonString(newArtifact.Name) + "\", ");
            sb.Append("\"new_folder\":" + "{" + "\"folder_id\":\"" + newArtifact.FolderId.ToString() + "\", ");
            sb.Append("\"folder_name\":\"" + Common.Utils.EscapeJsonString(folderName) + "\", ");
            sb.Append("\"folder_path\":\"" + Common.Utils.EscapeJsonString(folderPath) + "\"" + "}}");

            return sb.ToString();
        }

        /// <summary>
        /// Wraps the shared data object with the ADMIN role as recipient. The caller parses this
        /// text with JObject.Parse, so it has to stay valid JSON.
        /// </summary>
        private string GetRoleNotificationJsonString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{\"recipient\":\"ADMIN\",");
            sb.Append("\"event_type\":\"OBJECT_MOVED\",");
            sb.Append("\"data\":" + GetNotificationJsonString() + "}");

            return sb.ToString();

        }

        /// <summary>
        /// Joins the user names into a JSON array, each name in quotes and comma separated. Users a
        /// and b give ["a","b"], and no users give [].
        /// </summary>
        private string GetUserNotificationJsonString()
        {
            var users = ArtifactDal.GetNotificationUsers(newArtifact.Database, newArtifact.Key);
            string recipients = string.Empty;
            foreach (var user in users)
            {

                if (!string.IsNullOrEmpty(recipients))
                {
                    recipients += ",";
                }
                recipients = recipients + "\"" + user + "\"";
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("{\"recipients\":" + "[" + recipients + "],");
            sb.Append("\"event_type\":\"OBJECT_MOVED\",");
            sb.Append("\"data\":" + GetNotificationJsonString() + "}");

            return sb.ToString();

        }

        /// <summary>
        /// The message records a move from the root '/' to the request's folder path, for example
        /// "Moved VIEW 'Sales Summary' from '/' to '/Sales/Q1'".
        /// </summary>
        private void InsertAuditLog()
        {
            var logMessage = string.Format(CultureInfo.CurrentCulture, "Moved {0} '{1}' from '/' to '{2}'", newArtifact.Type,
                newArtifact.Name, newArtifact.Folder);
            AuditLogDal.InsertAuditLog(AuditLogEvent.OBJECT_MOVED, newArtifact.Database, newArtifact.Name, logMessage);
        }

        /// <summary>
        /// The display name is stored in a separate update after the blob exists, keyed by the
        /// Database and Key set in CreateArtifactBlob.
        /// </summary>
        private void SetDisplayName()
        {
            var artifact = new ArtifactNameBase()
            {
                DatabaseName = newArtifact.Database,
                ObjectName = newArtifact.Key,
                ObjectType = newArtifact.Type,
                DisplayName = newArtifact.Name
            };

            ArtifactDal.UpdateArtifactDisplayName(artifact);
        }

        private void AddTags()
        {
            ArtifactUtils.AddArtifactTags(newArtifact.Database, newArtifact.Key, newArtifact.Tags);
        }

        /// <summary>
        /// Written only when force_update was sent; CheckForceUpdate has already checked its value
        /// and the caller's role.
        /// </summary>
        private void AddForceUpdate()
        {
            if (newArtifact.ForceUpdate != null)
            {
                ArtifactDal.SetForceUpdate(ArtifactKeyValue, newArtifact.ForceUpdate.ToBoolean());
            }
        }

        /// <summary>
        /// The base visibility info is stored before the per-member shares.
        /// </summary>
        private void AddPermissions()
        {
            AddPermissionBaseInfo();
            AddSharedWithPermission();
        }

        private void AddPermissionBaseInfo()
        {
            var permissionBaseInfo = new ArtifactPermissionBaseInfo()
            {
                DatabaseName = newArtifact.Database,
                ObjectName = newArtifact.Key,
                Description = newArtifact.Description,
                Visibility = newArtifact.Visibility,
                PublicCanManage = newArtifact.PublicCanManage.ToBoolean()
            };
            ArtifactDal.UpdatePermissionBaseInfo(permissionBaseInfo);
        }

        /// <summary>
        /// Members are added only when Visibility equals "SHARED" case-sensitively and a SharedWith
        /// list was sent. Users go through ShareAddUser and groups through ShareAddGroup, each with
        /// its own CanManage flag.
        /// </summary>
        private void AddSharedWithPermission()
        {
            if (newArtifact.Visibility != "SHARED" || newArtifact.SharedWith == null)
            {
                return;
            }

            foreach (var member in newArtifact.SharedWith)
            {
                if (member.isUser)
                {
                    // Entries for the admin user name are skipped without error; groups get no
                    // such check.
                    if (!CheckSharedWithCanAddUser(member))
                    {
                        continue;
                    }

                    var artifactSharedMember = new ArtifactSharedMemberEntity()
                    {
                        DatabaseName = newArtifact.Database,
                        ObjectName = newArtifact.Key,
                        SharedWith = member.UserName,
                        CanManage = member.CanManage
                    };
                    ArtifactDal.ShareAddUser(artifactSharedMember);
                }
                else
                {
                    var artifactSharedMember = new ArtifactSharedMemberEntity()
                    {
                        DatabaseName = newArtifact.Database,
                        ObjectName = newArtifact.Key,
                        SharedWith = member.GroupName,
                        CanManage = member.CanManage
                    };
                    ArtifactDal.ShareAddGroup(artifactSharedMember);
                }
            }
        }

        /// <summary>
        /// Returns false when the member's user name matches ADMIN_USERNAME, ignoring case.
        /// </summary>
        private bool CheckSharedWithCanAddUser(SharedMember member)
        {
            if (member.UserName.EqualsIgnoreCase(ADMIN_USERNAME))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each extra property is stored with its own call, keyed by the artifact's Database and
        /// Key; a null dictionary stores nothing.
        /// </summary>
        private void AddExtraProperties()
        {
            if (newArtifact.ExtraProperties == null)
            {
                return;
            }
            foreach (var key in newArtifact.ExtraProperties.Keys)
            {
                ArtifactDal.SetExtraProperty(newArtifact.Database, newArtifact.Key, key, newArtifact.ExtraProperties[key]);
            }
        }
    }
}
