/*
 * Marks one notification as acknowledged through the notification DAL. InitActionParameters stores
 * the id, and the base class then calls Validate and DoProcess, which both read it, so it must be
 * set first. Validate rejects with NotFound any id that does not exist for the current user.
 */
using log4net;
using Unity.Attributes;
using RALLEREXService.IDAL;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using System.Net;
using RALLEREXService.Entity.NotificationAuditTrail;
using ToadBIIdentityService;
using RALLEREXService.Entity.Backgrounder;

namespace RALLEREXService.BLL.Notification
{
    public class AcknowledgeNotificationAction : BaseAction<object>
    {
        private string ID;

        private INotificationDAL NotificationDal { get; set; }

        [InjectionConstructor]
        public AcknowledgeNotificationAction(INotificationDAL notificationDal)
        {
            this.NotificationDal = notificationDal;
            this.NotificationDal.UseSpecialUser = true;
        }

        public void InitActionParameters(string ID)
        {
            this.ID = ID;
        }

        protected override void DoProcess()
        {
            this.NotificationDal.AcknowledgeNotification(this.ID);
        }

        protected override bool Validate()
        {
            // The lookup is scoped to UserContext.Instance.UserName, so an id that exists only for
            // another user is also reported as invalid.
            if(!this.NotificationDal.NotificationExists(this.ID,UserContext.Instance.UserName))
            {
                throw new RALLEREXException(string.Format("The notification id {0} is invalid",this.ID),HttpStatusCode.NotFound);
            }
            return true;
        }
    }
}
