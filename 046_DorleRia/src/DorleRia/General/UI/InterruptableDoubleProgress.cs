/*
 * Adds an interrupted flag with atomic writes to DoubleProgress. The flag is raised as soon as an
 * abort arrives, letting other code poll IsInterrupted instead of subscribing to Abort.
 */
using System.Threading;
using System.Windows.Forms;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI;

namespace DorleRia.General.UI
{
    public class InterruptableDoubleProgress :
        DoubleProgress,
        IInterruptable
    {
        #region Construction

        public InterruptableDoubleProgress()
        {
        }

        #endregion

        #region Types Definition

        #endregion

        #region Static Fileds & Constants

        #endregion

        #region Fields

        /// <summary>
        /// Holds 1 when interrupted and 0 otherwise; an int is used so Interlocked.Exchange can
        /// write it atomically.
        /// </summary>
        private int m_nIsInterrubted;

        #endregion

        #region Properties

        [System.ComponentModel.Browsable( false )]
        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool IsInterrupted
        {
            get
            {
                return m_nIsInterrubted != 0;
            } // get
            set
            {
                // Once set, the flag stays true until a caller assigns false; an abort never
                // clears it.
                int val = value ? 1 : 0;

                Interlocked.Exchange(
                    ref m_nIsInterrubted,
                    val);
            } // set
        } // IsInterrupted

        #endregion

        #region Events

        #endregion

        #region Implementation

        protected override void OnAbort(
            object sender,
            EventArgsAdv e)
        {
            // The flag is set before the base handler runs, so anything that handler triggers
            // already sees IsInterrupted as true.
            IsInterrupted = true;

            base.OnAbort( 
                sender,
                e );
        } // OnAbort

        #endregion
    }
}
