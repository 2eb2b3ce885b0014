/*
 * Defines the buttons a workbook notification can report, and an EventArgs type that carries the
 * pressed button to handlers of the matching delegate.
 */
using System;

namespace Quest.WorkflowInterface
{
    /// <summary>The button a user pressed on a workbook notification.</summary>
    public enum NotificationResult
    {
        None,
        OK,
        Cancel,
        Yes,
        YesClicked,
        No,
        Accept,
        Apply,
        Publish,
        SaveAs,
        ToadView,
        ToLocalStore,
        ToPublish,
        ToToadView
    }

    public class NotificationResultEventArgs : EventArgs
    {
        public NotificationResultEventArgs(NotificationResult result)
        {
            Result = result;
        }

        /// <summary>
        /// Set only by the constructor, so handlers can read the pressed button but cannot change
        /// it.
        /// </summary>
        public NotificationResult Result { get; private set; }
    }

    public delegate void NotificationResultEventHandler(object sender, NotificationResultEventArgs e);
}
