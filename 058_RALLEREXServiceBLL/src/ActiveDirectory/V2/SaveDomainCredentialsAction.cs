/*
 * Saves the credentials and schedule for a new domain in ADDomainManager. Validate checks the
 * credentials against the directory, then looks at SaveCredentials. When that is false it returns
 * false without the duplicate check. Otherwise it refuses a domain that is already saved with 409
 * Conflict and returns the credential check result. It does not call the base Validate, so the
 * base rule that the domain must already be saved does not apply here.
 */
using System.Net;
using Unity.Attributes;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.ActiveDirectory;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class SaveDomainCredentialsAction : ADBaseAction<object>
    {
        private ADDomainCredentials domainCredentials;

        [InjectionConstructor]
        public SaveDomainCredentialsAction()
        {
        }

        public void InitActionParameters(ADDomainCredentials domainCredentials)
        {
            this.domainCredentials = domainCredentials;
            domainName = domainCredentials.DomainName;
        }
        
        protected override bool Validate()
        {
            // always validate domain and credentials
            bool validCredentials =  ADUtils.ValidateDomainCredentials(domainName, domainCredentials.Username, domainCredentials.UserKey);
            
            // if not IsNeedToSaveCredentials then skip checking if domain its added before
            // and save operaton at process level
            if (!IsNeedToSaveCredentials)
            {
                return false;
            }

            if (ADDomainManager.Instance.DomainExists(domainName))
            {
                throw new RALLEREXException($"Domain '{domainName}' already has saved credentials.", HttpStatusCode.Conflict);
            }

            return validCredentials;
            
        }

        protected override void DoProcess()
        {
            // Stores the domain under DomainName exactly as given, without the "DSGV1-" prefix.
            ADDomainManager.Instance.AddV2Domain(domainCredentials.DomainName, domainCredentials.Username,
                domainCredentials.UserKey, domainCredentials.Schedule);
            
        }

        private bool IsNeedToSaveCredentials
        {
            get
            {
                return domainCredentials.SaveCredentials.ToBoolean();
            }
        }
    }
}
