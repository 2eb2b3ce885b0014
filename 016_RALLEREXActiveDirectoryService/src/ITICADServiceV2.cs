/*
 * Declares the second-version WCF REST contract, and every operation carries a token filter with
 * verification required. Saved domain credentials are handled as a resource: POST and GET on
 * domains create and list them, and GET, PUT and DELETE on domains/{domainName} read, replace and
 * remove one. The listing routes mirror the first version. The single URI
 * domains/{domainName}/sync uses POST, GET and DELETE to start, inspect and cancel a sync.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using RALLEREXService.Entity.ActiveDirectory;
using RALLEREXService.Common.SSO;
using RALLEREXService.Common.Exception;

namespace RALLEREXActiveDirectoryService
{
    [ServiceContract]
    public interface ITICADServiceV2
    {
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "domains", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [TokenFilterAttribute(isVerificationRequired = true)]
        void SaveDomainCredentials(ADDomainCredentials request);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [TokenFilterAttribute(isVerificationRequired = true)]
        ADDomainList ListSavedDomains();

        /// <summary>
        /// No request or response format is set here, so the WebInvoke defaults apply instead of
        /// the explicit JSON used on the neighbouring routes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains/{domainName}")]
        [TokenFilterAttribute(isVerificationRequired = true)]
        ADDomainDetails GetDomainDetails(string domainName);

        /// <summary>
        /// domainName is bound from the path and the credentials from the body, and both arrive in
        /// the same call.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "domains/{domainName}", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [TokenFilterAttribute(isVerificationRequired = true)]
        void EditDomainCredentials(string domainName, ADDomainCredentials request);

        /// <summary>
        /// The domain to remove is named only by the path segment.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "domains/{domainName}", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [TokenFilterAttribute(isVerificationRequired = true)]
        void DeleteDomainCredentials(string domainName); 


        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains/{domainName}/users", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [TokenFilterAttribute(isVerificationRequired = true)]
        ADUserList ListADUsers(string domainName);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains/{domainName}/groups", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [TokenFilterAttribute(isVerificationRequired = true)]
        ADGroupList ListADGroups(string domainName); 

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains/{domainName}/groups/{groupId}/members", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        [TokenFilterAttribute(isVerificationRequired = true)]
        ADGroupMembers ListADGroupMembers(string domainName, string groupId);


        /// <summary>
        /// The three sync routes share one URI template and differ only by HTTP method. None of
        /// them declares a format, and only the GET returns a body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "domains/{domainName}/sync")]
        [TokenFilterAttribute(isVerificationRequired = true)]
        void SyncDomain(string domainName);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains/{domainName}/sync")]
        [TokenFilterAttribute(isVerificationRequired = true)]
        ADDomainSyncInfo GetDomainSyncInfo(string domainName);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "domains/{domainName}/sync")]
        [TokenFilterAttribute(isVerificationRequired = true)]
        void CancelDomainSync(string domainName);
    }
}
