/*
 * Wraps the server's e-mail unsubscriber list. Each call builds a URI under the unsubscribers
 * resource from RallerexServiceURI and hands the caller's credentials to the base Repository's Get
 * or Send. The token link is the exception: it goes to the utilities service with no credentials.
 * Subscribing and unsubscribing work on the same list from two sides, so a subscribed user is
 * simply one who is absent from it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RALLEREX.Web.Common;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// Which users get which e-mails.
    /// </summary>
    public class EmailRepository : Repository
    {
        private string UnsubscribersURI { get { return RallerexServiceURI + Constants.EMAIL + "/" + Constants.UNSUBSCRIBERS; } }

        public List<EmailUnsubscriber> ListEmailUnsubscribers(NetworkCredential cred)
        {
            // A missing answer becomes an empty list, so callers can enumerate without a null
            // check.
            return Get<List<EmailUnsubscriber>>(UnsubscribersURI, cred, Constants.USERS) ?? new List<EmailUnsubscriber>();
        }

        public EmailUnsubscriber GetEmailSubscriber(NetworkCredential cred, string userName)
        {
            // The per-user path still answers with a list, and its first entry is the user's
            // record; null means the user is not on the unsubscriber list.
            return (Get<List<EmailUnsubscriber>>(UnsubscribersURI + "/" + Segment(userName), cred, Constants.USERS) ?? new List<EmailUnsubscriber>()).FirstOrDefault();
        }

        public void SubscribeUsers(NetworkCredential cred, string[] users)
        {
            // Subscribing removes the users from the unsubscriber list, hence DELETE on the same
            // URI that UnsubscribeUsers posts to.
            Send(UnsubscribersURI, users, RequestMethod.DELETE, cred);
        }

        public void UnsubscribeUsers(NetworkCredential cred, string[] users)
        {
            Send(UnsubscribersURI, users, RequestMethod.POST, cred);
        }

        /// <summary>
        /// emailTypes: the types the user does not want, comma separated.
        /// </summary>
        public void UnsubscribeByTypes(NetworkCredential cred, string userName, string emailTypes)
        {
            Send(UnsubscribersURI + "/" + Segment(userName), new { unsubscribed_email_types = emailTypes }, RequestMethod.PUT, cred);
        }

        /// <summary>
        /// The anonymous link in an e-mail: the token proves the link was sent to the user.
        /// </summary>
        public string UnsubscribeByType(string userName, string type, string token)
        {
            return Send<string>(RallerexUtilServiceURI + Constants.EMAIL + "/" + Segment(userName) + "/unsubscribe/type/" + Segment(type) + "?token=" + Segment(token), string.Empty, RequestMethod.POST, null);
        }
    }
}
