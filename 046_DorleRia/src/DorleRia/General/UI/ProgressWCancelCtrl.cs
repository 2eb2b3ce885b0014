// Own code: a progress display with a caption, a description, a message, a bar over an index range, a step
// counter and a cancel button (raising Abort); the progress forms and the double progress build on it.
using System;
using System.Drawing;
using System.Windows.Forms;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Stacks labels, a bar, a cancel button and a details link by docking. The bar holds the index
    /// range and position; a separate Interval holds the step counter, which is only stored.
    /// </summary>
    public class ProgressWCancelCtrl : UserControlStyled, IProgressStatus, ISynchronizedObj, IButtonControl
    {
        private readonly Label m_labelCaption = new Label { Dock = DockStyle.Top, Height = 18, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label m_labelDescription = new Label { Dock = DockStyle.Top, Height = 18 };
        private readonly Label m_labelMessage = new Label { Dock = DockStyle.Top, Height = 18 };
        private readonly Label m_labelError = new Label { Dock = DockStyle.Top, Height = 18, ForeColor = Color.Red };
        private readonly ProgressBar m_progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 18 };
        private readonly Button m_buttonCancel = new Button { Dock = DockStyle.Bottom, Height = 24, Text = "Cancel" };
        private readonly LinkLabel m_linkDetail = new LinkLabel { Dock = DockStyle.Bottom, Height = 18, Text = "Details" };
        private readonly object m_syncRoot = new object();
        private Interval m_stepInterval = new Interval(0, 1);

        public event EventHandlerAdv Abort;
        public event EventHandlerAdv ViewDetail;

        public ProgressWCancelCtrl()
        {
            // Docked controls are placed from the last added to the first. Top down this gives
            // caption, description, message, bar and error line. The details link sits just above
            // the cancel button at the bottom.
            Controls.Add(m_linkDetail);
            Controls.Add(m_buttonCancel);
            Controls.Add(m_labelError);
            Controls.Add(m_progressBar);
            Controls.Add(m_labelMessage);
            Controls.Add(m_labelDescription);
            Controls.Add(m_labelCaption);
            // Abort fires only while the cancel button is enabled, and each handler call gets
            // fresh EventArgsAdv.
            m_buttonCancel.Click += (s, e) => { if (AbortEnable && Abort != null) Abort(this, new EventArgsAdv()); };
            m_linkDetail.Click += (s, e) => { if (ViewDetail != null) ViewDetail(this, new EventArgsAdv()); };
            AbortEnable = true;
        }

        public IProgressHelper ProgressImageHelper { get; set; }

        /// <summary>
        /// Stored as the cancel button's Enabled state, so turning abort off greys the button out.
        /// </summary>
        public bool AbortEnable
        {
            get { return m_buttonCancel.Enabled; }
            set { m_buttonCancel.Enabled = value; }
        }

        public bool CancelButtonVisible
        {
            get { return m_buttonCancel.Visible; }
            set { m_buttonCancel.Visible = value; }
        }

        /// <summary>
        /// Handed to the cancel button, so in a dialog a click also sets the form's DialogResult.
        /// </summary>
        public DialogResult DialogResult
        {
            get { return m_buttonCancel.DialogResult; }
            set { m_buttonCancel.DialogResult = value; }
        }

        /// <summary>The cancel button is the form's default button.</summary>
        public bool IsDefault { get; set; }

        /// <summary>Calls from other threads can be marshalled to this control.</summary>
        public bool IsInvokeAccepted { get { return IsHandleCreated && !IsDisposed; } }

        /// <summary>
        /// InvokeRequired is false on the thread that owns the handle, and also before any handle
        /// exists, so this reads true in both cases.
        /// </summary>
        public bool IsSynchronized { get { return !InvokeRequired; } }
        public object SyncRoot { get { return m_syncRoot; } }

        public void NotifyDefault(bool value)
        {
            IsDefault = value;
        }

        /// <summary>
        /// Lets a form use the control as its accept or cancel button. This clicks the cancel
        /// button, which raises Abort when enabled.
        /// </summary>
        public void PerformClick()
        {
            m_buttonCancel.PerformClick();
        }

        /// <summary>
        /// Resets the bar to its minimum and clears the error line. The labels and the step counter
        /// keep their values.
        /// </summary>
        public void Init()
        {
            ClearErrorText();
            m_progressBar.Value = m_progressBar.Minimum;
        }

        public void Deinit()
        {
        }

        public void RepaintProgress()
        {
            Refresh();
        }

        public void SetCaption(string sCaption) { m_labelCaption.Text = sCaption; }
        public string GetCaption() { return m_labelCaption.Text; }
        public void SetDescription(string sDescription) { m_labelDescription.Text = sDescription; }
        public string GetDescription() { return m_labelDescription.Text; }
        public void SetMessage(string sMessage) { m_labelMessage.Text = sMessage; }
        public string GetMessage() { return m_labelMessage.Text; }
        public void SetErrorText(string text) { m_labelError.Text = text; }
        public void ClearErrorText() { m_labelError.Text = string.Empty; }

        /// <summary>
        /// A reversed range collapses to its begin: (10, 5) gives Minimum, Maximum and Value all
        /// 10. ProgressBar rejects negative bounds with ArgumentOutOfRangeException.
        /// </summary>
        public void SetIndexInterval(int nBeginIndex, int nEndIndex)
        {
            if (nEndIndex < nBeginIndex) nEndIndex = nBeginIndex;
            m_progressBar.Minimum = nBeginIndex;
            m_progressBar.Maximum = nEndIndex;
            m_progressBar.Value = nBeginIndex;
        }

        /// <summary>
        /// The bounds are set first, so the current index is clamped to the new range.
        /// </summary>
        public void SetIndexInterval(Interval intervalIndex)
        {
            SetIndexInterval(intervalIndex.Begin, intervalIndex.End);
            SetCurrentIndex(intervalIndex.Current);
        }

        public Interval GetIndexInterval()
        {
            // Built from the bar's Minimum, Maximum and Value.
            return new Interval(m_progressBar.Minimum, m_progressBar.Maximum, m_progressBar.Value);
        }

        public void SetCurrentIndex(int nIndex)
        {
            // Clamped instead of throwing: with range 0–100, 150 sets 100 and -5 sets 0.
            m_progressBar.Value = Math.Max(m_progressBar.Minimum, Math.Min(m_progressBar.Maximum, nIndex));
        }

        public int GetCurrentIndex() { return m_progressBar.Value; }

        /// <summary>
        /// The step counter is kept apart from the bar and never moves it.
        /// </summary>
        public void SetStepInterval(int nBeginStep, int nEndStep) { m_stepInterval = new Interval(nBeginStep, nEndStep); }
        public void SetStepInterval(Interval intervalStep) { m_stepInterval = intervalStep; }
        public Interval GetStepInterval() { return m_stepInterval; }
        public void SetCurrentStep(int nStep) { m_stepInterval.Current = nStep; }
        public int GetCurrentStep() { return m_stepInterval.Current; }
    }
}
