/*
 * Queues an instant notification email from a JSON notice without waiting for it to be sent.
 * InitActionParameters passes the JObject to the base class, and Validate runs the base checks and
 * then requires four notice fields. DoProcess starts a background task that hands the notice to
 * EmailDigestManager.
 */
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Newtonsoft.Json.Linq;
using RALLEREXService.BLL.Notification;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Email
{
    public class SendInstantEmailNotificationAction : NotificationBaseAction<object>
    {
        private IEmail EmailDal { get; set; }

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        [InjectionConstructor]
        public SendInstantEmailNotificationAction(IEmail emailDal)
        {
            EmailDal = emailDal;

            EmailDal.UseSpecialUser = true;
        }

        public void InitActionParameters(JObject jNotification)
        {
            InitBaseActionParameters(jNotification);
        }

        protected override void DoProcess()
        {
            using (var tokenSource = new CancellationTokenSource())
            {
                // The task is started but not awaited, so DoProcess returns before the email is
                // processed, and any exception thrown by the manager is not seen by this action.
                Task task = new Task(() =>
                {
                    var manager = new EmailDigestManager();

                    manager.ProcessInstantEmailNotification(this.jNotification);

                }, tokenSource.Token);

                task.Start();
            }
        }

        protected override bool Validate()
        {
            // A false result from the base checks ends validation before any notice field is
            // examined.
            if (!base.Validate())
            {
                return false;
            }

            // Validate that the needed parameters have been provided
            CheckRequestParamNotNull("notice_data");
            CheckRequestParamNotNull("notice_sender");
            CheckRequestParamNotNull("recipient");
            CheckRequestParamNotNull("recipient_type");

            return true;
        }
    }
}
