/*
 * Behind BLLAccess.NotificationBLL. Reading returns a Stream filtered by an acknowledged flag and
 * a recipient, and both create calls take a Newtonsoft JObject.
 */
using System.IO;
using RALLEREXService.Entity.Notification;
using RALLEREXService.Entity.Exceptions;
using Newtonsoft.Json.Linq;

namespace RALLEREXService.IBLL
{
    public interface INotificationBLL
    {
        Stream GetNotifications(bool acknowledged, string recipient);

        void AcknowledgeNotification(string id);

        void CreateRolesNotification(JObject jNotification);

        void CreateUserNotification(JObject jNotification);
    }
}
