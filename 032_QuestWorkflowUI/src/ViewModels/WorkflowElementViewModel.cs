/*
 * Abstract base for view models of workflow elements. The constructor subscribes to the element's
 * NotificationEvent and asks it to raise any delayed notification. Incoming events are moved to
 * the plugin's thread. A null notification closes the current control. Otherwise
 * PreProcessNotification can veto the notification, and CreateNotification builds a
 * NotificationControl exposed through NotificationControl. When the user answers, Apply triggers
 * PostProcessNotification and the handler is detached. Drag, selection and edit-mode members
 * default to false for derived classes to override.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Quest.Toad.Interfaces;
using Quest.Toad.Plugin;
using Quest.Toad.Util;
using Quest.Toad.WPFCommon;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.Controls;

namespace Quest.WorkflowUI.ViewModels
{
    public abstract class WorkflowElementViewModel : BaseViewModel, IDraggable
    {
        UserControl notificationControl;

        /// <summary>
        /// With a null element nothing is registered. RegisterEvents is virtual and called from
        /// this constructor, so a derived override runs before the derived constructor body.
        /// </summary>
        protected WorkflowElementViewModel(IWorkflowElement element) 
        { 
            if (element != null) 
            { 
                RegisterEvents(element);
            } 
        } 

        public virtual bool IsSelected { get; set; }


        public virtual bool IsSelectable
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsDragSignVisible
        {
            get
            {
                // The drag sign shows only when dragging is enabled and no drag is currently in
                // progress.
                return !MouseDragHelper.IsDragging && this.IsDragEnabled;
            }
        }

        public virtual bool HideToolTip
        {
            get
            {
                return false;
            }
        }

        protected virtual void RegisterEvents(IWorkflowElement element)
        {
            if (element != null)
            {
                element.NotificationEvent += Element_NotificationEvent;
                // The subscription comes before the request, so a notification raised at once by
                // RaiseDelayedNotification reaches this view model.
                element.RaiseDelayedNotification();
            }
        }

        protected virtual void UnregisterEvents(IWorkflowElement element)
        {
            if (element != null)
            {
                element.NotificationEvent -= Element_NotificationEvent;
            }
        }

        /// <summary>
        /// TRUE If Drag and Drop operation is ebaled.
        /// </summary>
        public virtual bool IsDragEnabled
        {
            get 
            {
                return false;
            }
            
        }

        public virtual bool EditMode
        {
            get
            {
                return false;
            }
        }

        public virtual void RefreshEditMode()
        {
        }

        public virtual bool IsSibling(object sibling)
        {
            // Requires the exact same runtime type, so an instance of a subclass is not a sibling
            // of its base type.
            return sibling != null && sibling.GetType() == this.GetType();
        }

        public UserControl NotificationControl
        {
            get { return notificationControl; }
            private set { 
                notificationControl = value;
                this.NotifyPropertyChanged("NotificationControl");
            }
        }


        void Element_NotificationEvent(object source, NotificationEventArgs e)
        {
            // Off the plugin's thread, the same call is posted there asynchronously and this
            // invocation returns; the re-posted call then passes the check.
            if( Plugin.InvokeRequired)
            {
                Plugin.BeginInvoke(new Action(()=>{
                    Element_NotificationEvent(source, e);
                }));
                return;
            }

            if (e.Notification == null)
            {
                ClearNotification();
                return;
            }

            if (!PreProcessNotification(source, e.Notification))
            {
                return;
            }

            CreateNotification(source, e.Notification);
        }

        protected virtual bool PreProcessNotification(object source, IWorkflowNotification notification)
        {
            return true;
        }

        protected NotificationControl CreateNotification(Object source, IWorkflowNotification notification)
        {
            // In batch mode no control is created and null is returned.
            if (Global.BatchMode)
            {
                return null;
            }

            if (NotificationControl is NotificationControl)
            {
                NotificationControl notCont = NotificationControl as NotificationControl;

                var currentNotification = notCont.Notification;
                // If the current control is still open and shows an equal notification, nothing is
                // created and null is returned. A closed control, or a different notification,
                // leads to a new control.
                if (!notCont.IsClosed && currentNotification != null && currentNotification.Equals(notification))
                {
                    return null;
                }
            }

            // The source becomes the control's DataContext. The new control replaces any previous
            // one in NotificationControl without calling Close on it.
            NotificationControl notificationCont = new NotificationControl(notification);
            notificationCont.DataContext = source;
            notificationCont.NotificationAccpeted += NotCont_NotificationAccpeted;

            NotificationControl = notificationCont;

            return notificationCont;
        }

        protected void ClearNotification()
        {
            // Closes the control but leaves the property pointing at it. Its IsClosed flag is what
            // later lets CreateNotification show an equal notification again.
            if (NotificationControl is NotificationControl)
            {
                NotificationControl notCont = NotificationControl as NotificationControl;
                notCont.Close();
            }
        }

        private void NotCont_NotificationAccpeted(object sender, NotificationResultEventArgs e)
        {
            // Only an Apply result reaches PostProcessNotification, and the handler is detached
            // for every result. A sender of another type passes a null notification.
            if (e.Result == NotificationResult.Apply)
            {
                PostProcessNotification((sender as NotificationControl)?.Notification);
            }
            this.UnsubscribeEvents(sender);
        }

        protected virtual void PostProcessNotification(IWorkflowNotification notification)
        {
        }

        private void UnsubscribeEvents(object sender)
        {
            NotificationControl notificationCont = sender as NotificationControl;
            if (notificationCont != null)
            {
                notificationCont.NotificationAccpeted -= NotCont_NotificationAccpeted;
            }
        }
    }
}
