/*
 * Serves as the facade for report operations. Every public method resolves the matching action
 * from the Unity container via UnityIocHelper.DALInstance, gives it the parameters with
 * InitActionParameters, runs Process and returns Result. Stream-returning methods pass back the
 * action's stream unread, while the others return the entity object the action built. The
 * Init-then-Process order is required, since each action's Validate and DoProcess read the stored
 * parameters. Validation and DAL exceptions are not caught here and propagate to the caller.
 */
using System.IO;
using System.Reflection;
using log4net;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Rest;
using RALLEREXService.Entity.ArtifactAuditTrail;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Packaging.Exceptions;
using RALLEREXService.Entity.Report;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.Packaging;
using RALLEREXService.Entity.Popularity;
using System.Security.Cryptography;
using RALLEREXService.Entity.Cumulus;
using RALLEREXService.Entity.Subscriptions;
using Unity;
using RALLEREXService.BLL.Audit;
using RALLEREXService.BLL.Cumulus;
using RALLEREXService.BLL.Subscriptions;

namespace RALLEREXService.BLL.Report
{
    public class ReportBLL : IReportBLL
    {
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Stream GetArtifactsSummaryReport(QueryParamsGetArtifactsSummary queryParams)
        {
            GetArtifactsSummaryReportAction getArtifactsSummaryReportAction = UnityIocHelper.DALInstance.GetService<GetArtifactsSummaryReportAction>();
            getArtifactsSummaryReportAction.InitActionParameters(queryParams);
            getArtifactsSummaryReportAction.Process();
            return getArtifactsSummaryReportAction.Result;
        }

        public Stream GetArtifactsDetailsReport(QueryParamsGetArtifactsDetails queryParams)
        {
            GetArtifactsDetailsReportAction action = UnityIocHelper.DALInstance.GetService<GetArtifactsDetailsReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// This action's Validate may write a default end date into queryParams.End when only a
        /// start is given. The caller's object can therefore be changed by this call.
        /// </summary>
        public Stream GetArtifactsUtilizationReport(QueryParamsGetArtifactsUtilization queryParams)
        {
            GetArtifactsUtilizationReportAction action = UnityIocHelper.DALInstance.GetService<GetArtifactsUtilizationReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        public Stream GetAccessHistorySummaryReport(QueryParamsGetAccessHistorySummary queryParams)
        {
            GetAccessHistorySummaryReportAction action = UnityIocHelper.DALInstance.GetService<GetAccessHistorySummaryReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        public Stream GetAccessHistoryByObjectReport(QueryParamsGetAccessHistoryByObject queryParams)
        {
            GetAccessHistoryByObjectReportAction action = UnityIocHelper.DALInstance.GetService<GetAccessHistoryByObjectReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        public Stream GetAccessHistoryDetailReport(QueryParamsGetAccessHistoryDetail queryParams)
        {
            GetAccessHistoryDetailReportAction action = UnityIocHelper.DALInstance.GetService<GetAccessHistoryDetailReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// The returned JSON reports TotalPages as 0 whenever the page holds no artifacts.
        /// </summary>
        public Stream GetArtifactsUnusedDetails(QueryParamsGetArtifactsUnusedDetails queryParams)
        {
            GetArtifactsUnusedDetailsReportAction action = UnityIocHelper.DALInstance.GetService<GetArtifactsUnusedDetailsReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// The result is an object rather than a stream, leaving serialization to the caller.
        /// </summary>
        public ActiveUsersReport GetMostActiveUsersByTime(QueryParamsGetMostActiveUsersByTime queryParams)
        {
            GetMostActiveUsersByTimeReportAction action = UnityIocHelper.DALInstance.GetService<GetMostActiveUsersByTimeReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Each returned user carries a comma-joined Groups string, or "N/A" when no group row
        /// matched.
        /// </summary>
        public ActiveUsersReport GetRallerexActiveUsersByTime(QueryParamsGetRallerexActiveUsers queryParams)
        {
            GetRallerexActiveUsersReportAction action = UnityIocHelper.DALInstance.GetService<GetRallerexActiveUsersReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        public ActiveUserArtifactsReport GetActiveUserArtifactsReport(QueryParamsGetActiveUserArtifacts queryParams)
        {
            GetActiveUserArtifactsReportAction action = UnityIocHelper.DALInstance.GetService<GetActiveUserArtifactsReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        public UsersCount GetActiveUsersCountByTime(QueryParamsGetActiveUsersCountByTime queryParams)
        {
            GetActiveUsersCountByTimeReportAction action = UnityIocHelper.DALInstance.GetService<GetActiveUsersCountByTimeReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// The count is wrapped in a GroupsCount object after the base date checks.
        /// </summary>
        public GroupsCount GetGroupsCountByTime(QueryParamsGetGroupsCountByTime queryParams)
        {
            GetGroupsCountByTimeReportAction action = UnityIocHelper.DALInstance.GetService<GetGroupsCountByTimeReportAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// No validation runs for this action. An empty or unknown username goes straight to the
        /// DAL, and its string is returned as-is.
        /// </summary>
        public string GetCallingHubUsername(string username)
        {
            GetCallingHubUsernameAction action = UnityIocHelper.DALInstance.GetService<GetCallingHubUsernameAction>();
            action.InitActionParameters(username);
            action.Process();
            return action.Result;
        }
    }
}
