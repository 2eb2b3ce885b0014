/*
 * Serves as the entry point for notification operations. Each method resolves its action from the
 * Unity container via UnityIocHelper.DALInstance, passes its arguments to InitActionParameters,
 * and calls Process. GetNotifications also returns the action's Result. InitActionParameters must
 * come before Process, because the actions' Validate and DoProcess read the stored parameters.
 * Exceptions thrown during validation or processing are not caught here and reach the caller
 * unchanged.
 */
using System.IO;
using log4net;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Rest;
using RALLEREXService.Entity.NotificationAuditTrail;
using RALLEREXService.Entity.Subscriptions;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity;
using RALLEREXService.Entity.Notification;
using RALLEREXService.Entity.Stats;
using RALLEREXService.BLL.Subscriptions;
using RALLEREXService.Entity.Packaging;
using RALLEREXService.BLL.Stats;
using RALLEREXService.Entity.Subscriptions.Trigger;
using RALLEREXService.Entity.Index.AURA;
using RALLEREXService.Entity.Index;
using RALLEREXService.Entity.Copyright;
using RALLEREXService.Entity.Copyright.DB;
using RALLEREXService.BLL.Copyright;
using Newtonsoft.Json.Linq;

namespace RALLEREXService.BLL.Notification
{
    public class NotificationBLL : INotificationBLL
    {
        public void AcknowledgeNotification(string id)
        {
            AcknowledgeNotificationAction acknowledgeNotificationAction = UnityIocHelper.DALInstance.GetService<AcknowledgeNotificationAction>();
            acknowledgeNotificationAction.InitActionParameters(id);
            acknowledgeNotificationAction.Process();
        }

        /// <summary>
        /// The JSON body is handed over without inspection; all field checks happen in the action's
        /// Validate.
        /// </summary>
        public void CreateUserNotification(JObject jNotification)
        {
            CreateUserNotificationAction action = UnityIocHelper.DALInstance.GetService<CreateUserNotificationAction>();
            action.InitActionParameters(jNotification);
            action.Process();
        }

        public void CreateRolesNotification(JObject jNotification)
        {
            CreateRolesNotificationAction action = UnityIocHelper.DALInstance.GetService<CreateRolesNotificationAction>();
            action.InitActionParameters(jNotification);
            action.Process();
        }

        /// <summary>
        /// The stream is returned without being read, so the caller owns and consumes it.
        /// </summary>
        public Stream GetNotifications(bool acknowledged, string recipient)
        {
            GetNotificationsAction action = UnityIocHelper.DALInstance.GetService<GetNotificationsAction>();
            action.InitActionParameters(acknowledged, recipient);
            action.Process();
            return action.Result;
        }
    }
}
