/*
 * Declares notification storage: existence checks, acknowledgement, creation for roles or for a
 * list of users, and retrieval.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Notification;

namespace RALLEREXService.IDAL
{
    public interface INotificationDAL : IConnectionInfo
    {
        bool NotificationExists(string ID, string userName);

        void AcknowledgeNotification(string ID);

        void CreateNotificationForRoles(string eventType, string data, string recipient, string sender);

        /// <summary>
        /// The recipients come first here, while in CreateNotificationForRoles the recipient is the
        /// third argument, so the two calls cannot share an argument order.
        /// </summary>
        void CreateNotificationForUser(List<string> recipientsList, string eventType, string data, string sender);

        List<NotificationEntity> GetNotifications(bool acknowledged, string recipient);

        /// <summary>
        /// Takes a number of days rather than a recipient, unlike GetNotifications.
        /// </summary>
        List<NotificationEntity> GetRolesNotification(int days);

        List<NotificationEntity> GetUsersNotification();
    }
}
