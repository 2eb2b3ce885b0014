/*
 * Starts a sync of a saved domain. Validate resolves the domain through the base class and refuses
 * the request with 409 Conflict when its status is INPROGRESS. Any other status, such as COMPLETE
 * or ERROR, lets DoProcess call StartSync on that resolved domain.
 */
using System.Net;
using Unity.Attributes;
using RALLEREXService.Common.Constant;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class SyncDomainAction : ADBaseAction<object>
    {
        private IGroupDAL GroupDal { get; set; }

        private IUserDAL UserDal { get; set; }

        [InjectionConstructor]
        public SyncDomainAction(IUserDAL userDal, IGroupDAL groupDal)
        {
            UserDal = userDal;
            GroupDal = groupDal;
        }

        public void InitActionParameters(string domainName)
        {
            this.domainName = domainName;
        }

        protected override bool Validate()
        {
            // If base validation fails we need to skip the rest since
            // it loads user and key by using the domain name
            if (!base.Validate())
            {
                return false;
            }

            if (domain.Status == SyncStatus.INPROGRESS)
            {
                throw new RALLEREXException($"Sync for domain '{domainName}' already in progress.", HttpStatusCode.Conflict);
            }

            return true;
        }

        protected override void DoProcess()
        {
            domain.StartSync();
        }
    }
}
