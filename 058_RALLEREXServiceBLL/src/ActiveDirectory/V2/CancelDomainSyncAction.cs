/*
 * Cancels a running sync for a saved domain. Validate resolves the domain through the base class
 * and refuses with 409 Conflict unless its status is INPROGRESS. DoProcess then calls CancelSync
 * on that resolved domain.
 */
using System.Net;
using RALLEREXService.Common.Exception;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class CancelDomainSyncAction : ADBaseAction<object>
    {
        public CancelDomainSyncAction(string domainName)
        {
            this.domainName = domainName;
        }

        protected override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }

            if (domain.Status != SyncStatus.INPROGRESS)
            {
                throw new RALLEREXException($"No sync in progress for domain '{domainName}'.", HttpStatusCode.Conflict);
            }

            return true;
        }

        protected override void DoProcess()
        {
            domain.CancelSync();
        }
    }
}
