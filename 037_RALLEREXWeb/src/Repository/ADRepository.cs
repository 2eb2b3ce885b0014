/*
 * Wraps the app server's Active Directory endpoints for one caller. Every method builds a URI,
 * passes it with the caller's NetworkCredential to the inherited Get or Send, and maps the reply
 * to model types. The URI comes from the v2 domains base, except in the two V1 methods, which use
 * the v1 base. Saved domains are addressed as DomainsURI/{name}[/{path}], so add, update, delete,
 * sync and user or group listing all share the DomainURI builder. Paged listings read a JObject
 * and return the page's status through a ref argument. The v1 calls also pass an auth ticket from
 * one call to the next, so callers must send back what the previous page returned.
 */
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;
using RALLEREX.Web.Common;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// Active Directory domains on the app server: saved domains and their sync (v2), and browsing a
    /// domain with a user's own credentials (v1).
    /// </summary>
    public class ADRepository : Repository
    {
        private string DomainsURI { get { return RallerexADServiceURI + Constants.DOMAINS; } }
        private string V1DomainsURI { get { return RallerexAD_1_ServiceURI + Constants.DOMAINS; } }

        /// <summary>
        /// Appends "/" and the path only when path is non-empty, so DomainURI("corp", null) gives
        /// DomainsURI/{Segment("corp")}, while DomainURI("corp", Constants.SYNC) adds /{SYNC}. The
        /// path itself is not passed through Segment, which is what lets callers put a query string
        /// such as SYNC + "?filter=users" into it.
        /// </summary>
        private string DomainURI(string domainName, string path)
        {
            return DomainsURI + "/" + Segment(domainName) + (string.IsNullOrEmpty(path) ? string.Empty : "/" + path);
        }

        public List<string> GetAllDomains(NetworkCredential cred)
        {
            // A null reply becomes an empty list, so callers can enumerate the result without a
            // null check.
            return Get<List<string>>(DomainsURI, cred, Constants.DOMAINS) ?? new List<string>();
        }

        public DomainInfo GetDomain(string domainName, NetworkCredential cred)
        {
            return Get<DomainInfo>(DomainURI(domainName, null), cred);
        }

        /// <summary>
        /// The machine's own domain, from the utilities service; empty when it has none.
        /// </summary>
        public string GetServerDomain(NetworkCredential cred)
        {
            // Only a CustomException with status NotFound turns into an empty string; any other
            // status or exception type still reaches the caller.
            try
            {
                return Get<string>(RallerexUtilServiceURI + "domain", cred);
            }
            catch (CustomExceptions.CustomException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Saves a domain with the account that reads it and its sync schedule; returns the domain's name.
        /// </summary>
        public string AddDomain(string domainName, string userName, string password, bool persistCred, ArtifactScheduleDetail schedule, NetworkCredential cred)
        {
            // The returned name is the argument itself, not anything read from the reply.
            Send(DomainsURI, new { domain_name = domainName, username = userName, password, save_credentials = persistCred, schedule }, RequestMethod.POST, cred);
            return domainName;
        }

        public bool UpdateDomainCredential(string domainName, string userName, string password, ArtifactScheduleDetail schedule, NetworkCredential cred)
        {
            // save_credentials is always true here, unlike AddDomain where the caller chooses it;
            // the method returns true whenever Send returns without throwing.
            Send(DomainURI(domainName, null), new { domain_name = domainName, username = userName, password, save_credentials = true, schedule }, RequestMethod.PUT, cred);
            return true;
        }

        public bool Delete(string domainName, NetworkCredential cred)
        {
            Send(DomainURI(domainName, null), null, RequestMethod.DELETE, cred);
            return true;
        }

        public void SyncDomain(string domainName, NetworkCredential cred)
        {
            // Starts a sync by posting an empty string body; GetSyncInfo and its filtered variants
            // read the same SYNC path with GET.
            Send(DomainURI(domainName, Constants.SYNC), string.Empty, RequestMethod.POST, cred);
        }

        public DomainInfo GetSyncInfo(string domainName, NetworkCredential cred)
        {
            return Get<DomainInfo>(DomainURI(domainName, Constants.SYNC), cred);
        }

        public DomainInfo GetSyncUsersInfo(string domainName, NetworkCredential cred)
        {
            return Get<DomainInfo>(DomainURI(domainName, Constants.SYNC + "?filter=users"), cred);
        }

        public DomainInfo GetSyncGroupsInfo(string domainName, NetworkCredential cred)
        {
            return Get<DomainInfo>(DomainURI(domainName, Constants.SYNC + "?filter=groups"), cred);
        }

        /// <summary>
        /// One page of a saved domain's users; moreAvailable comes back as the reply's status.
        /// </summary>
        public List<UserInfo> GetDomainUsers(string domainName, string pageNumber, ref string moreAvailable, NetworkCredential cred)
        {
            // PAGENUMBER and the page value go inside the path argument, which DomainURI appends
            // unescaped, so only pageNumber itself goes through Segment.
            var page = Get<JObject>(DomainURI(domainName, Constants.USERS + "?" + Constants.PAGENUMBER + Segment(pageNumber)), cred);
            // A reply without a STATUS member sets moreAvailable to an empty string rather than
            // null, and a missing USERS member yields an empty list.
            moreAvailable = Member<string>(page, Constants.STATUS) ?? string.Empty;
            return Member<List<UserInfo>>(page, Constants.USERS) ?? new List<UserInfo>();
        }

        /// <summary>
        /// The users of a saved domain matching the filter, from the start index on.
        /// </summary>
        public DomainInfo GetDomainUsers(string domainName, string filter, string startIndex, NetworkCredential cred)
        {
            // Unlike the paged overload, this returns the whole DomainInfo reply and passes the
            // search filter and start index as escaped query values.
            return Get<DomainInfo>(DomainURI(domainName, Constants.USERS + "?search=" + Segment(filter) + "&startIndex=" + Segment(startIndex)), cred);
        }

        public List<GroupInfo> GetDomainGroups(string domainName, string pageNumber, ref string pageStatus, NetworkCredential cred)
        {
            // Same shape as the paged user listing: pageStatus gets STATUS or an empty string, and
            // a missing GROUPS member gives an empty list.
            var page = Get<JObject>(DomainURI(domainName, Constants.GROUPS + "?" + Constants.PAGENUMBER + Segment(pageNumber)), cred);
            pageStatus = Member<string>(page, Constants.STATUS) ?? string.Empty;
            return Member<List<GroupInfo>>(page, Constants.GROUPS) ?? new List<GroupInfo>();
        }

        public DomainInfo GetDomainGroups(string domainName, string filter, string startIndex, NetworkCredential cred)
        {
            return Get<DomainInfo>(DomainURI(domainName, Constants.GROUPS + "?search=" + Segment(filter) + "&startIndex=" + Segment(startIndex)), cred);
        }

        /// <summary>
        /// v1: a page of a domain's users read with the given domain account; the auth ticket carries
        /// the paging state between calls.
        /// </summary>
        public List<UserInfo> V1GetDomainUsers(string domainName, string pageNumber, ref string authTicket, ref string moreAvailable, NetworkCredential cred)
        {
            // Builds the v1 URI by hand because DomainURI is rooted at the v2 base; the caller's
            // current ticket is sent as the AUTHTICKET query value.
            var page = Get<JObject>(V1DomainsURI + "/" + Segment(domainName) + "/" + Constants.USERS + "?" + Constants.PAGENUMBER + Segment(pageNumber) + "&" + Constants.AUTHTICKET + "=" + Segment(authTicket), cred);
            // The ticket is replaced only when the reply carries one; otherwise the caller's value
            // is kept, so the next page call sends the same ticket again.
            authTicket = Member<string>(page, Constants.AUTHTICKET) ?? authTicket;
            moreAvailable = Member<string>(page, Constants.STATUS) ?? string.Empty;
            return Member<List<UserInfo>>(page, Constants.USERS) ?? new List<UserInfo>();
        }

        public List<GroupInfo> V1GetDomainGroups(string domainName, string pageNumber, ref string authTicket, ref string pageStatus, NetworkCredential cred)
        {
            // Mirrors V1GetDomainUsers for groups: the ticket is kept unless the reply sends a new
            // one, and pageStatus falls back to an empty string.
            var page = Get<JObject>(V1DomainsURI + "/" + Segment(domainName) + "/" + Constants.GROUPS + "?" + Constants.PAGENUMBER + Segment(pageNumber) + "&" + Constants.AUTHTICKET + "=" + Segment(authTicket), cred);
            authTicket = Member<string>(page, Constants.AUTHTICKET) ?? authTicket;
            pageStatus = Member<string>(page, Constants.STATUS) ?? string.Empty;
            return Member<List<GroupInfo>>(page, Constants.GROUPS) ?? new List<GroupInfo>();
        }
    }
}
