/*
 * Lists artifact properties for table display, then adds sharing, tags, links, folders and extra
 * properties to each artifact. InitActionParameters selects the special DAL user when the caller
 * is "report" and records the login user name. DoProcess runs the main query, then makes one
 * batched lookup per kind of extra data for all returned keys. It merges the results into the
 * artifacts by key and logs the time taken by each phase.
 */
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.Artifact;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using log4net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common;

using Unity.Attributes;
using Unity;


namespace RALLEREXService.BLL.Artifact
{
    public class ListArtifactPropertiesAction : BaseAction<ListArtifacts>
    {
        private readonly static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private QueryArtifactParams queryParams;
        private IArtifactDAL ArtifactDal { get; set; }

        [InjectionConstructor]
        public ListArtifactPropertiesAction(IUserContext userContext, IArtifactDAL artifactDal)
        {
            this.ArtifactDal = artifactDal;
            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(QueryArtifactParams queryParams)
        {
            if (queryParams == null)
            {
                // A null argument yields default parameters without setting UseSpecialDal, the DAL
                // user flag or UserName.
                this.queryParams = new QueryArtifactParams();
            }
            else
            {
                this.queryParams = queryParams;
                // Compares "report" ignoring case; the DAL's UseSpecialUser flag is set from the
                // same result, so the lookups later in DoProcess also use the special user.
                this.queryParams.UseSpecialDal = "report".EqualsIgnoreCase(queryParams.Caller);
                ArtifactDal.UseSpecialUser = this.queryParams.UseSpecialDal;
                this.queryParams.UserName = LoginUserContext.UserName;
            }
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            Stopwatch sw =  Stopwatch.StartNew();

            // 1. get main artifacts data: used for table display
            Result = ArtifactDal.ListArtifactProperties(queryParams);

            sw.Stop();
            log.InfoFormat("Execute list artifacts query pass data [{0}MS]", sw.ElapsedMilliseconds);

            // 2. get additional artifact info and populate to result
            if (Result.Artifacts.Count == 0
                || queryParams.Concise.ToBoolean())
            {
                return;
            }

            sw.Restart();
            string artifactNames = GetArtifactsName(Result.Artifacts);
            var sharedWithMap = ArtifactRepository.GetAllSharedWiths(ArtifactDal, artifactNames);
            var tagsMap = ArtifactRepository.GetAllTags(ArtifactDal, artifactNames);
            var linksMap = ArtifactRepository.GetAllLinks(ArtifactDal, artifactNames);
            var folderMap = ArtifactRepository.GetAllFolders(ArtifactDal, artifactNames);
            var artifactPropertyBankMap = ArtifactRepository.GetAllExtraProperties(ArtifactDal, artifactNames);

            // 3. merge data
            foreach (var artifactEntity in Result.Artifacts)
            {
                // The shared-with, tag, folder and extra-property maps are keyed by
                // "database.key"; the links map is keyed by the bare key.
                string database_key = artifactEntity.Database + "." + artifactEntity.Key;

                // Artifacts with no entry in a map keep whatever value the main query returned for
                // that property.
                if (sharedWithMap.ContainsKey(database_key))
                {
                    artifactEntity.SharedWith = sharedWithMap[database_key];
                }

                if (tagsMap.ContainsKey(database_key))
                {
                    artifactEntity.Tags = tagsMap[database_key];
                }

                if (linksMap.ContainsKey(artifactEntity.Key))
                {
                    artifactEntity.Links = linksMap[artifactEntity.Key];
                }

                if (folderMap.ContainsKey(database_key))
                {
                    artifactEntity.Folder = folderMap[database_key];
                }

                if (artifactPropertyBankMap.ContainsKey(database_key))
                {
                    artifactEntity.ExtraProperties = artifactPropertyBankMap[database_key];
                }
            }

            sw.Stop();
            log.InfoFormat("Execute list artifacts fill artifacts data [{0}MS]", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Joins the keys with commas and drops the trailing comma; keys "a" and "b" give "a,b". An
        /// empty list would make Length-- throw, so callers must pass at least one artifact.
        /// </summary>
        private string GetArtifactsName(List<ArtifactEntity> artifacts)
        {
            StringBuilder sb = new StringBuilder();
            foreach(var artifact in artifacts)
            {
                sb.Append(artifact.Key + ",");
            }
            sb.Length--;
            return sb.ToString();
        }
    }
}
