using System;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Holds back a progress dialog's Deinit that comes before the dialog is shown, and runs it once
    /// the dialog's modal loop is up. The dialog form is reused by the next Init, so a Deinit before
    /// that one appears waits again. Used by DoubleProgress and ProgressWCancel.
    /// </summary>
    internal class PendingDeinit
    {
        private readonly object m_syncShown = new object();
        private bool m_bShown;
        private bool m_bDeinitPending;

        /// <summary>
        /// True when the dialog is not shown yet: the Deinit is then kept for when it is.
        /// </summary>
        public bool Defer()
        {
            lock (m_syncShown)
            {
                if (m_bShown)
                {
                    return false;
                }
                m_bDeinitPending = true;
                return true;
            }
        }

        /// <summary>
        /// Called from the form's OnVisibleChanged (which comes on every Init; Shown only on the
        /// first). The posted call runs once the dialog's modal loop is up and then runs a Deinit
        /// that came before it.
        /// </summary>
        public void VisibleChanged(Form form, Action deinit)
        {
            if (form.Visible && form.IsHandleCreated)
            {
                form.BeginInvoke(new MethodInvoker(() =>
                {
                    bool bPending;
                    lock (m_syncShown)
                    {
                        m_bShown = true;
                        bPending = m_bDeinitPending;
                        m_bDeinitPending = false;
                    }
                    if (bPending)
                    {
                        deinit();
                    }
                }));
            }
            else if (!form.Visible)
            {
                lock (m_syncShown)
                {
                    m_bShown = false;
                }
            }
        }
    }
}
