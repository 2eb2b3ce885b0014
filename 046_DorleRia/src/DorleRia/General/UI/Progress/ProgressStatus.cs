/*
 * Drives a DevExpress bar progress editor and a cancel bar button from any thread. Each public
 * method checks InvokedControl.InvokeRequired and, if needed, calls itself again on the UI thread
 * through Invoke; the Do methods then change the repository's range and the item's value and
 * visibility. InvokedControl, ProgressItem with a progress-bar editor, and ProgressCancel must all
 * be set before Begin. Clicking cancel sets the aborting flag, raises CancelAction and hides both
 * items; after that SetRange, SetText, StepTo and End do nothing until Begin clears the flag.
 */
namespace DorleRia.General.UI.Progress
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Repository;
    using DorleRia.General.SysInterfaces;
    using DorleRia.General.UI.Interfaces;
    using DorleRia.Schema.Common.PlInterfaces;
    using System;
    using System.Windows.Forms;

    public class ProgressStatus : IProgressCallbackEx, IProgressCallback
    {
        private BarEditItem m_ProgressItem;
        private BarButtonItem m_ProgressCancel;
        private bool m_IsAborting;
        private Control m_InvokedControl;

        public void Begin()
        {
            // Control.Invoke blocks until the UI thread has run the call, so each update is
            // synchronous for the calling worker.
            if (this.InvokedControl.InvokeRequired)
                this.InvokedControl.Invoke(new MethodInvoker(this.Begin));
            else
                this.DoBegin();
        }

        public void Begin(int minimum, int maximum)
        {
            // The RangeInvoker signature selects the two-argument DoBegin overload.
            if (this.InvokedControl.InvokeRequired)
                this.InvokedControl.Invoke(new RangeInvoker(this.DoBegin), new object[] { minimum, maximum });
            else
                this.DoBegin(minimum, maximum);
        }

        private void DoBegin()
        {
            // The try/finally makes sure EndUpdate runs even if a property setter throws, so the
            // repository is not left inside an update.
            this.ProgressRepository.BeginUpdate();
            try
            {
                this.ProgressItem.EditValue = this.ProgressRepository.Minimum;
                this.ProgressItem.Visibility = BarItemVisibility.OnlyInRuntime;
                this.ProgressCancel.Visibility = BarItemVisibility.OnlyInRuntime;
            }
            finally
            {
                this.ProgressRepository.EndUpdate();
            }
            // Cleared last, so a new run accepts updates again after an earlier cancel.
            this.m_IsAborting = false;
        }

        private void DoBegin(int minimum, int maximum)
        {
            this.ProgressRepository.BeginUpdate();
            try
            {
                this.ProgressRepository.Minimum = minimum;
                this.ProgressRepository.Maximum = maximum;
            }
            finally
            {
                this.ProgressRepository.EndUpdate();
            }
            // On the UI thread Begin goes straight to DoBegin. So Begin(10, 50) leaves the range
            // at 10 to 50, the value at 10 and both items shown.
            this.Begin();
        }

        private void DoEnd()
        {
            this.ProgressItem.Visibility = BarItemVisibility.Never;
            this.ProgressCancel.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// Makes the same range change as the two-argument DoBegin but leaves visibility and the
        /// aborting flag untouched; the value still moves to the new minimum.
        /// </summary>
        private void DoSetRange(int minimum, int maximum)
        {
            this.ProgressRepository.BeginUpdate();
            try
            {
                this.ProgressRepository.Minimum = minimum;
                this.ProgressRepository.Maximum = maximum;
            }
            finally
            {
                this.ProgressRepository.EndUpdate();
            }
            this.ProgressItem.EditValue = this.ProgressRepository.Minimum;
        }

        public void Determine(bool val)
        {
        }

        public void End()
        {
            // After a cancel the items are already hidden, so End does nothing until Begin runs
            // again.
            if (!this.IsAborting)
            {
                if (this.InvokedControl.InvokeRequired)
                    this.InvokedControl.Invoke(new MethodInvoker(this.End));
                else
                    this.DoEnd();
            }
        }

        private int CurrentPosition()
        {        
            // EditValue must hold a boxed int; null or any other type throws here.
            return (int)this.ProgressItem.EditValue;
        }

        public void Increment(int val)
        {
        }

        private void m_ProgressCancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The flag is set before handlers run, so any SetRange, StepTo or End they call is
            // ignored. DoEnd is called directly because End itself would now skip.
            this.m_IsAborting = true;
            this.RaiseCancelAction();
            this.DoEnd();
        }

        private void RaiseCancelAction()
        {
            if (this.CancelAction != null)
            {
                // A new EventArgsAdv is created for each cancel, with no Tag set.
                EventArgsAdv e = new EventArgsAdv();
                this.CancelAction(this, e);
            }
        }

        public void SetErrorText(string text)
        {
        }

        public void SetIconId(int nIconId)
        {
        }

        public void SetMainText(string text)
        {
        }

        public void SetRange(int minimum, int maximum)
        {
            if (!this.IsAborting)
            {
                // Calls itself again on the UI thread, where InvokeRequired is false and
                // DoSetRange runs.
                if (this.InvokedControl.InvokeRequired)
                    this.InvokedControl.Invoke(new RangeInvoker(this.SetRange), new object[] { minimum, maximum });
                else
                    this.DoSetRange(minimum, maximum);
            }
        }

        public void SetText(string text)
        {
            if (!this.IsAborting)
            {
                if (this.InvokedControl.InvokeRequired)
                    this.InvokedControl.Invoke(new SetTextInvoker(this.SetText), new object[] { text });
            }
        }

        public void StepTo(int val)
        {
            if (!this.IsAborting)
            {
                // On the UI thread the value is written as given, with no check against the range.
                if (this.InvokedControl.InvokeRequired)
                    this.InvokedControl.Invoke(new StepToInvoker(this.StepTo), new object[] { val });
                else
                    this.ProgressItem.EditValue = val;
            }
        }

        public event EventHandlerAdv CancelAction;

        public AsyncCallback CallBack { get; set; }

        public System.Threading.AutoResetEvent FinishEvent { get; set; }

        public bool IsAborting
        {
            get
            {
                return this.m_IsAborting;
            }
        }

        public int Position
        {
            get
            {
                // Always goes through Invoke, which on the UI thread runs the call directly; this
                // needs InvokedControl to be set and to have a handle.
                return (int)this.InvokedControl.Invoke(new GetCurrentPosition(this.CurrentPosition));
            }
            set
            {
                // Writes are dropped while aborting, because StepTo checks the flag.
                this.StepTo(value);
            }
        }

        public DevExpress.XtraBars.BarButtonItem ProgressCancel
        {
            get
            {
                return this.m_ProgressCancel;
            }
            set
            {
                if (this.m_ProgressCancel != value)
                {
                    this.m_ProgressCancel = value;
                    // Each newly assigned button gets the cancel handler; assigning null over an
                    // existing button throws at this line.
                    this.m_ProgressCancel.ItemClick += new ItemClickEventHandler(this.m_ProgressCancel_ItemClick);
                }
            }
        }

        public BarEditItem ProgressItem
        {
            get
            {
                return this.m_ProgressItem;
            }
            set
            {
                if (this.m_ProgressItem != value)
                {
                    this.m_ProgressItem = value;
                }
            }
        }

        public RepositoryItemProgressBar ProgressRepository
        {
            get
            {
                // Throws if ProgressItem is null or if its editor is not a
                // RepositoryItemProgressBar.
                return (RepositoryItemProgressBar)this.ProgressItem.Edit;
            }
        }

        public Control InvokedControl
        {
            get
            {
                return this.m_InvokedControl;
            }
            set
            {
                if (this.m_InvokedControl != value)
                {
                    this.m_InvokedControl = value;
                }
            }
        }

        /// <summary>
        /// These delegate types give Control.Invoke the signatures of the methods it calls again on
        /// the UI thread.
        /// </summary>
        public delegate void DeterminedInvoker(bool determined);

        public delegate int GetCurrentPosition();

        public delegate void IncrementInvoker(int val);

        public delegate void RangeInvoker(int minimum, int maximum);

        public delegate void SetIconInvoker(int nIconId, int param);

        public delegate void SetTextInvoker(string text);

        public delegate void StepToInvoker(int val);
    }
}
