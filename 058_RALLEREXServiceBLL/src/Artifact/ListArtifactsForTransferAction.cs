/*
 * Builds the list of artifacts shown for an ownership transfer. For each artifact it adds the
 * owner's display name, who the artifact is shared with, and its folder. The artifacts come from
 * one DAL query. The shares and folders for all of them are then fetched in two batched lookups,
 * keyed by "database.object". The user and group lists load lazily the first time a name is
 * resolved and are then cached for the rest of the call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using log4net;
using System.Reflection;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Group;
using RALLEREXService.Entity.User;
using Unity.Attributes;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Common.Extensions;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.Artifact
{
    public class ListArtifactsForTransferAction : BaseAction<ArtifactsTransferList>
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private QueryArtifactTransferParams queryParams;

        private IUserDAL UserDal { get; set; }
        private IGroupDAL GroupDal { get; set; }
        private IArtifactDAL ArtifactDal { get; set; }
        private List<UserEntity> _listUsers;
        private List<GroupBase> _listGroups;

        [InjectionConstructor]
        public ListArtifactsForTransferAction(
            IUserContext userContext,
            IArtifactDAL artifactDal,
            IUserDAL userDal,
            IGroupDAL groupDal)
        {
            this.UserDal = userDal;
            this.GroupDal = groupDal;
            this.ArtifactDal = artifactDal;
            this.LoginUserContext = userContext;
        }

        /// <summary>
        /// A null argument becomes default parameters, so DoProcess always has a non-null query.
        /// </summary>
        public void InitActionParameters(
            QueryArtifactTransferParams queryParams)
        {
            if (queryParams == null)
            {
                this.queryParams = new QueryArtifactTransferParams();
            }
            else
            {
                this.queryParams = queryParams;
            }
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            Result = this.ArtifactDal.ListArtifactsForTransfer(this.queryParams);
            // The early return also keeps GetArtifactsName from trimming a character off an empty
            // builder.
            if (Result.Artifacts.Count == 0)
            {
                return;
            }

            string artifactsName = GetArtifactsName(Result.Artifacts);
            Dictionary<string, List<SharedMember>> allAppliedUsers = ArtifactRepository.GetAllSharedWiths(this.ArtifactDal, artifactsName);
            Dictionary<string, string> artifactsOfFolder = ArtifactRepository.GetAllFolders(this.ArtifactDal, artifactsName);

            foreach (ArtifactTransfer artifact in Result.Artifacts)
            {
                // This key has to match the keys returned by the two batched lookups above.
                string artifactKey = artifact.DatabaseName + "." + artifact.ObjectName;
                artifact.Owner = GetUserDisplayName(artifact.Owner);

                if (allAppliedUsers.ContainsKey(artifactKey))
                {
                    // Artifacts with no share entry keep whatever Visibility the DAL set.
                    artifact.Visibility = ListSharedWith(allAppliedUsers[artifactKey]);
                }
                // Folder is cleared first, so artifacts missing from the folder map show an empty
                // folder.
                artifact.Folder = string.Empty;
                if (artifactsOfFolder.ContainsKey(artifactKey))
                {
                    artifact.Folder = artifactsOfFolder[artifactKey];
                }
            }
        }

        /// <summary>
        /// Builds a quoted, comma-separated name list with single quotes doubled. For example, "a"
        /// and "O'Brien" give "'a','O''Brien'". A null name becomes ''. The final Length-- removes
        /// the trailing comma, so the list must not be empty.
        /// </summary>
        private string GetArtifactsName(List<ArtifactTransfer> artifacts)
        {
            StringBuilder artifactsName = new StringBuilder();
            foreach (ArtifactTransfer artifactNameBase in artifacts)
            {
                artifactsName.Append("'" + (artifactNameBase.ObjectName ?? string.Empty).Replace("'", "''") + "',");
            }
            artifactsName.Length--;
            return artifactsName.ToString();
        }

        private List<UserEntity> ListUsers
        {
            get
            {
                if (_listUsers == null)
                {
                    // Disabled users are included so that owners and shares still resolve after an
                    // account is disabled.
                    _listUsers = UserDal.ListUsers(includeDisableUser: true);
                }
                return _listUsers;
            }
        }

        private List<GroupBase> ListGroups
        {
            get
            {
                if (_listGroups == null)
                {
                    _listGroups = GroupDal.ListGroups();
                }

                return _listGroups;
            }
        }

        /// <summary>
        /// Each name gets a leading ", " and the first two characters are removed at the end. For
        /// example, user alice and group Sales give "alice (Alice A), Sales".
        /// </summary>
        private string ListSharedWith(List<SharedMember> sharedMembers)
        {
            string strSharedWith = string.Empty;
            string strValueSharedWith = string.Empty;
            foreach (SharedMember member in sharedMembers)
            {
                if (member.isUser)
                {
                    strValueSharedWith = GetUserDisplayName(member.UserName);
                    strSharedWith += string.Format(CultureInfo.CurrentCulture, ", {0}", strValueSharedWith);
                }
                else
                {
                    GroupBase groupResult = ListGroups.Find(g => g.GroupName.EqualsIgnoreCase(member.GroupName));
                    // Falls back to the raw group name when no group matches case-insensitively.
                    strValueSharedWith = groupResult == null ? member.GroupName : groupResult.FullName;
                    strSharedWith += string.Format(CultureInfo.CurrentCulture, ", {0}", strValueSharedWith);
                }
            }

            if (!string.IsNullOrEmpty(strSharedWith))
            {
                strSharedWith = strSharedWith.Remove(0, 2);
            }
            return strSharedWith;
        }

        private string GetUserDisplayName(string userName)
        {
            // The admin account is shown as "Administrator" without looking it up.
            if (ADMIN_USERNAME.EqualsIgnoreCase(userName))
            {
                return "Administrator";
            }

            UserEntity userResult = ListUsers.Find(u => u.UserName.EqualsIgnoreCase(userName));
            string strFullName = userResult == null ? string.Empty : userResult.FullName;
            // A user who is not found still gets the name with empty brackets, e.g. "bob ()".
            return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", userName, strFullName);
        }
    }
}
