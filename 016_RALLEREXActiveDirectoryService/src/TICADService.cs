/*
 * Implements the first-version REST contract by forwarding each call to the version-one business
 * layer. Paged listings build a page request from the path's domain name plus the pagenumber and
 * authticket query parameters. A business exception is turned into an HTTP status and description
 * by the shared handler, and the method then returns null. Any other exception propagates
 * unchanged.
 */
using System;
using System.ServiceModel.Web;
using log4net;
using RALLEREXService.Common;
using System.Collections.Specialized;
using RALLEREXService.Entity.ActiveDirectory;
using static RALLEREXService.IBLL.BLLAccess;
using RALLEREXActiveDirectoryService.Logging;
using static RALLEREXActiveDirectoryService.Utils;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.SSO;

namespace RALLEREXActiveDirectoryService
{
    [LoggingBehavior]
    public class TICADService : ITICADService
    {
        #region private properties

        /// <summary>
        /// Reads the query string of the request currently being served, so it is only usable
        /// inside a WCF web operation.
        /// </summary>
        private NameValueCollection QueryParameters { get { return WebOperationContext.Current.IncomingRequest.UriTemplateMatch.QueryParameters; } }

        #endregion

        public ADUserList ListADUsers(string domainName)
        {
            try
            {
                var queryparams = new QueryPageParam()
                {
                    DomainName = domainName,
                    PageNumber = RALLEREXService.Common.Utils.TryObjectToInt(QueryParameters["pagenumber"], 0),
                    Authticket = QueryParameters["authticket"]
                };

                return ADServerV1BLL.ListADUsers(queryparams);
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                // Null is returned only after the status has been set, so the caller learns the
                // outcome from the status code.
                return null;
            }
           
        }

        public ADDomainList ListADDomains()
        {
            try
            {
                return ADServerV1BLL.ListADDomains();
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return null;
            }
        }

        public void CreateRALLEREXUser(ADUserParam request)
        {
            try
            {
                ADServerV1BLL.CreateRALLEREXUser(request);
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
            }
        }

        public ADGroupList ListADGroups(string domainName)
        {
            try
            {
                var queryParams = new QueryPageParam()
                {
                    DomainName = domainName,
                    PageNumber = RALLEREXService.Common.Utils.TryObjectToInt(QueryParameters["pagenumber"], 0),
                    Authticket = QueryParameters["authticket"]
                };

                return ADServerV1BLL.ListADGroups(queryParams);
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return null;
            }
            
        }

        public ADGroupMembers ListADGroupMembers(string domainName, string groupId)
        {
            try
            {
                // groupId is URL-decoded before lookup, so an encoded id such as a%2Fb reaches the
                // business layer as a/b.
                return ADServerV1BLL.ListADGroupMembers(domainName, System.Web.HttpUtility.UrlDecode(groupId));
            }
            catch (RALLEREXException ex)
            {
                HandleRALLEREXException(ex);
                return null;
            }
            
        }

        
    }
}
