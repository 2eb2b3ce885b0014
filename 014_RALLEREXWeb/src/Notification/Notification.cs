namespace RALLEREX.Web.Notification {
    public enum NotificationType {
        Info,
        Success,
        Warning,
        Error,
        Progress
    }

    /// <summary>
    /// A message pushed to the browser over SignalR ("notify"); Data is any object the page reads.
    /// </summary>
    public class Notification {
        public NotificationType Type { get; set; }
        public string Name { get; set; }
        public dynamic Data { get; set; }
    }

    /// <summary>
    /// Kept by the hub until cleared, and replayed to connections that open later.
    /// </summary>
    public class PersistentNotification : Notification {
        public string ID { get; set; } = System.Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// A persistent notification whose data holds a link (a prepared download).
    /// </summary>
    public class HyperlinkNotification : PersistentNotification {
        public bool Has { get; set; }
    }

    /// <summary>
    /// Several errors shown as one message.
    /// </summary>
    public class ErrorsNotification : Notification {
        public ErrorsNotification() {
            Type = NotificationType.Error;
        }

        public string Title { get; set; }
        public string Summary { get; set; }
        public System.Collections.Generic.List<Notification> Errors { get; set; }
    }

    /// <summary>
    /// The open SignalR connections of one user.
    /// </summary>
    public class NotifcationUser {
        public string UserName { get; set; }
        public System.Collections.Generic.HashSet<string> Connections { get; set; }
    }
}
