/*
 * Provides a shared base for notification actions that take a JSON request body. It holds the body
 * and the notification DAL, requires event_type in Validate, and offers CheckRequestParamNotNull
 * so subclasses can require other fields with the same BadRequest message. Subclasses call
 * InitBaseActionParameters before processing and call base.Validate from their own Validate.
 */
using System.Linq;
using RALLEREXService.Entity.Notification;
using Unity.Attributes;
using RALLEREXService.IDAL;
using Newtonsoft.Json.Linq;
using System.Reflection;
using RALLEREXService.Common.Exception;
using System.Net;

namespace RALLEREXService.BLL.Notification
{
    public abstract class NotificationBaseAction<T> : BaseAction<T>
    {
        protected INotificationDAL NotificationDal{ get; set; }
        protected JObject jNotification;

        public void InitBaseActionParameters(JObject jNotification)
        {
            this.jNotification = jNotification;
        }

        protected override bool Validate()
        {
            CheckRequestParamNotNull("event_type");
            return true;
        }

        /// <summary>
        /// Throws BadRequest if the attribute is missing. A present scalar is also rejected when
        /// its string form is blank. Any other token type, such as an array, is accepted once
        /// present. The method either throws or returns true.
        /// </summary>
        protected bool CheckRequestParamNotNull(string attribute)
        {
            if (jNotification[attribute] == null)
            {
                throw new RALLEREXException(string.Format("Please provide a value for '{0}' parameter.", attribute), HttpStatusCode.BadRequest);
            }

            string type = ((JToken)jNotification[attribute]).GetType().ToString();

            if ("Newtonsoft.Json.Linq.JValue" == type)
            {
                // An explicit JSON null is a JValue whose string form is null, so it is rejected
                // here. A number such as 0 converts to "0" and passes.
                if (string.IsNullOrWhiteSpace((string)jNotification[attribute]))
                {
                    throw new RALLEREXException(string.Format("Please provide a value for '{0}' parameter.", attribute), HttpStatusCode.BadRequest);
                }
            }
            else if ("Newtonsoft.Json.Linq.JObject" == type)
            {
                if (jNotification[attribute] == null || !((JToken)jNotification[attribute]).GetType().GetProperties().Any())
                {
                    throw new RALLEREXException(string.Format("Please provide a value for '{0}' parameter.", attribute), HttpStatusCode.BadRequest);
                }
            }
            return true;
        }
    }
}
