/*
 * Base for workflow objects, holding a guid, a name, a modified flag and notification state.
 * Notifications go to NotificationEvent subscribers. When none are attached, the latest
 * notification and its sender are kept and replayed by RaiseDelayedNotification. A
 * WorkflowException sent through it makes RunFailed true until ClearNotifications.
 */
using System;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public abstract class WorkflowElement : IWorkflowElement
    {
        private WorkflowException exception;
        private object delayedSender;
        private IWorkflowNotification delayedNotification;
        private bool isModified;
        private string _name;
        public event NotificationEventHandler NotificationEvent;
        public System.Guid Guid { get; private set; }

        protected WorkflowElement(System.Guid guid)
        {
            this.Guid = guid;
        }

        public void SendNotification(IWorkflowNotification notification, object sender = null)
        {
            // Exception details are logged before delivery. The sender defaults to this element.
            if (notification is WorkflowException exc) exception = exc;
            if ((notification?.Details as Exception) is Exception textedException) WorkflowLogging.LogError(textedException);
            this.SendNotificationInternal(sender != null ? sender : this, notification);
        }

        private void SendNotificationInternal(object sender, IWorkflowNotification notification)
        {
            if (NotificationEvent != null)
            {
                NotificationEventArgs e = new NotificationEventArgs(notification);
                NotificationEvent(sender, e);
            }
            else
            {
                // Only the last undelivered notification is kept, so earlier ones are overwritten.
                // Replay does not clear it, so a second replay delivers it again.
                this.delayedSender = sender;
                this.delayedNotification = notification;
            }
        }

        public void RaiseDelayedNotification()
        {
            if (this.delayedNotification != null)
            {
                SendNotificationInternal(this.delayedSender, this.delayedNotification);
            }
        }

        public virtual void ClearNotifications()
        {
            this.exception = null;
            // Sends a null notification to subscribers. With no subscriber, the null overwrites
            // any delayed notification, so nothing is replayed later.
            SendNotificationInternal(this, null);
        }

        public virtual bool RunFailed
        {
            get { return exception != null; }
        }

        public virtual bool IsModified
        {
            get { return isModified; }

            // The setter is internal; SetModified is the public way to change the flag.
            internal set { isModified = value; }
        }

        public void SetModified(bool isModified = true)
        {
            this.IsModified = isModified;
        }

        public virtual string Name
        {
            get { return _name; }

            set { _name = value; }
        }

        public void SetName(string name)
        {
            // Renaming always marks the element modified, even when the name is unchanged.
            this.Name = name;
            this.IsModified = true;
        }
    }
}
