/*
 * Removes a domain's saved credentials from ADDomainManager by name. The inherited Validate first
 * refuses an empty name or a domain that has no saved entry.
 */
using Unity.Attributes;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class DeleteDomainCredentialsAction : ADBaseAction<object>
    {
        [InjectionConstructor]
        public DeleteDomainCredentialsAction()
        {
        }

        public void InitActionParameters(string domainName)
        {
            this.domainName = domainName;
        }

        protected override void DoProcess()
        {
            ADDomainManager.Instance.DeleteDomain(domainName);
        }
    }
}
