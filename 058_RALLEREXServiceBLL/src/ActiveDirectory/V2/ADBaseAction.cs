using System.Net;
using RALLEREXService.Common.Exception;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    /// <summary>
    /// Shared base for V2 directory actions: a subclass sets domainName before Process, and
    /// Validate resolves it to a saved ADDomain that DoProcess can then use without a null check.
    /// </summary>
    public class ADBaseAction<T> : BaseAction<T>
    {
        protected string domainName = string.Empty;

        protected ADDomain domain;

        // validates domain name and if is on domain
        protected override bool Validate()
        {
            if (string.IsNullOrEmpty(domainName))
            {
                throw new RALLEREXException("Does not have domain name paramter.", HttpStatusCode.BadRequest);
            }

            // Looks up the name as given first, so a V2 domain takes precedence over a default
            // domain stored with the DSGV1- prefix.
            domain = ADDomainManager.Instance[domainName];

            // As part of configrable AD supporting V1/V2 mechanism default Domain names are append with prefix 'DSGV1-'
            // so, check if exits with that prefix for domain name providied.
            if (domain == null)
            {
                // For example "corp" with no V2 entry falls back to "DSGV1-corp".
                domain = ADDomainManager.Instance[$"DSGV1-{domainName}"];
            }

            // Reached only when neither the plain nor the prefixed name is saved, so callers get
            // NotFound rather than a null domain.
            if (domain == null)
            {
                throw new RALLEREXException($"Domain '{domainName}' does not have saved credentials.", HttpStatusCode.NotFound);
            }

            return true;
        }


        protected override void DoProcess()
        {
        }
    }
}
