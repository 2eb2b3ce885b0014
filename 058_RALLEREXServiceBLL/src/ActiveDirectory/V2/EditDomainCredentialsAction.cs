using Unity.Attributes;
using RALLEREXService.Entity.ActiveDirectory;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class EditDomainCredentialsAction : ADBaseAction<object>
    {
        private ADDomainCredentials domainCredentials;

        [InjectionConstructor]
        public EditDomainCredentialsAction()
        {
        }

        public void InitActionParameters(ADDomainCredentials domainCredentials)
        {
            this.domainCredentials = domainCredentials;
            // domainName must be copied here because the base Validate resolves the saved domain
            // from this field.
            domainName = domainCredentials.DomainName;
        }

        protected override bool Validate()
        {
            // If base validation fails we need to skip the rest since
            // it loads user and key by using the domain name
            if (!base.Validate())
            {
                return false;
            }

            // New credentials are checked against the directory before anything is stored, so a
            // bad login never replaces a working one.
            return ADUtils.ValidateDomainCredentials(domainName, domainCredentials.Username, domainCredentials.UserKey);
        }

        protected override void DoProcess()
        {
            // update the username and password
            // update schedule 
            ADDomainManager.Instance[domainName].UpdateCredential(domainCredentials.Username, domainCredentials.UserKey, domainCredentials.Schedule);
            
        }
    }
}
