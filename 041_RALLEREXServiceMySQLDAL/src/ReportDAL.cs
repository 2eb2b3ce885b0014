/*
 * Runs report queries for the service and exposes artifact property lookups. Each report method
 * creates a fresh builder from its query parameters and asks it for an SQL entity carrying Sql and
 * Parameters. It then passes both to DBHelper as a list query, a single-row query or a scalar.
 * Builders are never cached, so a page of rows and its page count come from two separate builder
 * instances over the same parameters. The TotalPages methods turn a row count into a page count
 * using the builder's PageSize. The IArtifactPropertiesDAL members forward to one
 * ArtifactPropertiesDAL created on first use, except the folder list, which uses a new FolderDAL
 * on each call.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RALLEREXService.Common.ConfigHelper;
using RALLEREXService.Common.Enums;
using RALLEREXService.DBEntity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Report;
using RALLEREXService.Entity.Tag;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;
using Task = System.Threading.Tasks.Task;
using RALLEREXService.MySQLDAL.Artifact;
using RALLEREXService.MySQLDAL.Data;
using RALLEREXService.MySQLDAL.Report;
using DBEntity;

namespace RALLEREXService.MySQLDAL
{
    /// <summary>
    /// Implements both the report and artifact-property contracts; the only field declared here is
    /// the cached artifact-properties helper.
    /// </summary>
    public class ReportDAL : BaseDAL, IReportDAL, IArtifactPropertiesDAL
    {
        /// <summary>
        /// Reads the access-history summary count as a long scalar. The day, week, month and year
        /// list methods below build the same builder type from the same parameters.
        /// </summary>
        public long GetAccessHistorySummaryReportDataTotal(QueryParamsGetAccessHistorySummary queryParams)
        {
            GetAccessHistorySummaryReportSql reportSql = new GetAccessHistorySummaryReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityTotal();
            var total = DBHelper.ExecuteScalar<long>(sqlEntity.Sql, sqlEntity.Parameters);

            return total;
        }

        /// <summary>
        /// Reads a single ArtifactsAccessTimeSpanEntity row through QueryOne rather than a list,
        /// using the same summary builder as the count above.
        /// </summary>
        public ArtifactsAccessTimeSpanEntity GetAccessHistorySummaryReportDataArtifactsAccessTimeSpanEntity(QueryParamsGetAccessHistorySummary queryParams)
        {
            GetAccessHistorySummaryReportSql reportSql = new GetAccessHistorySummaryReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityArtifactsAccessTimeSpan();
            var item = DBHelper.QueryOne<ArtifactsAccessTimeSpanEntity>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// Summary rows come from the artifacts-summary builder. The owner-details list below uses
        /// the artifacts-details builder, whose page count comes from
        /// GetArtifactsDetailsReportDataTotalPages.
        /// </summary>
        public List<ArtifactsSummaryReportData> GetArtifactsSummaryReportDataArtifactsSummaryReportDataList(QueryParamsGetArtifactsSummary queryParams)
        {
            GetArtifactsSummaryReportSql reportSql = new GetArtifactsSummaryReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityArtifactsSummaryReportData();
            var item = DBHelper.Query<ArtifactsSummaryReportData>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        public List<ArtifactsOwnerDetails> GetArtifactsDetailsReportDataArtifactsOwnerDetailsList(QueryParamsGetArtifactsDetails queryParams)
        {
            GetArtifactsDetailsReportSql reportSql = new GetArtifactsDetailsReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityArtifactsOwnerDetails();
            var item = DBHelper.Query<ArtifactsOwnerDetails>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// The Day, Week, Month and Year methods differ only in which SQL entity the builder
        /// produces and which entity type the rows map into. The caller picks the granularity by
        /// choosing which method to call.
        /// </summary>
        public List<AccessHistorySummaryDetailDayEntity> GetAccessHistorySummaryReportDataDayList(QueryParamsGetAccessHistorySummary queryParams)
        {
            GetAccessHistorySummaryReportSql reportSql = new GetAccessHistorySummaryReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityDay();
            var item = DBHelper.Query<AccessHistorySummaryDetailDayEntity>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        public List<AccessHistorySummaryDetailWeekEntity> GetAccessHistorySummaryReportDataWeekList(QueryParamsGetAccessHistorySummary queryParams)
        {
            GetAccessHistorySummaryReportSql reportSql = new GetAccessHistorySummaryReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityWeek();
            var item = DBHelper.Query<AccessHistorySummaryDetailWeekEntity>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        public List<AccessHistorySummaryDetailMonthEntity> GetAccessHistorySummaryReportDataMonthList(QueryParamsGetAccessHistorySummary queryParams)
        {
            GetAccessHistorySummaryReportSql reportSql = new GetAccessHistorySummaryReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityMonth();
            var item = DBHelper.Query<AccessHistorySummaryDetailMonthEntity>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        public List<AccessHistorySummaryDetailYearEntity> GetAccessHistorySummaryReportDataYearList(QueryParamsGetAccessHistorySummary queryParams)
        {
            GetAccessHistorySummaryReportSql reportSql = new GetAccessHistorySummaryReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityYear();
            var item = DBHelper.Query<AccessHistorySummaryDetailYearEntity>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// Object-level access history uses the builder's single GetSqlEntity query and has no
        /// page-count method in this class.
        /// </summary>
        public List<ObjectAccessHistory> GetAccessHistoryByObjectReportDataObjectAccessHistoryList(QueryParamsGetAccessHistoryByObject queryParams)
        {
            GetAccessHistoryByObjectReportSql reportSql = new GetAccessHistoryByObjectReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntity();
            var item = DBHelper.Query<ObjectAccessHistory>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// Returns one page of detail rows. The builder sets the page size, and
        /// GetAccessHistoryDetailReportDataTotalPages gives the matching page count.
        /// </summary>
        public List<RALLEREXService.Entity.Report.AccessHistory> GetAccessHistoryDetailReportDataAccessHistoryList(QueryParamsGetAccessHistoryDetail queryParams)
        {
            GetAccessHistoryDetailReportSql reportSql = new GetAccessHistoryDetailReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityAccessHistory();
            var item = DBHelper.Query<RALLEREXService.Entity.Report.AccessHistory>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// Page count for the detail report; it matches the list's pages only when called with the
        /// same queryParams.
        /// </summary>
        public int GetAccessHistoryDetailReportDataTotalPages(QueryParamsGetAccessHistoryDetail queryParams)
        {
            GetAccessHistoryDetailReportSql reportSql = new GetAccessHistoryDetailReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityTotalPages();
            // Starts at 1, so a builder that returns no SQL entity still reports one page without
            // querying the database.
            int totalPage = 1;
            if (sqlEntity != null)
            {
                var total = DBHelper.ExecuteScalar<int>(sqlEntity.Sql, sqlEntity.Parameters);
                // Ceiling division on doubles: 45 rows with PageSize 20 gives 2.25, rounded up to
                // 3. A count of 0 gives 0 pages, not 1.
                totalPage = (int)Math.Ceiling((double)total / reportSql.PageSize);
            }

            return totalPage;
        }

        public List<ActiveUser> GetMostActiveUsersByTimeReportDataActiveUserList(QueryParamsGetMostActiveUsersByTime queryParams)
        {
            GetMostActiveUsersByTimeReportSql reportSql = new GetMostActiveUsersByTimeReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityActiveUsers();
            var item = DBHelper.Query<ActiveUser>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// Active users and their group memberships come from two separate queries built from the
        /// same parameters, each through its own builder instance.
        /// </summary>
        public List<ActiveUser> GetRallerexActiveUsersReportDataActiveUserList(QueryParamsGetRallerexActiveUsers queryParams)
        {
            GetRallerexActiveUsersReportSql reportSql = new GetRallerexActiveUsersReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityActiveUsers();
            var item = DBHelper.Query<ActiveUser>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        public List<UserGroupEntity> GetRallerexActiveUsersReportDataUserGroupEntityList(QueryParamsGetRallerexActiveUsers queryParams)
        {
            GetRallerexActiveUsersReportSql reportSql = new GetRallerexActiveUsersReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityUserGroupEntity();
            var item = DBHelper.Query<UserGroupEntity>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// Uses the same page-count rule as the detail report: 1 when the builder yields no SQL
        /// entity, otherwise the ceiling of count over PageSize.
        /// </summary>
        public int GetRallerexActiveUsersReportDataTotalPages(QueryParamsGetRallerexActiveUsers queryParams)
        {
            GetRallerexActiveUsersReportSql reportSql = new GetRallerexActiveUsersReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityTotalPages();
            int totalPage = 1;
            if (sqlEntity != null)
            {
                var total = DBHelper.ExecuteScalar<int>(sqlEntity.Sql, sqlEntity.Parameters);
                totalPage = (int)Math.Ceiling((double)total / reportSql.PageSize);
            }

            return totalPage;
        }

        /// <summary>
        /// Artifact rows and their folders are fetched by two methods, each building a new
        /// GetActiveUserArtifactsReportSql from the same parameters.
        /// </summary>
        public List<ActiveUserArtifact> GetActiveUserArtifactsDataActiveUserArtifactList(QueryParamsGetActiveUserArtifacts queryParams)
        {
            GetActiveUserArtifactsReportSql reportSql = new GetActiveUserArtifactsReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityActiveUserArtifact();
            var item = DBHelper.Query<ActiveUserArtifact>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        public List<ArtifactFolder> GetActiveUserArtifactsDataArtifactFolderList(QueryParamsGetActiveUserArtifacts queryParams)
        {
            GetActiveUserArtifactsReportSql reportSql = new GetActiveUserArtifactsReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityArtifactFolder();
            var item = DBHelper.Query<ArtifactFolder>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// Page count for the active-user artifacts report, using the same null-entity and ceiling
        /// rule.
        /// </summary>
        public int GetActiveUserArtifactsReportDataTotalPages(QueryParamsGetActiveUserArtifacts queryParams)
        {
            GetActiveUserArtifactsReportSql reportSql = new GetActiveUserArtifactsReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityTotalPages();
            int totalPage = 1;
            if (sqlEntity != null)
            {
                var total = DBHelper.ExecuteScalar<int>(sqlEntity.Sql, sqlEntity.Parameters);
                totalPage = (int)Math.Ceiling((double)total / reportSql.PageSize);
            }

            return totalPage;
        }

        public List<ArtifactEntity> GetArtifactsUnusedDetailsDataArtifactEntityList(QueryParamsGetArtifactsUnusedDetails queryParams)
        {
            GetArtifactsUnusedDetailsReportSql reportSql = new GetArtifactsUnusedDetailsReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityArtifactEntity();
            var item = DBHelper.Query<ArtifactEntity>(sqlEntity.Sql, sqlEntity.Parameters);

            return item;
        }

        /// <summary>
        /// Returns the count directly as an int. Unlike the TotalPages methods it does not check
        /// the SQL entity for null, so a null entity would throw here.
        /// </summary>
        public int GetActiveUsersCountByTimeReportDataCount(QueryParamsGetActiveUsersCountByTime queryParams)
        {
            var reportSql = new GetActiveUsersCountByTimeReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityCount();
            var total = DBHelper.ExecuteScalar<int>(sqlEntity.Sql, sqlEntity.Parameters);

            return total;
        }

        public int GetArtifactsDetailsReportDataTotalPages(QueryParamsGetArtifactsDetails queryParams)
        {
            GetArtifactsDetailsReportSql reportSql = new GetArtifactsDetailsReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityTotalPages();
            int totalPage = 1;
            if (sqlEntity != null)
            {
                var total = DBHelper.ExecuteScalar<int>(sqlEntity.Sql, sqlEntity.Parameters);
                totalPage = (int)Math.Ceiling((double)total / reportSql.PageSize);
            }

            return totalPage;
        }

        /// <summary>
        /// The unused-artifacts page count follows the same rule; the rows themselves come from
        /// GetArtifactsUnusedDetailsDataArtifactEntityList above.
        /// </summary>
        public int GetArtifactsUnusedDetailsDataTotalPages(QueryParamsGetArtifactsUnusedDetails queryParams)
        {
            GetArtifactsUnusedDetailsReportSql reportSql = new GetArtifactsUnusedDetailsReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityTotalPages();
            int totalPage = 1;
            if (sqlEntity != null)
            {
                var total = DBHelper.ExecuteScalar<int>(sqlEntity.Sql, sqlEntity.Parameters);
                totalPage = (int)Math.Ceiling((double)total / reportSql.PageSize);
            }

            return totalPage;
        }

        /// <summary>
        /// The four utilization figures (Unused, Used, RemovedUsed, RemoveBeforeUsed) are separate
        /// scalar queries, each on a new builder, so each figure is read at a slightly different
        /// moment.
        /// </summary>
        public long GetArtifactsUtilizationReportDataUnused(QueryParamsGetArtifactsUtilization queryParams)
        {
            GetArtifactsUtilizationReportSql reportSql = new GetArtifactsUtilizationReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityUnused();
            var total = DBHelper.ExecuteScalar<long>(sqlEntity.Sql, sqlEntity.Parameters);

            return total;
        }

        public long GetArtifactsUtilizationReportDataUsed(QueryParamsGetArtifactsUtilization queryParams)
        {
            GetArtifactsUtilizationReportSql reportSql = new GetArtifactsUtilizationReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityUsed();
            var total = DBHelper.ExecuteScalar<long>(sqlEntity.Sql, sqlEntity.Parameters);

            return total;
        }

        public long GetArtifactsUtilizationReportDataRemovedUsed(QueryParamsGetArtifactsUtilization queryParams)
        {
            GetArtifactsUtilizationReportSql reportSql = new GetArtifactsUtilizationReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityRemovedUsed();
            var total = DBHelper.ExecuteScalar<long>(sqlEntity.Sql, sqlEntity.Parameters);

            return total;
        }

        public long GetArtifactsUtilizationReportDataRemoveBeforeUsed(QueryParamsGetArtifactsUtilization queryParams)
        {
            GetArtifactsUtilizationReportSql reportSql = new GetArtifactsUtilizationReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityRemoveBeforeUsed();
            var total = DBHelper.ExecuteScalar<long>(sqlEntity.Sql, sqlEntity.Parameters);

            return total;
        }

        /// <summary>
        /// Reads the groups count as an int, like the active-users count, with no null check on the
        /// SQL entity.
        /// </summary>
        public int GetGroupsCountByTimeReportDataCount(QueryParamsGetGroupsCountByTime queryParams)
        {
            var reportSql = new GetGroupsCountByTimeReportSql(queryParams);
            var sqlEntity = reportSql.GetSqlEntityCount();
            var total = DBHelper.ExecuteScalar<int>(sqlEntity.Sql, sqlEntity.Parameters);

            return total;
        }

        public string GetCallingHubUsername(string username)
        {
            string sql = $"SELECT hub_user_windows_truncate(@username)";
            var dict = new Dictionary<string, object>();
            dict.Add("@username", username);
            var rs = DBHelper.ExecuteScalar<string>(sql, dict);
            return rs;
        }


        #region IArtifactPropertiesDAL

        /// <summary>
        /// Backing field for the lazily created helper; it stays null until ArtifactPropertiesDal
        /// is first read.
        /// </summary>
        private IArtifactPropertiesDAL _artifactPropertiesDal;
        private IArtifactPropertiesDAL ArtifactPropertiesDal
        {
            get
            {
                if (_artifactPropertiesDal == null)
                {
                    // The helper receives this ReportDAL, and every forwarding method then reuses
                    // the same instance for the lifetime of this object.
                    _artifactPropertiesDal = new ArtifactPropertiesDAL(this);
                }

                return _artifactPropertiesDal;
            }
        }

        /// <summary>
        /// The forwarding methods add no logic: arguments, including the artifactNames strings,
        /// pass through unchanged, and results come back as ArtifactPropertiesDAL returns them.
        /// </summary>
        public ListArtifacts ListArtifactProperties(QueryArtifactParams queryParams)
        {
            return ArtifactPropertiesDal.ListArtifactProperties(queryParams);
        }

        public List<FolderEntity> GetAllFoldersList()
        {
            // Unlike the other members of this region, folders come from a new FolderDAL on each
            // call, which is passed this ReportDAL.
            FolderDAL folderDal = new FolderDAL();
            return folderDal.ListSimpleFolders(this);
        }

        public List<ArtifactFolder> GetArtifactFolderList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetArtifactFolderList(artifactNames);
        }

        public List<ArtifactTagEntity> GetArtifactTagsList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetArtifactTagsList(artifactNames);
        }

        public List<ArtifactSharedMemberEntity> GetSharedUserList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetSharedUserList(artifactNames);
        }

        public List<ArtifactSharedMemberEntity> GetSharedGroupList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetSharedGroupList(artifactNames);
        }

        public List<ArtifactLinkEntity> GetArtifactLinkList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetArtifactLinkList(artifactNames);
        }

        public List<ArtifactExtraProperties> GetExtraPropertiesList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetExtraPropertiesList(artifactNames);
        }

        #endregion IArtifactPropertiesDAL
    }
}
