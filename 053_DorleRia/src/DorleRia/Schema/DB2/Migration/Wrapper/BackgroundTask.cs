/*
 * Adapts a SchemaCompareProcess to the background-task interface. The constructor subscribes to
 * the process's progress events and creates a BackgroundProcess for this task. Each progress
 * update replaces the stored interval, and FinishedSteps and TotalSteps are read from that
 * interval. Cancel raises eCancel before disposing the BackgroundProcess. Show either creates a
 * fresh BackgroundProcess or disposes the current one, setting Processing to match.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI;
using System;
using System.Windows.Forms;
using Quest.Toad.Processing;

namespace DorleRia.Schema.DB2.Migration.Wrapper
{
    public class BackgroundTask : IBackgroundTaskExtended
    {
        #region Constructors

        /// <summary>
        /// With a null process nothing is subscribed, Processing stays false and no
        /// BackgroundProcess exists until Show(true) is called.
        /// </summary>
        public BackgroundTask(SchemaCompareProcess process)
        {
            if (process != null)
            {
                m_processing = true;
                process.ProgressChanged += process_ProgressChanged;

                bp = new BackgroundProcess(this);
            }
        }

        #endregion
        #region Events

        public event EventHandler eCancel;

        #endregion
        #region Fields


        private BackgroundProcess bp;

        /// <summary>
        /// Starts at 0 to 0 so both FinishedSteps and TotalSteps report 0 before the first progress
        /// update arrives.
        /// </summary>
        private Interval interval = new Interval(0,0);

        private bool m_processing;

        private string m_Description = "Migration";

        #endregion

        #region Methods
        private void process_ProgressChanged(Interval inInterval)
        {
            interval = inInterval;
        }


        public void KillBar()
        {
            if (bp != null)
            {
                bp.Dispose();
            }
        }

        public void Show(bool show)
        {
            Processing = show;

            if (show)
            {
                bp = new BackgroundProcess(this);
            }
            else
            {
                if (bp != null)
                {
                    bp.Dispose();
                }
            }
        }
        #endregion

        #region IBackgroundTask Implementation


        public bool CanCancel
        {
            get { return true; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public int FinishedSteps
        {
            get
            {
                // Clamps progress so it never passes the end, e.g. Current 12 with End 10 reports
                // 10 finished steps.
                return interval.Current <= interval.End ? interval.Current : interval.End;
            }            
        }

        public bool Processing
        {
            get
            {
                return m_processing;
            }
            set
            {
                m_processing = value;
            }
        }

        public int TotalSteps
        {
            get {

                return interval != null ? interval.End : 0;
            }
        }

        public void Cancel()
        {
            if (eCancel != null)
            {
                // Subscribers are notified first, while the BackgroundProcess still exists, and
                // only then is it disposed by KillBar.
                eCancel(this, new EventArgs());
            }
            KillBar();
        }
        public bool DisposeOnFinished
        {
            get { return true; }
        }


        public bool Visible
        {
            get { return true; }
        }

        public string FileName
        {
            get { return null; }
        }

        public bool CanClicked
        {
            get { return false; }
        }

        public void TaskClicked()
        {   
        }
        #endregion

        /// <summary>
        /// Only drops eCancel subscribers; the BackgroundProcess is released through KillBar,
        /// Cancel or Show(false).
        /// </summary>
        public void Dispose()
        {
            eCancel = null;
        }
    }
}
