/*
 * Builds the details view of a saved domain from its ADDomainManager entry: account name, current
 * status and message, schedule, last sync times and last error.
 */
using System;
using System.Runtime.CompilerServices;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.ActiveDirectory;
using Unity.Attributes;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class GetDomainDetailsAction : ADBaseAction<ADDomainDetails>
    {
        [InjectionConstructor]
        public GetDomainDetailsAction()
        {
        }

        public void InitActionParameters(string domainName)
        {
            this.domainName = domainName;
        }
        
        protected override void DoProcess()
        {
            ADDomain domain = ADDomainManager.Instance[domainName];

            ADDomainDetails result = new ADDomainDetails
            {
                Username = domain.Username,
                Status = domain.Status.ToString(),
                StatusMessage = domain.StatusMessage,
                Schedule = domain.Schedule
            };

            // DateTime.MinValue means no sync of that kind has happened yet. In that case the
            // timestamp stays unset instead of reporting the minimum date.
            if (domain.LastSuccessfulSync != DateTime.MinValue)
            {
                result.LastSuccessfulSync = domain.LastSuccessfulSync.ToUTCString();
            }

            if (domain.LastFailedSync != DateTime.MinValue)
            {
                result.LastFailedSync = domain.LastFailedSync.ToUTCString();
            }

            // The last error message is copied whether or not a failed sync has been recorded.
            result.LastErrorMessage = domain.LastErrorMessage;

            Result = result;
        }
        
    }
}
