/*
 * Saves and reads each user's email unsubscription settings. Writes go through one stored
 * procedure and reads query the hub's unsubscription view. The list call returns only users who
 * have opted out of something. The single-user call falls back to a new entity built from the
 * username when no row exists.
 */
using RALLEREXService.Common;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.Email;
using RALLEREXService.IDAL;
using System.Linq;
using log4net;

using System.Collections.Generic;
using System.Security.Cryptography;

namespace RALLEREXService.MySQLDAL
{
    public class EmailDAL : BaseDAL, IEmail
    {
        public void CreateOrUpdateEmailUnsubscription(EmailUnsubscriberEntity entity)
        {
            var paramList = new Dictionary<string, object>();
            paramList.Add("username", entity.Username);
            paramList.Add("user_unsubscribed", entity.UserUnsubscribed);
            paramList.Add("unsubscribed_email_types", entity.UnsubscribedEmailTypes);
            paramList.Add("personal_digest_unsubscribed_sections", entity.PersonalDigestUnsubscribedSections);
            // All four fields are always sent, so any null on the entity reaches the procedure as
            // it is.
            DBHelper.CallStoredProcedure("hub_email_unsubscription_update", paramList);
        }

        public EmailUnsubscriberList GetEmailUnsubscriberList()
        {
            EmailUnsubscriberList el = new EmailUnsubscriberList();

            string sql = @"select username as username,
                                    user_unsubscribed as UserUnsubscribed,
                                    unsubscribed_email_types as UnsubscribedEmailTypes,
                                    personal_digest_unsubscribed_sections as PersonalDigestUnsubscribedSections 
                             from hub_get_email_unsubscription 
                             where user_unsubscribed = 1 or unsubscribed_email_types is not null";

            el.Users = DBHelper.Query<EmailUnsubscriberEntity>(sql, null);
            // Count is copied from Users.Count at read time and is not kept in step if Users
            // changes later.
            el.Count = el.Users.Count;

            return el;
        }

        public EmailUnsubscriberEntity GetEmailUnsubscriber(string username)
        {
            EmailUnsubscriberEntity entity = new EmailUnsubscriberEntity(username);

            var sql = @"select username as username,
                                    user_unsubscribed as UserUnsubscribed,
                                    unsubscribed_email_types as UnsubscribedEmailTypes,
                                    personal_digest_unsubscribed_sections as PersonalDigestUnsubscribedSections 
                             from hub_get_email_unsubscription 
                             where username = @username";
            EmailUnsubscriberEntity emailEntity = DBHelper.QueryOne<EmailUnsubscriberEntity>(sql,new { username=username });
            // A user with no row gets the entity built from the username rather than null.
            entity = (emailEntity != null) ? emailEntity : entity;

            return entity;
        }
        
    }
}
