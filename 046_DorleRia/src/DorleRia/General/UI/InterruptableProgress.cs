/*
 * Extends ProgressWCancel with an interrupted flag that the abort handler raises, so code on any
 * thread can check IsInterrupted instead of handling Abort.
 */
using System.Threading;
using System.Windows.Forms;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.ProgressWithCancel;


namespace DorleRia.General.UI
{
    public class InterruptableProgress :
          ProgressWCancel,
          IInterruptable
    {
        #region Construction

        public InterruptableProgress()
        {
        }

        #endregion

        #region Types Definition

        #endregion

        #region Static Fileds & Constants

        #endregion

        #region Fields

        /// <summary>
        /// Stored as an int, with 1 for interrupted and 0 otherwise, so Interlocked.Exchange can
        /// write it atomically.
        /// </summary>
        private int m_nIsInterrubted;
        #endregion

        #region Properties

        [System.ComponentModel.Browsable( false )]
        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.
                Hidden)]
        public virtual bool IsInterrupted
        {
            get
            {
                // A plain read; any nonzero value counts as interrupted.
                return m_nIsInterrubted != 0;
            } // get
            set
            {
                int val = value ? 1 : 0;

                Interlocked.Exchange(
                    ref m_nIsInterrubted,
                    val);
            } // set
        } // IsInterrupted

        #endregion

        #region Implementation

        protected override void OnAbort(
            object sender,
            EventArgsAdv e)
        {
            // The flag is set before the base handler is called, so anything that handler triggers
            // already sees the interruption; later aborts leave it true.
            IsInterrupted = true;

            base.OnAbort( sender, e );
        } // OnAbort

        #endregion	
    } // InterruptableProgress

} // DorleRia.General.UI
