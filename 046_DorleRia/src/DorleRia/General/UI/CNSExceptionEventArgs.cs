/*
 * Carries an exception as event data, so handlers of the CNSException event can read the exception
 * that was raised.
 */
using System;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Events args for CNSException Event
    /// </summary>
    public class CNSExceptionEventArgs : EventArgs
    {
        private Exception m_exception;

        public Exception CNSException
        {
            get
            {
                return m_exception;
            }

            set
            {
                if (m_exception != value)
                {
                    m_exception = value;
                }
            }
        }

    }
}
