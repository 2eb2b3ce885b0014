/*
 * A UserControl that wraps a Windows Forms timer. The timer's Tick is re-raised as this control's
 * own Tick, with the control as sender. The interval and the enabled state are passed straight
 * through to the timer.
 */
using System;
using System.Windows.Forms;

namespace Quest.Toad.DB2.CommonControls
{
    /// <summary>Raises Tick every RefreshIntervalMS milliseconds while RefreshEnabled is set, to refresh a monitor page.</summary>
    public class PeriodicRefreshControl : UserControl
    {
        public delegate void TickEventHandler(object sender, EventArgs e);

        private readonly Timer timer = new Timer();

        public PeriodicRefreshControl()
        {
            timer.Tick += (s, e) => Tick?.Invoke(this, EventArgs.Empty);
        }

        public event TickEventHandler Tick;

        public bool RefreshEnabled
        {
            get { return timer.Enabled; }
            // Enabling requires a positive interval; RefreshIntervalMS never stores less than 1.
            set { timer.Enabled = value && timer.Interval > 0; }
        }

        public long RefreshIntervalMS
        {
            get { return timer.Interval; }
            // The value is clamped into 1..int.MaxValue: 0 becomes 1 ms, and 3,000,000,000 becomes
            // int.MaxValue.
            set { timer.Interval = (int)Math.Max(1, Math.Min(int.MaxValue, value)); }
        }

        /// <summary>The refresh interval in seconds (RefreshIntervalMS in whole seconds).</summary>
        public long RefreshIntervalS
        {
            // Reads whole seconds, rounded down; for example, 1,500 ms reads as 1.
            get { return RefreshIntervalMS / 1000; }
            set { RefreshIntervalMS = value * 1000; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
