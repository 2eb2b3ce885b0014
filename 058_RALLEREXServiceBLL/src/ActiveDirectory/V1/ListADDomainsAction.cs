/*
 * Lists the domains in the logged-in user's forest where that user's credentials are accepted. It
 * first checks the credentials against the user's own domain and returns an empty list if that
 * check fails. Otherwise it opens that domain with the credentials, walks every domain in its
 * forest, and keeps each one where ValidateCredentials succeeds. Count always equals the number of
 * names in Domains.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Reflection;
using Unity.Attributes;
using RALLEREXService.Entity.ActiveDirectory;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.ActiveDirectory.V1
{
    public class ListADDomainsAction : ADBaseAction<ADDomainList>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [InjectionConstructor]
        public ListADDomainsAction(IUserContext userContext)
        {
            LoginUserContext = userContext;
        }

        protected override void DoProcess()
        {
            List<string> domainNameList = new List<string>();
            // A failed home-domain check is not treated as an error: the caller gets Count 0 and
            // an empty Domains list.
            if (!ADUtils.ValidateDomainCredentials(domainName, userName, UserKey))
            {
                Result = new ADDomainList { Count = domainNameList.Count, Domains = domainNameList };
                return;
            }

            var domainContext = new DirectoryContext(DirectoryContextType.Domain, domainName, userName, UserKey);
            using (Domain domain = Domain.GetDomain(domainContext))
            {                
                foreach (Domain d in domain.Forest.Domains)
                {                    
                    // An error for a single domain is logged and that domain is left out. One
                    // unreachable domain therefore does not stop the rest of the forest from being
                    // checked.
                    try
                    {
                        using (PrincipalContext pc = new PrincipalContext(ContextType.Domain, d.Name))
                        {
                            // with password expired the ValidateCredential also be True.
                            // but still cannot login to the domain.
                            bool isAccountValid = pc.ValidateCredentials(userName, UserKey, ContextOptions.Negotiate);
                            if (isAccountValid)
                            {
                                domainNameList.Add(d.Name);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        log.Error("Failed to validate user " + userName + " on domain " + d.Name, exp);
                    }                    
                }

                Result = new ADDomainList { Count = domainNameList.Count, Domains = domainNameList };
            }
        }
    }   
}
