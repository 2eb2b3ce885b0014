/*
 * Declares the data-access contract behind the report features. Each report has its own
 * query-parameter type. Members that share a parameter type split one report into separate calls,
 * such as a row list plus a page count or a total, so a caller can pass the same parameter object
 * to each of them. Members return lists, int or long counts, a single entity, or a string.
 */
using System;
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Report;

namespace RALLEREXService.IDAL
{
    /// <summary>
    /// Inherits IConnectionInfo and IArtifactPropertiesDAL, so any implementer must also provide
    /// their members, and callers holding an IReportDAL reach those members too.
    /// </summary>
    public interface IReportDAL : IConnectionInfo, IArtifactPropertiesDAL
    {
        /// <summary>
        /// The summary report has only this list member, with no paired count or page member.
        /// </summary>
        List<ArtifactsSummaryReportData> GetArtifactsSummaryReportDataArtifactsSummaryReportDataList(QueryParamsGetArtifactsSummary queryParams);

        #region Get Artifacts Details Report
        /// <summary>
        /// Takes the same QueryParamsGetArtifactsDetails type as
        /// GetArtifactsDetailsReportDataTotalPages, which is declared further down in a separate
        /// region, so one parameter object can serve both the rows and the page count.
        /// </summary>
        List<ArtifactsOwnerDetails> GetArtifactsDetailsReportDataArtifactsOwnerDetailsList(QueryParamsGetArtifactsDetails queryParams);
        #endregion

        #region Access History Summary Report
        /// <summary>
        /// return total of The Access History Data
        /// </summary>
        /// <param name="queryParams"></param>
        /// <returns></returns>
        long GetAccessHistorySummaryReportDataTotal(QueryParamsGetAccessHistorySummary queryParams);

        /// <summary>
        /// The total above and the five members from here on all take
        /// QueryParamsGetAccessHistorySummary. Only this one returns a single entity rather than a
        /// list.
        /// </summary>
        ArtifactsAccessTimeSpanEntity GetAccessHistorySummaryReportDataArtifactsAccessTimeSpanEntity(QueryParamsGetAccessHistorySummary queryParams);
        /// <summary>
        /// These four list members differ only in the entity type they return (day, week, month or
        /// year), so one report view needs one call per granularity.
        /// </summary>
        List<AccessHistorySummaryDetailDayEntity> GetAccessHistorySummaryReportDataDayList(QueryParamsGetAccessHistorySummary queryParams);
        List<AccessHistorySummaryDetailWeekEntity> GetAccessHistorySummaryReportDataWeekList(QueryParamsGetAccessHistorySummary queryParams);
        List<AccessHistorySummaryDetailMonthEntity> GetAccessHistorySummaryReportDataMonthList(QueryParamsGetAccessHistorySummary queryParams);
        List<AccessHistorySummaryDetailYearEntity> GetAccessHistorySummaryReportDataYearList(QueryParamsGetAccessHistorySummary queryParams);

        #endregion

        #region Access History By Object Report

        List<ObjectAccessHistory> GetAccessHistoryByObjectReportDataObjectAccessHistoryList(QueryParamsGetAccessHistoryByObject queryParams);
        #endregion

        #region Access History Detail Report

        /// <summary>
        /// Pairs with GetAccessHistoryDetailReportDataTotalPages below through the shared parameter
        /// type. That page count is an int, whereas the summary total is a long.
        /// </summary>
        List<AccessHistory> GetAccessHistoryDetailReportDataAccessHistoryList(QueryParamsGetAccessHistoryDetail queryParams);
        /// <summary>
        /// return Total pages
        /// </summary>
        /// <param name="queryParams"></param>
        /// <returns></returns>
        int GetAccessHistoryDetailReportDataTotalPages(QueryParamsGetAccessHistoryDetail queryParams);

        #endregion

        #region Group Summary

        #endregion

        #region Most Active Users

