/*
 * Models one user's long-running job and pushes its progress to that user through NotificationHub,
 * addressed by Owner. Every progress overload ends in the name-and-data form, which sends a
 * Progress notification; the cancelable subclass adds a token source and a callback, which Cancel
 * fires in that order.
 */
using System;
using System.Threading;

namespace RALLEREX.Web.Notification {
    /// <summary>
    /// Called by Cancel with the task being cancelled.
    /// </summary>
    public delegate void CancelBackgroundTask(CancelableBackgroundTask task);

    /// <summary>
    /// A long-running job of one user whose progress is pushed to that user's pages.
    /// </summary>
    public class BackgroundTask {
        public const string ProgressName = "BACKGROUND_TASK";

        public string ID { get; set; }
        public DateTime StartTime { get; set; }
        public string Owner { get; set; }
        /// <summary>
        /// When set, cancelling shows no warning.
        /// </summary>
        public bool HideMsg { get; set; }

        /// <summary>
        /// Read by the two-argument NotifyProgress, so plain tasks always report themselves as not
        /// cancelable.
        /// </summary>
        public virtual bool Cancelable { get { return false; } }

        public void NotifyProgress(int progress, string message) {
            NotifyProgress(progress, message, Cancelable);
        }

        public void NotifyProgress(int progress, string message, bool cancelable) {
            // The payload always says Failed is false and is sent under ProgressName, so pages
            // receive one fixed name for every task's progress.
            NotifyProgress(ProgressName, new { ID, StartTime, Progress = progress, Message = message, Cancelable = cancelable, Failed = false });
        }

        /// <summary>
        /// The progress number is ignored; only the name and data are sent.
        /// </summary>
        public void NotifyProgress(int progress, string name, object data) {
            NotifyProgress(name, data);
        }

        public void NotifyProgress(string name, dynamic data) {
            NotificationHub.Notify(Owner, new Notification { Type = NotificationType.Progress, Name = name, Data = data });
        }

        /// <summary>
        /// Closes the progress and tells the user the task named was cancelled.
        /// </summary>
        public void NotifyWarning(string name) {
            // The final 100 and not-cancelable update is sent before the HideMsg test, so the
            // progress display ends even when the warning is suppressed.
            NotifyProgress(100, string.Empty, false);
            if (!HideMsg) {
                NotificationHub.Notify(Owner, new Notification { Type = NotificationType.Warning, Name = name, Data = new { message = name + " was cancelled." } });
            }
        }
    }

    public class CancelableBackgroundTask : BackgroundTask {
        public string Name { get; set; }
        public CancellationTokenSource TokenSource { get; set; }
        public CancelBackgroundTask CancelTaskCallback { get; set; }

        public override bool Cancelable { get { return true; } }

        public void Cancel() {
            // The token is cancelled before the callback runs; either one may be null and is then
            // skipped.
            TokenSource?.Cancel();
            CancelTaskCallback?.Invoke(this);
        }
    }
}
