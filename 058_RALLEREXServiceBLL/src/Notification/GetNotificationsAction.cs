/*
 * Returns notifications filtered by acknowledged flag and recipient as a UTF-8 JSON stream shaped
 * as {count, notifications}. Each notification's Data string is parsed as JSON, and setJsonValue
 * flattens it into that notification's DynamicProperties dictionary. Any notification whose parse,
 * cast or flatten step throws is logged and left out. The count therefore reflects only the
 * notifications kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Reflection;
using log4net;
using RALLEREXService.Entity.Notification;
using Unity.Attributes;
using RALLEREXService.IDAL;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RALLEREXService.BLL.Notification
{
    public class GetNotificationsAction : BaseAction<Stream>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private bool acknowledged;
        private string recipient;

        private IUserDAL UserDal { get; set; }

        private INotificationDAL NotificationDal { get; set; }

        [InjectionConstructor]
        public GetNotificationsAction(INotificationDAL notificationDal, IUserDAL userDal)
        {
            this.NotificationDal = notificationDal;
            this.NotificationDal.UseSpecialUser = true;
            this.UserDal = userDal;
        }

        public void InitActionParameters(bool acknowledged, string recipient)
        {
            this.acknowledged = acknowledged;
            this.recipient = recipient;
        }

        /// <summary>
        /// Recursively copies a JSON object into a dictionary. Scalar values become strings and
        /// nested objects become nested dictionaries, while any other token type, such as an array,
        /// is skipped. For example, {"a":1,"b":{"c":"x"},"d":[1]} becomes {"a":"1","b":{"c":"x"}}.
        /// Matching uses the exact runtime type name, so subclasses of JValue are not treated as
        /// scalars.
        /// </summary>
        static void setJsonValue(JObject json, Dictionary<string, object> jsonDictionary) 
        {
            foreach (var property in json) 
            {
                var type = property.Value.GetType().ToString();
                if("Newtonsoft.Json.Linq.JValue" == type) 
                {
                    // Dictionary.Add throws if the key is already present in the target
                    // dictionary. DoProcess catches that and drops the notification.
                    jsonDictionary.Add(property.Key, (string)property.Value);
                } 
                else if ("Newtonsoft.Json.Linq.JObject" == type) 
                {
                    Dictionary<string, object> children = new Dictionary<string, object>();
                    jsonDictionary.Add(property.Key, children);

                    setJsonValue((JObject)property.Value, children); 
                } 
            }
        }

        /// <summary>
        /// No parameter checks: any acknowledged/recipient combination is passed straight to the
        /// DAL.
        /// </summary>
        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            NotificationList notificationList = new NotificationList();

            var notifications = NotificationDal.GetNotifications(acknowledged, recipient);
            foreach (var notification in notifications)
            {
                try 
                {
                    var data = JObject.Parse(notification.Data);
                    // The cast requires DynamicProperties to be a Dictionary<string, object> at
                    // run time. Any exception from parsing, casting or adding is caught below, so
                    // one bad record does not fail the whole request.
                    setJsonValue(data, (Dictionary<string, object>)notification.DynamicProperties);
                    notificationList.notifications.Add(notification);
                }
                catch (Exception e) 
                {
                    log.Error("Notification '" + notification.ID + "' has been ignored because it has invalid JSON data.", e);
                }
            }

            // Set after filtering, so dropped notifications are not counted.
            notificationList.count = notificationList.notifications.Count;

            var notificationJson = JsonConvert.SerializeObject(notificationList);
            // The stream is returned unread at position zero for the caller to consume.
            Result = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(notificationJson));
        }

        /// <summary>
        /// Serialized as-is, so the field names count and notifications become the JSON property
        /// names.
        /// </summary>
        private class NotificationList
        {
            public int count;
            public List<NotificationEntity> notifications;

            public NotificationList()
            {
                this.notifications = new List<NotificationEntity>();
            }
        }
    }
}
