/*
 * Implements the second-version REST contract by forwarding each call to the version-two business
 * layer. Before most calls, GetStoredDomainName lower-cases the domain name from the path so it
 * matches the stored form. SaveDomainCredentials and EditDomainCredentials pass the name on as
 * given. Listing calls add search, pagenumber and startIndex from the query string, and
 * GetDomainSyncInfo adds filter. All query values are read through QueryParameters, which depends
 * on the current WCF operation context.
 */
using System;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.ActiveDirectory;
using static RALLEREXService.IBLL.BLLAccess;
using RALLEREXActiveDirectoryService.Logging;
using static RALLEREXActiveDirectoryService.Utils;
using System.ServiceModel.Web;
using System.Security.Cryptography;

namespace RALLEREXActiveDirectoryService
{
    /// <summary>
    /// Every operation catches only RALLEREXException and turns it into the HTTP status and description
    /// it carries; any other exception propagates. Methods with a return value then return an empty
    /// object instead of null.
    /// </summary>
    [LoggingBehavior]
    public class TICADServiceV2 : ITICADServiceV2
    {
        #region private properties

        /// <summary>
        /// Valid only while a request is being processed, because it reads
        /// WebOperationContext.Current.
        /// </summary>
        private System.Collections.Specialized.NameValueCollection QueryParameters { get { return WebOperationContext.Current.IncomingRequest.UriTemplateMatch.QueryParameters; } }

        #endregion


        #region CRUD saved domains


        public void SaveDomainCredentials(ADDomainCredentials request)
        {
            try
            {
                ADServerV2BLL.SaveDomainCredentials(request);
                // Runs only when the save did not throw. It points Location at the new domain's
                // own route: a POST to .../domains with DomainName corp.local yields
                // .../domains/corp.local, which is the GetDomainDetails URI.
                WebOperationContext.Current.OutgoingResponse.Location = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri + "/" + request.DomainName;
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
            }
        }

        public ADDomainList ListSavedDomains()
        {
            try
            {
                return ADServerV2BLL.ListSavedDomains();
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return new ADDomainList();
            }
        }

        public ADDomainDetails GetDomainDetails(string domainName)
        {
            try
            {
                // Example: GET domains/Corp.Local looks up corp.local.
                return ADServerV2BLL.GetDomainDetails(GetStoredDomainName(domainName));
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return new ADDomainDetails();
            }
        }

        public void EditDomainCredentials(string domainName, ADDomainCredentials request)
        {
            try
            {
                // The path segment overwrites any DomainName in the body, so the URI decides which
                // domain is edited; unlike most routes, the name is not lower-cased here.
                request.DomainName = domainName;
                ADServerV2BLL.EditDomainCredentials(request);
            }
            catch (RALLEREXException e)
            {
                HandleRALLEREXException(e);
            }
        }

        public void DeleteDomainCredentials(string domainName)
        {
            try
            {
                // Delete applies the same lowering, so the name has to match the stored lower-case
                // key.
                ADServerV2BLL.DeleteDomainCredentials(GetStoredDomainName(domainName));
            }
            catch (RALLEREXException e)
            {
                HandleRALLEREXException(e);
            }
        }

        #endregion


        public ADUserList ListADUsers(string domainName)
        {
            try
            {
                // Example: ?search=ann&startIndex=20 with no pagenumber gives Search ann,
                // StartIndex 20 and PageNumber from the 0 fallback. If search is absent, the
                // collection yields null and Search stays null.
                var queryparams = new QueryPageParam2()
                {
                    DomainName = GetStoredDomainName(domainName),
                    Search = QueryParameters["search"],
                    PageNumber = RALLEREXService.Common.Utils.TryObjectToInt(QueryParameters["pagenumber"], 0),
                    StartIndex = RALLEREXService.Common.Utils.TryObjectToInt(QueryParameters["startIndex"], 0)
                };

                return ADServerV2BLL.ListADUsers(queryparams);
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return new ADUserList();
            }
           
        }

        public ADGroupList ListADGroups(string domainName)
        {
            try
            {
                // Built the same way as the request in ListADUsers.
                var queryParams = new QueryPageParam2()
                {
                    DomainName = GetStoredDomainName(domainName),
                    Search = QueryParameters["search"],
                    PageNumber = RALLEREXService.Common.Utils.TryObjectToInt(QueryParameters["pagenumber"], 0),
                    StartIndex = RALLEREXService.Common.Utils.TryObjectToInt(QueryParameters["startIndex"], 0)
                };

                return ADServerV2BLL.ListADGroups(queryParams);
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return new ADGroupList();
            }
            
        }

        public ADGroupMembers ListADGroupMembers(string domainName, string groupId)
        {
            try
            {
                // groupId is passed on exactly as bound from the path, with no URL decoding.
                return ADServerV2BLL.ListADGroupMembers(GetStoredDomainName(domainName), groupId);
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return new ADGroupMembers();
            }
            
        }

        public void SyncDomain(string domainName)
        {
            try
            {
                // Only the lowered domain name is sent, and how the sync runs is left to the
                // business layer.
                ADServerV2BLL.SyncDomain(GetStoredDomainName(domainName));
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
            }
            
        }

        public ADDomainSyncInfo GetDomainSyncInfo(string domainName)
        {
            try
            {
                // filter is optional; when it is absent, the collection yields null and null is
                // passed on.
                string filter = QueryParameters["filter"];
                return ADServerV2BLL.GetDomainSyncInfo(GetStoredDomainName(domainName), filter);
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return new ADDomainSyncInfo();
            }
        }

        public void CancelDomainSync(string domainName)
        {
            try
            {
                // Uses the same lowered name as SyncDomain, so a sync started through Corp.Local
                // can be cancelled through corp.local.
                ADServerV2BLL.CancelDomainSync(GetStoredDomainName(domainName));
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
            }
            
        }
    }
}
