using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.Interfaces
{
    /// <summary>A notification shown under a step, and the answer the user gives it.</summary>
    public interface INotificationControl
    {
        IWorkflowNotification Notification { get; }
        bool IsClosed { get; }
        event NotificationResultEventHandler NotificationAccpeted;
    }
}
