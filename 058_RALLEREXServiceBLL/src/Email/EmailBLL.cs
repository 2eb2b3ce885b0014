/*
 * Exposes the email operations of the business layer as a thin facade over action classes. Each
 * method resolves the matching action from UnityIocHelper.DALInstance, passes its arguments
 * through InitActionParameters and calls Process. Queries then return the action's Result. The
 * setup call has to come before Process, because the actions read those parameters in Validate and
 * DoProcess. EmailBLL keeps no fields, so its methods can be called in any order.
 */
using log4net;
using Newtonsoft.Json.Linq;
using RALLEREXService.Entity.Email;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.Email
{
    public class EmailBLL : IEmailBLL
    {
        /// <summary>
        /// Adds users to the unsubscribers list.
        /// </summary>
        public void AddEmailUnsubscribers(string[] users)
        {
            // Nothing here catches exceptions, so any RALLEREXException thrown during Process
            // reaches the caller unchanged.
            AddEmailUnsubscribersAction action = UnityIocHelper.DALInstance.GetService<AddEmailUnsubscribersAction>();
            action.InitActionParameters(users);
            action.Process();
        }

        /// <summary>
        /// Configures SMTP server.
        /// </summary>
        public void ConfigureSmtpServer(string userName, SmtpConfiguration config)
        {
            // The caller's name travels with the configuration because the action checks
            // administrator rights on it before saving.
            ConfigureSmtpServerAction action = UnityIocHelper.DALInstance.GetService<ConfigureSmtpServerAction>();
            action.InitActionParameters(userName, config);
            action.Process();
        }

        /// <summary>
        /// Remove users from the unsubscribers list.
        /// </summary>
        public void DeleteEmailUnsubscribers(string[] users)
        {
            // The matching action subscribes the users again and then refreshes their cached
            // unsubscription state.
            DeleteEmailUnsubscribersAction action = UnityIocHelper.DALInstance.GetService<DeleteEmailUnsubscribersAction>();
            action.InitActionParameters(users);
            action.Process();
        }

        /// <summary>
        /// Deletes SMTP server configuration.
        /// </summary>
        public void DeleteSmtpServerConfig(string userName)
        {
            DeleteSmtpServerConfigAction action = UnityIocHelper.DALInstance.GetService<DeleteSmtpServerConfigAction>();
            action.InitActionParameters(userName);
            action.Process();
        }

        /// <summary>
        /// Gets SMTP server configuration.
        /// </summary>
        public SmtpConfiguration GetSmtpServerConfig(string userName)
        {
            // Result is read only after Process returns; the configuration comes back with
            // SmtpUserKey cleared.
            GetSmtpServerConfigAction action = UnityIocHelper.DALInstance.GetService<GetSmtpServerConfigAction>();
            action.InitActionParameters(userName);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Gets the email unsubscribers list.
        /// </summary>
        public EmailUnsubscriberList ListEmailUnsubscribers(string userName)
        {
            // A blank userName yields the full unsubscriber list; otherwise the result holds the
            // single entry for that user.
            ListEmailUnsubscribersAction action = UnityIocHelper.DALInstance.GetService<ListEmailUnsubscribersAction>();
            action.InitActionParameters(userName);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Sends daily email digest.
        /// </summary>
        public void SendDailyEmailDigest()
        {
            SendEmailDigestAction action = UnityIocHelper.DALInstance.GetService<SendEmailDigestAction>();
            action.Process();
        }

        /// <summary>
        /// Sends a simple email.
        /// </summary>
        public void SendEmail(SimpleEmail email)
        {
            // The prebuilt message object is passed to the action unchanged.
            SendEmailAction action = UnityIocHelper.DALInstance.GetService<SendEmailAction>();
            action.InitActionParameters(email);
            action.Process();
        }

        /// <summary>
        /// Sends weekly health check oriented email digest.
        /// </summary>
        public void SendHealthCheckEmail()
        {
            // Like the daily and weekly digests, this sender has no parameters, so no
            // InitActionParameters call precedes Process.
            SendHealthCheckDigestAction action = UnityIocHelper.DALInstance.GetService<SendHealthCheckDigestAction>();
            action.Process();
        }

        /// <summary>
        /// Sends a instant email notification.
        /// </summary>
        public void SendInstantEmailNotification(JObject jNotification)
        {
            SendInstantEmailNotificationAction action = UnityIocHelper.DALInstance.GetService<SendInstantEmailNotificationAction>();
            action.InitActionParameters(jNotification);
            action.Process();
        }

        /// <summary>
        /// Sends a test email.
        /// </summary>
        public void SendTestEmail(TestEmail email)
        {
            SendTestEmailAction action = UnityIocHelper.DALInstance.GetService<SendTestEmailAction>();
            action.InitActionParameters(email);
            action.Process();
        }

        /// <summary>
        /// Sends weekly email digest of artifact updated previous week.
        /// </summary>
        public void SendWeeklyEmailDigest()
        {
            SendWeeklyEmailDigestAction action = UnityIocHelper.DALInstance.GetService<SendWeeklyEmailDigestAction>();
            action.Process();
        }

        /// <summary>
        /// Unsubscribes message types.
        /// </summary>
        public void UnsubscribeByTypes(string username, string types)
        {
            UnsubscribeByTypesAction action = UnityIocHelper.DALInstance.GetService<UnsubscribeByTypesAction>();
            action.InitActionParameters(username, types);
            action.Process();
        }

        /// <summary>
        /// Validates the token of and unsubscribes the type.
        /// </summary>
        public void UnsubscribeByTypeAndToken(string username, string types, string token)
        {
            // The action rejects the request with 400 Bad Request unless the token decrypts to
            // text tied to username. Only then does it unsubscribe the given type.
            UnsubscribeByTypeAndTokenAction action = UnityIocHelper.DALInstance.GetService<UnsubscribeByTypeAndTokenAction>();
            action.InitActionParameters(username, types, token);
            action.Process();
        }
    }
}
