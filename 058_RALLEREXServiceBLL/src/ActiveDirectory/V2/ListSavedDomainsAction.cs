/*
 * Lists the names of the domains saved in ADDomainManager, leaving out every domain whose name
 * starts with "DSGV1-". It extends BaseAction directly and its Validate always returns true, so no
 * domain name is needed.
 */
using RALLEREXService.Entity.ActiveDirectory;
using Unity.Attributes;
using RALLEREXService.IBLL;
using System.Collections.Generic;

namespace RALLEREXService.BLL.ActiveDirectory.V2
{
    public class ListSavedDomainsAction : BaseAction<ADDomainList>
    {
        [InjectionConstructor]
        public ListSavedDomainsAction()
        {
        }

        protected override bool Validate()
        {
      
            return true;
        }

        protected override void DoProcess()
        {
            ADDomainList resut = new ADDomainList();

            resut.Domains = new List<string>();
            int validDomainCount = 0;
            foreach (var domain in ADDomainManager.Instance.Domains)
            {
                // As part of configrable AD supporting V1/V2 mechanism 
                // ignore adding default domains in V2 
                if (domain.Name.IndexOf($"DSGV1-") != 0)
                {
                    resut.Domains.Add(domain.Name);
                    validDomainCount++;
                }
            }

            resut.Count = validDomainCount;

            Result = resut;
        }
    }
}
