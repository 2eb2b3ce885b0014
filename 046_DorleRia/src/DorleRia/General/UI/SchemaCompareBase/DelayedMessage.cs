// Own code: holds the last object given to it and sends it once no newer one came for a short while (so that
// moving through the compare tree fills the editors only for the node the user stops on).
using System.Threading;

namespace DorleRia.General.UI.SchemaCompareBase
{
    public class DelayedMessage
    {
        private readonly object m_lock = new object();
        private readonly Timer m_timer;
        private object m_delayedObject;

        /// <summary>Raised (on a timer thread) with the last object.</summary>
        public event TimerEventHandler SendObject;

        public DelayedMessage() : this(300)
        {
        }

        public DelayedMessage(int nDelayMs)
        {
            DelayMs = nDelayMs;
            m_timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
        }

        public int DelayMs { get; set; }

        public object DelayedObject
        {
            get { lock (m_lock) return m_delayedObject; }
            set
            {
                lock (m_lock)
                {
                    m_delayedObject = value;
                    m_timer.Change(DelayMs, Timeout.Infinite);
                }
            }
        }

        private void OnTimer(object state)
        {
            object delayedObject;
            lock (m_lock)
                delayedObject = m_delayedObject;
            TimerEventHandler handler = SendObject;
            if (handler != null)
                handler(this, new TimerEventArgs { DelayedObject = delayedObject });
        }
    }
}
