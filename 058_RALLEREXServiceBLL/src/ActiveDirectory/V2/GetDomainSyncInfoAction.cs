/*
 * Reports the sync state of a saved domain. With a filter, GetSyncInfoByFilter answers from
 * whether the user or group task is running. With no filter, the domain's overall status is
 * reported together with a time that depends on that status. The domain comes from the base
 * Validate, which must have run before DoProcess.
 */
using System;
using System.Runtime.CompilerServices;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.ActiveDirectory;
using Unity.Attributes;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class GetDomainSyncInfoAction : ADBaseAction<ADDomainSyncInfo>
    {
        private string filter = string.Empty;

        [InjectionConstructor]
        public GetDomainSyncInfoAction()
        {
        }

        public void InitActionParameters(string domainName, string filter)
        {
            this.domainName = domainName;
            this.filter = filter;
        }
        
        protected override void DoProcess()
        {
            // A non-null answer means a filter was given, and the overall-status path is skipped
            // entirely.
            ADDomainSyncInfo adDomainSyncInfo = GetSyncInfoByFilter(domain);
            if (adDomainSyncInfo != null)
            {
                Result = adDomainSyncInfo;
                return;
            }


            // Defaults to the current UTC time, which is what every status other than COMPLETE or
            // ERROR reports, INPROGRESS for example.
            string lastSynchTime = DateTime.UtcNow.ToUTCString();

            switch (domain.Status)
            {
                case SyncStatus.COMPLETE:
                    lastSynchTime = domain.LastSuccessfulSync.ToUTCString();
                    break;
                case SyncStatus.ERROR:
                    lastSynchTime = domain.LastFailedSync.ToUTCString();
                    break;
            }

            ADDomainSyncInfo result = new ADDomainSyncInfo
            {
                Status = domain.Status.ToString(),
                StatusMessage = domain.StatusMessage,
                LastSyncTime =  lastSynchTime
            };

            Result = result;
        }

        private ADDomainSyncInfo GetSyncInfoByFilter(ADDomain domain)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return null;
            }

            // The comparisons are exact and case-sensitive. "Users" therefore falls through like
            // any unknown filter and reports COMPLETE with an empty message.
            bool isComplete = true;
            // ignore filter if is not Users or Groups
            if (filter.Equals("users"))
            {
                isComplete = !domain.IsUserTaskRunning;
            }
            else if (filter.Equals("groups"))
            {
                isComplete = !domain.IsGroupTaskRunning;
            }

            string status = isComplete ? SyncStatus.COMPLETE.ToString() : SyncStatus.INPROGRESS.ToString();
            string statusMessage = isComplete ? string.Empty : domain.SynchingStatusMessage;
            // Filtered answers always carry the current UTC time, never the last sync time.
            string lastSynchTime = DateTime.UtcNow.ToUTCString();

            return new ADDomainSyncInfo { Status = status, StatusMessage = statusMessage, LastSyncTime = lastSynchTime };
        }
    }
}
