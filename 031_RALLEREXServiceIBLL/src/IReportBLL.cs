/*
 * Behind BLLAccess.ReportBLL. Each report method takes its own query parameter type. The artifact
 * and access history reports return a Stream, while the active user and count reports return typed
 * objects.
 */
using RALLEREXService.Entity.Report;
using System.IO;

namespace RALLEREXService.IBLL
{
    public interface IReportBLL
    {
        Stream GetArtifactsSummaryReport(QueryParamsGetArtifactsSummary queryParams);

        Stream GetArtifactsDetailsReport(QueryParamsGetArtifactsDetails queryParams);
        
        Stream GetArtifactsUtilizationReport(QueryParamsGetArtifactsUtilization queryParams);

        Stream GetAccessHistorySummaryReport(QueryParamsGetAccessHistorySummary queryParams);

        Stream GetAccessHistoryByObjectReport(QueryParamsGetAccessHistoryByObject queryParams);

        Stream GetAccessHistoryDetailReport(QueryParamsGetAccessHistoryDetail queryParams);

        Stream GetArtifactsUnusedDetails(QueryParamsGetArtifactsUnusedDetails queryParams);

        /// <summary>
        /// GetMostActiveUsersByTime and GetRallerexActiveUsersByTime both return ActiveUsersReport
        /// but take different query types.
        /// </summary>
        ActiveUsersReport GetMostActiveUsersByTime(QueryParamsGetMostActiveUsersByTime queryParams);

        ActiveUsersReport GetRallerexActiveUsersByTime(QueryParamsGetRallerexActiveUsers queryParams);

        ActiveUserArtifactsReport GetActiveUserArtifactsReport(QueryParamsGetActiveUserArtifacts queryParams);

        UsersCount GetActiveUsersCountByTime(QueryParamsGetActiveUsersCountByTime queryParams);

        GroupsCount GetGroupsCountByTime(QueryParamsGetGroupsCountByTime queryParams);


        /// <summary>
        /// The only member here that takes a plain string and returns a string rather than a
        /// report.
        /// </summary>
        string GetCallingHubUsername(string username);
            
        }
}