        /// <summary>
        /// Returns the same List&lt;ActiveUser&gt; element type as
        /// GetRallerexActiveUsersReportDataActiveUserList, but takes a different parameter type.
        /// </summary>
        List<ActiveUser> GetMostActiveUsersByTimeReportDataActiveUserList(QueryParamsGetMostActiveUsersByTime queryParams);

        #endregion

        #region Active Users Summary

        List<ActiveUser> GetRallerexActiveUsersReportDataActiveUserList(QueryParamsGetRallerexActiveUsers queryParams);

        #endregion

        #region Usergroup Entity

        /// <summary>
        /// Returns the user groups for the same parameters as the active users list, with its page
        /// count from GetRallerexActiveUsersReportDataTotalPages.
        /// </summary>
        List<UserGroupEntity> GetRallerexActiveUsersReportDataUserGroupEntityList(QueryParamsGetRallerexActiveUsers queryParams);

        /// <summary>
        /// Its int result has no meaning on its own; it relates to the user-group list declared
        /// above it.
        /// </summary>
        int GetRallerexActiveUsersReportDataTotalPages(QueryParamsGetRallerexActiveUsers queryParams);

        #endregion

        #region Active User Artifact
        /// <summary>
        /// Together with the next two members, this forms one report split across three regions
        /// that share a title. All three take QueryParamsGetActiveUserArtifacts and return
        /// artifacts, folders and a page count respectively.
        /// </summary>
        List<ActiveUserArtifact> GetActiveUserArtifactsDataActiveUserArtifactList(QueryParamsGetActiveUserArtifacts queryParams);
        #endregion

        #region Active User Artifact
        List<ArtifactFolder> GetActiveUserArtifactsDataArtifactFolderList(QueryParamsGetActiveUserArtifacts queryParams);

        #endregion

        #region Active User Artifact
        int GetActiveUserArtifactsReportDataTotalPages(QueryParamsGetActiveUserArtifacts queryParams);

        #endregion

        #region Artifact Not Used For A Period Data

        /// <summary>
        /// Paired with GetArtifactsUnusedDetailsDataTotalPages, which is declared later under a
        /// region with the same title and takes the same parameter type.
        /// </summary>
        List<ArtifactEntity> GetArtifactsUnusedDetailsDataArtifactEntityList(QueryParamsGetArtifactsUnusedDetails queryParams);

        #endregion

        #region Active Users Count By Time

        /// <summary>
        /// Returns one int count rather than a list.
        /// </summary>
        int GetActiveUsersCountByTimeReportDataCount(QueryParamsGetActiveUsersCountByTime queryParams);

        #endregion

        #region Get Artifacts Detail By Connection
        int GetArtifactsDetailsReportDataTotalPages(QueryParamsGetArtifactsDetails queryParams);
        #endregion

        #region Artifact Not Used For A Period Data

        int GetArtifactsUnusedDetailsDataTotalPages(QueryParamsGetArtifactsUnusedDetails queryParams);

        #endregion

        #region Get Artifacts Utilization
        /// <summary>
        /// Four separate long counts from one parameter type. A report that shows all four makes
        /// four calls with the same parameter object.
        /// </summary>
        long GetArtifactsUtilizationReportDataUnused(QueryParamsGetArtifactsUtilization queryParams);
        long GetArtifactsUtilizationReportDataUsed(QueryParamsGetArtifactsUtilization queryParams);
        long GetArtifactsUtilizationReportDataRemovedUsed(QueryParamsGetArtifactsUtilization queryParams);
        long GetArtifactsUtilizationReportDataRemoveBeforeUsed(QueryParamsGetArtifactsUtilization queryParams);
        #endregion

        #region Group Count By Time

        int GetGroupsCountByTimeReportDataCount(QueryParamsGetGroupsCountByTime queryParams);

        #endregion

        #region Logged In User

        /// <summary>
        /// Takes and returns a plain string. It is the only member here that does not take a
        /// query-parameter object.
        /// </summary>
        string GetCallingHubUsername(string username);

        #endregion
    }
}
