/*
 * Declares email unsubscription storage: recording or updating one unsubscriber, listing them all,
 * and looking one up by username.
 */
using RALLEREXService.Entity.Email;

namespace RALLEREXService.IDAL
{
    public interface IEmail : IConnectionInfo
    {
        void CreateOrUpdateEmailUnsubscription(EmailUnsubscriberEntity entity);

        EmailUnsubscriberList GetEmailUnsubscriberList();

        EmailUnsubscriberEntity GetEmailUnsubscriber(string username);
    }
}
