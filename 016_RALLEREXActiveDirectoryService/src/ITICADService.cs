/*
 * Declares the first-version WCF REST contract. It has GET routes that list domains and, for a
 * domain name taken from the URI path, that domain's users, groups and a group's members. It also
 * has a POST that creates a user from a JSON body. Replies are JSON with the bare body style, so
 * objects are sent unwrapped.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using RALLEREXService.Entity.ActiveDirectory;

namespace RALLEREXActiveDirectoryService
{
    [ServiceContract]
    public interface ITICADService
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        ADDomainList ListADDomains();

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains/{domainName}/users", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        ADUserList ListADUsers(string domainName);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "users", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        void CreateRALLEREXUser(ADUserParam request);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains/{domainName}/groups", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        ADGroupList ListADGroups(string domainName);

        /// <summary>
        /// groupId is a path segment, so an identifier that contains reserved characters has to
        /// arrive encoded; the implementation URL-decodes it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "domains/{domainName}/groups/{groupId}/members", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        ADGroupMembers ListADGroupMembers(string domainName, string groupId); 
    }
}
