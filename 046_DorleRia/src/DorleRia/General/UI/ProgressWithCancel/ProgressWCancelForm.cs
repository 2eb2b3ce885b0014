/*
 * Runs a modal progress dialog around a ProgressWCancelCtrl and passes the progress interfaces
 * through to it. Index, step, caption, message and description calls go straight to the inner
 * control through private _Do methods. Only SetErrorText, ClearErrorText and Deinit check
 * InvokeRequired and post their work to the dialog's thread with BeginInvoke; they drop the work
 * when IsInvokeAccepted is false. Init subscribes to the control's Abort, starts it and shows the
 * form modally with the process main window as owner. Deinit undoes those steps and hides the
 * form, or is held by PendingDeinit while the dialog has not yet appeared.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

using DorleRia.General.SysInterfaces;
using DorleRia.General.SysInterfaces.Progress;
using DorleRia.General.UI.Properties;


namespace DorleRia.General.UI.ProgressWithCancel
{
	#region Public class ProgressWCancel : BaseForm, IProgressStatus, ISynchronizedObj
    public class ProgressWCancel : BaseForm, IProgressStatus, ISynchronizedObj, ISynchronizeInvokeAdv
    {
        #region Components Initialize
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Class key points

        #region Instance Construction
        public ProgressWCancel()
        {
            InitializeComponent();
            InitializeComponentOwn();
        }
        #endregion
        #region Instance Destruction

        /// <summary>
        /// The inner control is both AcceptButton and CancelButton, so Enter and Escape both act on
        /// it, and its DialogResult is Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_progresswcancelctrlProgress = new ProgressWCancelCtrl();
            this.SuspendLayout();
            // 
            // m_progresswcancelctrlProgress
            // 
            this.m_progresswcancelctrlProgress.AbortEnable = true;
            this.m_progresswcancelctrlProgress.CancelButtonVisible = true;
            this.m_progresswcancelctrlProgress.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_progresswcancelctrlProgress.IsDefault = true;
            this.m_progresswcancelctrlProgress.Location = new System.Drawing.Point(0, 0);
            this.m_progresswcancelctrlProgress.Name = "m_progresswcancelctrlProgress";
            this.m_progresswcancelctrlProgress.ProgressImageHelper = null;
            this.m_progresswcancelctrlProgress.Size = new System.Drawing.Size(392, 88);
            this.m_progresswcancelctrlProgress.TabIndex = 0;
            this.m_progresswcancelctrlProgress.SizeChanged += new System.EventHandler(this.progressExCtrl_SizeChanged);
            // 
            // ProgressWCancel
            // 
            this.AcceptButton = this.m_progresswcancelctrlProgress;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_progresswcancelctrlProgress;
            this.ClientSize = new System.Drawing.Size(392, 88);
            this.Controls.Add(this.m_progresswcancelctrlProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressWCancel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gathering information...";
            this.ResumeLayout(false);

        }
         /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion
        #region Fields
        /// <summary>
        /// Both resource strings are read once, when the type is first used, and shared by every
        /// instance.
        /// </summary>
        public static readonly string CommonUI_ProgressHeader = global::DorleRia.General.UI.Properties.Resources.CommonUI_ProgressHeader;

        public static readonly string FormProgressEx_ErrorText = global::DorleRia.General.UI.Properties.Resources.FormProgressEx_ErrorText;

        private ProgressWCancelCtrl m_progresswcancelctrlProgress;
        private Control m_InvokedControl;
        /// <summary>
        /// Holds a Deinit requested before the dialog is visible; OnVisibleChanged gives it the
        /// chance to run later.
        /// </summary>
        private readonly PendingDeinit m_pendingDeinit = new PendingDeinit();
        #endregion

        #region Properties
        public bool IsInvokeAccepted
        {
            get
            {
                // False until the form's handle exists, and also while the inner control refuses
                // invokes; marshalled calls checked against this are then skipped, not queued.
                return IsHandleCreated && m_progresswcancelctrlProgress.IsInvokeAccepted;
            }
        }
        #endregion
        #region Methods
        private void InitializeComponentOwn()
        {
            // A null resource leaves the caption set in InitializeComponent.
            if (CommonUI_ProgressHeader != null)
            {
                this.Text = CommonUI_ProgressHeader;
            }

            // Matches the client area to the inner control's designed size right after
            // construction.
            ResizeForm();
        }

        #endregion
        #region Events
        private void progressExCtrl_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps the client area equal to the inner control whenever that control resizes, so
            // the dialog grows and shrinks with it.
            ResizeForm();
        }

        private void ResizeForm()
        {
            this.ClientSize = m_progresswcancelctrlProgress.Size;
        }
        #endregion


        #endregion
        #region InterfaceICommandProgress implementation
        /// <summary>
        /// These methods forward on the caller's thread; this class makes no InvokeRequired check
        /// for them.
        /// </summary>
        public virtual Interval GetIndexInterval()
        {
            return GetIndexInterval_Do();
        }
        public virtual void SetDescription(String sDescription)
        {
            SetDescription_Do(sDescription);
        }
        public virtual void SetIndexInterval(int nBeginIndex, int nEndIndex)
        {
            SetIndexInterval_Do(nBeginIndex, nEndIndex);
        }
        public virtual void SetIndexInterval(Interval intervalIndex)
        {
            SetIndexInterval_Do(intervalIndex);
        }
        public virtual void SetMessage(String sMessage)
        {
            SetMessage_Do(sMessage);
        }
        public virtual String GetMessage()
        {
            return GetMessage_Do();
        }
        public virtual Interval GetStepInterval()
        {
            return GetStepInterval_Do();
        }
        public virtual void SetCaption(String sCaption)
        {
            SetCaption_Do(sCaption);
        }
        public virtual int GetCurrentStep()
        {
            return GetCurrentStep_Do();
        }
        public virtual void SetCurrentIndex(int nIndex)
        {
            SetCurrentIndex_Do(nIndex);
        }
        public virtual String GetCaption()
        {
            return GetCaption_Do();
        }
        public virtual void SetCurrentStep(int nStep)
        {
            SetCurrentStep_Do(nStep);
        }
        public virtual void SetStepInterval(int nBeginStep, int nEndStep)
        {
            SetStepInterval_Do(nBeginStep, nEndStep);
        }
        public virtual void SetStepInterval(Interval intervalStep)
        {
            SetStepInterval_Do(intervalStep);
        }
        public virtual String GetDescription()
        {
            return GetDescription_Do();
        }
        public virtual int GetCurrentIndex()
        {
            return GetCurrentIndex_Do();
        }
        #endregion
        #region Interface IErrorText

        /// <summary>
        /// From another thread, the change is posted with BeginInvoke and the method returns at
        /// once; if IsInvokeAccepted is false, the text is dropped.
        /// </summary>
        public virtual void SetErrorText(string text)
        {
            if (this.InvokeRequired)
            {
                if (IsInvokeAccepted)
                {
                    this.BeginInvoke(new SetErrorText_ICommandProgress_Invoker(SetErrorText_Do), text);
                }
            }
            else
            {
                SetErrorText_Do(text);
            }
        }
        /// <summary>
        /// Follows the same rule as SetErrorText: posted from other threads, dropped when invokes
        /// are not accepted, and run directly on the dialog's thread.
        /// </summary>
        public virtual void ClearErrorText()
        {
            if (this.InvokeRequired)
            {
                if (IsInvokeAccepted)
                {
                    this.BeginInvoke(new ClearErrorText_ICommandProgress_Invoker(ClearErrorText_Do));
                }
            }
            else
            {
                ClearErrorText_Do();
            }
        }

        #endregion
        #region Implementation of ISynchronizedObj

        /// <summary>
        /// Synchronization state and lock object both come from the inner control, so the form and
        /// the control share one SyncRoot.
        /// </summary>
        public bool IsSynchronized
        {
            get { return this.m_progresswcancelctrlProgress.IsSynchronized; }
        }
        public object SyncRoot
        {
            get { return this.m_progresswcancelctrlProgress.SyncRoot; }
        }

        #endregion

        #region IProgressStatus Members
        /// <summary>
        /// Init_Do runs on the caller's thread and, when the form is hidden, ends in ShowDialog.
        /// The call then does not return until the form is hidden or closed, so Deinit has to come
        /// from another thread or from code running inside the dialog.
        /// </summary>
        public virtual void Init()
        {
            Init_Do();
        }
        /// <summary>
        /// Defer returns true when the request is held back; otherwise the same marshalling rule as
        /// SetErrorText applies.
        /// </summary>
        public virtual void Deinit()
        {
            if (m_pendingDeinit.Defer())
            {
                // The dialog is not shown yet; it is hidden as soon as it appears.
                return;
            }
            if (this.InvokeRequired)
            {
                if (IsInvokeAccepted)
                {
                    this.BeginInvoke(new Deinit_IProgressStatus_Invoker(Deinit_Do));
                }
            }
            else
            {
                this.Deinit_Do();
            }
        }
        public virtual void RepaintProgress()
        {
            this.RepaintProgress_Do();
        }
        /// <summary>
        /// Cancel availability lives in the inner control; the form keeps no copy of it.
        /// </summary>
        public virtual bool AbortEnable
        {
            get
            {
                return m_progresswcancelctrlProgress.AbortEnable;
            }
            set
            {
                m_progresswcancelctrlProgress.AbortEnable = value;
            }
        }
        public virtual IProgressHelper ProgressImageHelper
        {
            get
            {
                return this.m_progresswcancelctrlProgress.ProgressImageHelper;
            }
            set
            {
                m_progresswcancelctrlProgress.ProgressImageHelper = value;
            }
        }
        public virtual event EventHandlerAdv Abort;

        #endregion

        #region Do impl

        private Interval GetIndexInterval_Do()
        {
            return m_progresswcancelctrlProgress.GetIndexInterval();
        }
        private void SetDescription_Do(String sDescription)
        {
            m_progresswcancelctrlProgress.SetDescription(sDescription);
        }
        private void SetIndexInterval_Do(int nBeginIndex, int nEndIndex)
        {
            m_progresswcancelctrlProgress.SetIndexInterval(nBeginIndex, nEndIndex);
        }
        private void SetIndexInterval_Do(Interval intervalIndex)
        {
            m_progresswcancelctrlProgress.SetIndexInterval(intervalIndex);
        }
        private void SetMessage_Do(String sMessage)
        {
            m_progresswcancelctrlProgress.SetMessage(sMessage);
        }
        private String GetMessage_Do()
        {
            return m_progresswcancelctrlProgress.GetMessage();
        }
        private Interval GetStepInterval_Do()
        {
            return this.m_progresswcancelctrlProgress.GetStepInterval();
        }
        private void SetCaption_Do(String sCaption)
        {
            m_progresswcancelctrlProgress.SetCaption(sCaption);
        }
        private int GetCurrentStep_Do()
        {
            return m_progresswcancelctrlProgress.GetCurrentStep();
        }
        private void SetCurrentIndex_Do(int nIndex)
        {
            m_progresswcancelctrlProgress.SetCurrentIndex(nIndex);
        }
        private String GetCaption_Do()
        {
            return this.m_progresswcancelctrlProgress.GetCaption();
        }
        private void SetCurrentStep_Do(int nStep)
        {
            m_progresswcancelctrlProgress.SetCurrentStep(nStep);
        }
        private void SetStepInterval_Do(int nBeginStep, int nEndStep)
        {
            m_progresswcancelctrlProgress.SetStepInterval(nBeginStep, nEndStep);
        }
        private void SetStepInterval_Do(Interval intervalStep)
        {
            m_progresswcancelctrlProgress.SetStepInterval(intervalStep);
        }
        private String GetDescription_Do()
        {
            return m_progresswcancelctrlProgress.GetDescription();
        }
        private int GetCurrentIndex_Do()
        {
            return m_progresswcancelctrlProgress.GetCurrentIndex();
        }

        private void SetErrorText_Do(string text)
        {
            // Swaps the window title to the error header before the inner control shows the text.
            this.Text = FormProgressEx_ErrorText;
            m_progresswcancelctrlProgress.SetErrorText(text);
        }
        private void ClearErrorText_Do()
        {
            m_progresswcancelctrlProgress.ClearErrorText();
            // If the header resource is null, the error title remains after the text is cleared.
            if (CommonUI_ProgressHeader != null)
            {
                this.Text = CommonUI_ProgressHeader;
            }
        }

        private void Init_Do()
        {
            // Deinit_Do removes a separately created delegate; delegates compare by target and
            // method, so it matches this one. Calling Init twice without Deinit subscribes twice
            // and re-raises each abort twice.
            m_progresswcancelctrlProgress.Abort += new EventHandlerAdv(this.OnAbort);
            m_progresswcancelctrlProgress.Init();


            // An already visible form is not shown again, so Init returns at once in that case;
            // otherwise ShowDialog blocks here.
            if (!this.Visible)
            {
                // The owner is a WindowWrapper around the current process's main window handle, so
                // the dialog is modal to that window.
                this.ShowDialog(new WindowWrapper(Process.GetCurrentProcess().MainWindowHandle));
            }
        }
        private void Deinit_Do()
        {
            m_progresswcancelctrlProgress.Abort -= new EventHandlerAdv(this.OnAbort);
            m_progresswcancelctrlProgress.Deinit();
            // Hiding a form shown with ShowDialog ends its modal loop, which lets a blocked Init
            // return.
            this.Hide();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // The base call runs first so Visible already holds the new value. Each change is then
            // passed to PendingDeinit together with Deinit_Do, so a held Deinit can be carried
            // out.
            base.OnVisibleChanged(e);
            m_pendingDeinit.VisibleChanged(this, Deinit_Do);
        }

        private void RepaintProgress_Do()
        {
            m_progresswcancelctrlProgress.RepaintProgress();
        }
        #endregion

        #region Utils
        /// <summary>
        /// Re-raises the abort with the form as sender and the control's original arguments; with
        /// no subscribers, nothing happens.
        /// </summary>
        protected virtual void OnAbort(object sender, EventArgsAdv e)
        {
            if (this.Abort != null)
            {
                this.Abort(this, e);
            }
        }
        #endregion

        #region IProgressStatus Members


        public int AddProgress()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }




        #endregion

        #region ICustomInvoke implementation


        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public System.Windows.Forms.Control InvokedControl
        {
            get { return m_InvokedControl; }
            set
            {
                if (m_InvokedControl != value)
                {
                    m_InvokedControl = value;
                }
            }
        }

        #endregion
    }

	#endregion
} 
