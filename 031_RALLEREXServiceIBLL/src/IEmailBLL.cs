/*
 * Behind BLLAccess.EmailBLL. SMTP settings are configured, read and deleted per user name, while
 * the digest and health check sends take no arguments. Unsubscribers are added or deleted as
 * string arrays, and both type-based unsubscribe calls take their types as a single string.
 */
using RALLEREXService.Entity.Email;
using Newtonsoft.Json.Linq;

namespace RALLEREXService.IBLL
{
    public interface IEmailBLL
    {
        void ConfigureSmtpServer(string userName, SmtpConfiguration config);

        SmtpConfiguration GetSmtpServerConfig(string userName);

        void DeleteSmtpServerConfig(string userName);

        void SendEmail(SimpleEmail email);

        void SendTestEmail(TestEmail email);

        void SendDailyEmailDigest();
        
        void SendWeeklyEmailDigest();

        void SendInstantEmailNotification(JObject jNotification);

        void SendHealthCheckEmail();

        EmailUnsubscriberList ListEmailUnsubscribers(string userName);

        void AddEmailUnsubscribers(string[] users);

        void DeleteEmailUnsubscribers(string[] users);

        void UnsubscribeByTypes(string username, string types);

        void UnsubscribeByTypeAndToken(string username, string types, string token);
    }
}
