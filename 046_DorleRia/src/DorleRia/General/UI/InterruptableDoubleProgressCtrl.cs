/*
 * Adds an interrupted flag with atomic writes to DoubleProgressCtrl. Unlike the other
 * interruptable classes it does not override OnAbort, so the flag changes only when a caller
 * assigns IsInterrupted.
 */
using System.ComponentModel;
using System.Threading;
using DorleRia.General.SysInterfaces;
using System.Windows.Forms;
using DorleRia.General.SysInterfaces.Progress;


namespace DorleRia.General.UI
{
    public class InterruptableDoubleProgressCtrl :
        DoubleProgressCtrl,
        IInterruptable
    {
        #region Construction

        public InterruptableDoubleProgressCtrl()
        {
        }

        #endregion

        #region Types Definition

        #endregion

        #region Static Fileds & Constants

        #endregion

        #region Fields

        /// <summary>
        /// 1 means interrupted and 0 means not; kept as an int so Interlocked.Exchange can store it
        /// atomically.
        /// </summary>
        private int m_nIsInterrubted;

        #endregion

        #region Properties

        [Browsable( false )]
        [DesignerSerializationVisibility(
             DesignerSerializationVisibility.Hidden)]
        public virtual bool IsInterrupted
        {
            get
            {
                return m_nIsInterrubted != 0;
            } // get
            set
            {
                // true maps to 1 and false to 0; the getter treats any nonzero value as true.
                int val = value ? 1 : 0;

                Interlocked.Exchange(
                    ref m_nIsInterrubted,
                    val);
            } // set
        } // IsInterrupted

        #endregion
    } // InterruptableDoubleProgressCtrl

} // DorleRia.General.UI
