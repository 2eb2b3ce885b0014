/*
 * Holds progress state for a long compare run: an index interval, a step interval, and message,
 * description, caption and error text, each read and written through plain getters and setters.
 * Engine creates one instance and writes a stage message into it before each step. Engine also
 * passes the same object to the project load, model load and script generation calls, so those
 * calls and the stage messages share its state. No member takes a lock itself; SyncRoot hands out
 * a private object that callers can lock on when they share the instance across threads.
 */
using System;

using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.Migration.Wrapper.ObjectCompareEngine
{
    /// <summary>
    /// This class used to monitor the progress of time-consuming operation, 
    /// implementing ICommandProgress.
    /// </summary>
    internal class EngineRunProgress : ICommandProgress, ISynchronizedObj
    {
        /// <summary>
        /// object to syncronize on
        /// </summary>
        object syncObject = new object();

        /// <summary>
        /// Index interval
        /// </summary>
        private Interval indexInterval = new Interval( 0, 10, 0 ); // we do not need Current value

        /// <summary>
        /// Step interval to set step on operation advance
        /// </summary>
        private Interval stepInterval = new Interval( 0, 1 );
        
        /// <summary>
        /// Current message to be sent to UI
        /// </summary>
        private string message;

        /// <summary>
        /// Like the other text fields, these stay null until set, and ClearErrorText puts an empty
        /// string in error, so a cleared error reads as empty while a never-set one reads as null.
        /// </summary>
        private string error;
        private string caption;

        /// <summary>
        /// Textual description 
        /// </summary>
        private string description;

        #region ICommandProgress Members

        public Interval GetIndexInterval()
        {
            return this.indexInterval;
        }

        /// <summary>
        /// Replacing the interval discards any Current value set earlier; GetCurrentIndex then
        /// reads the new interval's value.
        /// </summary>
        public void SetIndexInterval(Interval intervalIndex)
        {
            this.indexInterval = intervalIndex;
        }

        public void SetIndexInterval(int nBeginIndex, int nEndIndex)
        {
            this.indexInterval = new Interval( nBeginIndex, nEndIndex );
        }

        public int GetCurrentIndex()
        {
            return this.indexInterval.Current;
        }

        public void SetCurrentIndex(int nIndex)
        {
            // Only Current changes here; the begin and end bounds of the stored interval stay as
            // they were.
            this.indexInterval.Current = nIndex;
        }

        public Interval GetStepInterval()
        {
            return this.stepInterval;
        }

        public void SetStepInterval( Interval intervalStep )
        {
            this.stepInterval = intervalStep;
        }

        public void SetStepInterval( int nBeginStep, int nEndStep )
        {
            this.stepInterval = new Interval( nBeginStep, nEndStep );
        }

        public int GetCurrentStep()
        {
            return this.stepInterval.Current;
        }

        public void SetCurrentStep(int nStep)
        {
            this.stepInterval.Current = nStep;
        }

        public string GetMessage()
        {
            return this.message;
        }

        public void SetMessage(string sMessage)
        {
            this.message = sMessage;
        }

        public string GetDescription()
        {
            return this.description;
        }

        public void SetDescription(string sDescription)
        {
            this.description = sDescription;
        }

        public string GetCaption()
        {
            return this.caption;
        }

        public void SetCaption( string sCaption )
        {
            this.caption = sCaption;
        }

        public void SetErrorText( string text )
        {
            this.error = text;
        }

        public string GetErrorText()
        {
            return this.error;
        }

        public void ClearErrorText()
        {
            this.error = string.Empty;
        }

        #endregion

        #region ISynchronizedObj members

        public bool IsSynchronized
        {
            get
            {
                // Reports true on every call, whether or not any caller holds SyncRoot.
                return true;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.syncObject;
            }
        }

        #endregion
    }
}
