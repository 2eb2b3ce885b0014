/*
 * Builds the paged report of unused artifacts as a UTF-8 JSON stream. DoProcess fetches one page
 * of artifacts and the total page count from the report DAL, then resets each artifact's folder,
 * tags and shared-with list to empty defaults. It then makes one batched lookup per attribute
 * using a comma-joined key list and copies the matches back by "database.key". Date validation is
 * inherited from ReportBaseAction. InitActionParameters must run first, because it gives both this
 * class and the base their query parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using log4net;
using System.Data;
using RALLEREXService.Entity.Popularity;
using RALLEREXService.Common;
using RALLEREXService.Entity.ArtifactAuditTrail;
using RALLEREXService.Entity.Artifact;
using Newtonsoft.Json;
using Unity.Attributes;
using RALLEREXService.Entity.Search;
using RALLEREXService.Entity.Databases;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.Report;
using RALLEREXService.BLL.Artifact;
using RALLEREXService.BLL.Popularity;

namespace RALLEREXService.BLL.Report
{
    public class GetArtifactsUnusedDetailsReportAction : ReportBaseAction<Stream>
    {
        private QueryParamsGetArtifactsUnusedDetails queryParams;

        [InjectionConstructor]
        public GetArtifactsUnusedDetailsReportAction(IReportDAL reportDal) : base(reportDal) { }

        public void InitActionParameters(QueryParamsGetArtifactsUnusedDetails queryParams)
        {
            this.InitBaseActionParameters(queryParams);
            this.queryParams = queryParams;
        }

        /// <summary>
        /// Makes two DAL calls with the same parameters: one for the total page count, returned
        /// through the out parameter, and one for the current page of artifacts.
        /// </summary>
        private List<ArtifactEntity> GetArtifactsList(out int totalPages)
        {
            totalPages = 1;
            totalPages = ReportDal.GetArtifactsUnusedDetailsDataTotalPages(queryParams);
            return ReportDal.GetArtifactsUnusedDetailsDataArtifactEntityList(queryParams);
        }

        protected override void DoProcess()
        {
            var artifactList = new List<ArtifactEntity>();
            int totalPages;
            var artifacts = this.GetArtifactsList(out totalPages);
            // A null list from the DAL is treated as an empty one.
            if (artifacts != null)
            {
                artifactList = artifacts;
            }

            // Artifacts with no lookup match therefore serialize with an empty folder and empty
            // lists.
            artifactList.ForEach(x => this.FillArtifact(x));

            if (artifactList.Count > 0)
            {

                // Keys are joined with commas. For example, keys 7 and 9 give "7,9," and trimming
                // the last character below leaves "7,9".
                var artifactKeys = new StringBuilder();
                foreach (var artifact in artifactList)
                {
                    artifactKeys.Append(artifact.Key + ",");
                }
                // Removing the trailing comma relies on the list being non-empty, which the
                // enclosing Count check guarantees.
                artifactKeys.Length--;

                var artifactKeyStr = artifactKeys.ToString();


                var artifactSharedWithsDic = ArtifactRepository.GetAllSharedWiths(this.ReportDal, artifactKeyStr);
                var artifactTagsDic = ArtifactRepository.GetAllTags(this.ReportDal, artifactKeyStr);
                var artifactFoldersDic = ArtifactRepository.GetAllFolders(this.ReportDal, artifactKeyStr);
                foreach (var artifact in artifactList)
                {
                    // The lookup dictionaries are keyed by database plus key, for example "db1.7",
                    // even though only the bare keys were sent.
                    var databaseArtifactKey = artifact.Database + "." + artifact.Key;
                    if (artifactSharedWithsDic.ContainsKey(databaseArtifactKey))
                    {
                        artifact.SharedWith = artifactSharedWithsDic[databaseArtifactKey];
                    }
                    if (artifactTagsDic.ContainsKey(databaseArtifactKey))
                    {
                        artifact.Tags = artifactTagsDic[databaseArtifactKey];
                    }
                    if (artifactFoldersDic.ContainsKey(databaseArtifactKey))
                    {
                        artifact.Folder = artifactFoldersDic[databaseArtifactKey];
                    }
                }
            }
            // An empty page reports zero total pages, whatever count the DAL returned.
            totalPages = artifactList.Count == 0 ? 0 : totalPages;

            var artifactsReport = new ArtifactPropertiesEntity
            {
                Count = artifactList.Count,
                TotalPages = totalPages,
                Artifacts = artifactList
            };

            var resultJson = JsonConvert.SerializeObject(artifactsReport);
            Result = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(resultJson));
        }

        #region private methods

        /// <summary>
        /// Sets the defaults that remain for any attribute the batched lookups do not fill.
        /// </summary>
        private void FillArtifact(ArtifactEntity artifact)
        {
            artifact.Folder = string.Empty;
            artifact.Tags = new List<string>();
            artifact.SharedWith = new List<SharedMember>();
        }
        #endregion
    }
}
