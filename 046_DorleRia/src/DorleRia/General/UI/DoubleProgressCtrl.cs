/*
 * Shows two stacked progress bars, a source bar on top and a target bar below it, and drives both
 * through one IDoubleProgress surface. Setters, Init, Deinit and RepaintProgress fan out to both
 * children, while every getter reads only from the target bar, so the two bars are kept holding
 * the same values. Cancel, default-button and DialogResult behaviour live on the target bar alone,
 * and its Abort is re-raised as this control's Abort. Init and Deinit may be called from a worker
 * thread and are then posted to the UI thread. Deinit undoes the event wiring that Init and OnLoad
 * set up.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using DorleRia.General.SysInterfaces;
using System.Windows.Forms;
using DorleRia.General.SysInterfaces.Progress;


namespace DorleRia.General.UI
{
    public partial class DoubleProgressCtrl :
        UserControlStyled,
        IDoubleProgress, IButtonControl
    {
        #region Construction

        /// <summary>
        /// The designer places the source bar at 392x64 with no cancel button and abort disabled,
        /// and the target bar below it at 392x88 with both enabled, giving the control a 392x152
        /// size.
        /// </summary>
        public DoubleProgressCtrl()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        #endregion

        #region Types Definition

        #endregion

        #region Static Fileds & Constants

        #endregion

        #region Fields

        /// <summary>
        /// Upper bar: it receives every mirrored setter call but is never read back by the getters
        /// of this control.
        /// </summary>
        private ProgressWCancelCtrl m_progresswcancelctrlSource;

        /// <summary>
        /// Lower bar: the single source for all getters, the abort button and the IButtonControl
        /// state, and the only child whose size changes trigger a relayout.
        /// </summary>
        private ProgressWCancelCtrl m_progresswcancelctrlTarget;

        #endregion

        #region Properties

        /// <summary>
        /// Gives direct access to the upper bar alone, bypassing the mirroring done by the setters
        /// of this control.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden)]
        public virtual IProgressStatus IProgressStatusSource
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_progresswcancelctrlSource;
            } // get
        } // IProgressStatusSource

        /// <summary>
        /// Direct access to the lower bar alone; values set through it are not copied to the upper
        /// bar.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden)]
        public virtual IProgressStatus IProgressStatusTarget
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_progresswcancelctrlTarget;
            } // get
        } // IProgressStatusTarget

        /// <summary>
        /// Reports the target bar's value only; the source bar is not consulted.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden )]
        public virtual bool IsSynchronized
        {
            get
            {
                return m_progresswcancelctrlTarget.IsSynchronized;
            } // get
        } // IsSynchronized

        /// <summary>
        /// A lock taken on SyncRoot locks this control itself, not either child bar.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden )]
        public virtual Object SyncRoot
        {
            get
            {
                return this;
            } // get
        } // SyncRoot


        /// <summary>
        /// True only when this control and both children accept invocation; Init and Deinit use it
        /// to decide whether a call from another thread can be posted.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden )]
        public bool IsInvokeAccepted
        {
            get
            {
                return
                    IsHandleCreated &&
                    m_progresswcancelctrlSource.IsInvokeAccepted &&
                    m_progresswcancelctrlTarget.IsInvokeAccepted;
            } // get
        } // IsInvokeAccepted

        #endregion

        #region Events

        /// <summary>
        /// Raised with this control as sender and a fresh EventArgsAdv whenever the target bar
        /// raises its own Abort, so the original sender and arguments are not passed on.
        /// </summary>
        public virtual event EventHandlerAdv Abort;

        #endregion

        #region IProgressStatus Members

        /// <summary>
        /// Like every getter here, this reads the target bar only, so a value set on the source bar
        /// through IProgressStatusSource is not seen.
        /// </summary>
        public virtual Interval GetIndexInterval()
        {
            return GetIndexInterval_Do();
        } // GetIndexInterval

        /// <summary>
        /// Like the other text and number setters, this runs on the calling thread with no
        /// marshalling and sets the source bar before the target bar.
        /// </summary>
        public virtual void SetDescription(string sDescription)
        {
            SetDescription_Do(
                sDescription );
        } // SetDescription

        /// <summary>
        /// sets numeric interval of progress bar
        /// (e.g. for _refresh/recreate objects:
        /// 0 -> objects number in database)
        /// </summary>
        /// <param name="nBeginIndex">
        /// from this number we start counting.
        /// </param>
        /// <param name="nEndIndex">
        /// Count up to this number...
        /// </param>
        public virtual void SetIndexInterval(
            int nBeginIndex,
            int nEndIndex )
        {
            SetIndexInterval_Do(
                nBeginIndex,
                nEndIndex );
        } // SetIndexInterval

        public virtual void SetIndexInterval(
            Interval intervalIndex )
        {
            SetIndexInterval_Do(
                intervalIndex );
        } // SetIndexInterval

        /// <summary>
        /// sets string message which will be inserted
        /// at the body of the progress bar area
        /// </summary>
        /// <param name="sMessage"></param>
        public virtual void SetMessage(string sMessage)
        {
            SetMessage_Do(
                sMessage );
        } // SetMessage

        public virtual string GetMessage()
        {
            return GetMessage_Do();
        } // GetMessage

        public virtual Interval GetStepInterval()
        {
            return GetStepInterval_Do();
        } // GetStepInterval

        public virtual void SetCaption(string sCaption)
        {
            SetCaption_Do(
                sCaption );
        } // SetCaption

        public virtual int GetCurrentStep()
        {
            return GetCurrentStep_Do();
        } // GetCurrentStep

        public virtual void SetCurrentIndex(int nIndex)
        {
            SetCurrentIndex_Do(
                nIndex );
        } // SetCurrentIndex


        public virtual string GetCaption()
        {
            return GetCaption_Do();
        } // GetCaption

        public virtual void SetCurrentStep(int nStep)
        {
            SetCurrentStep_Do(
                nStep );
        } // SetCurrentStep

        public virtual void SetStepInterval(
            int nBeginStep,
            int nEndStep )
        {
            SetStepInterval_Do(
                nBeginStep,
                nEndStep );
        }

        public virtual void SetStepInterval(
            Interval intervalStep )
        {
            SetStepInterval_Do(
                intervalStep );
        } // SetStepInterval

        public virtual string GetDescription()
        {
            return GetDescription_Do();
        } // GetDescription

        public virtual int GetCurrentIndex()
        {
            return GetCurrentIndex_Do();
        } // GetCurrentIndex

        public virtual void SetErrorText(string text)
        {
            SetErrorText_Do( text );
        }

        public virtual void ClearErrorText()
        {
            ClearErrorText_Do();
        } // ClearErrorText

        public virtual void Init()
        {
            // Off the UI thread the work is queued with BeginInvoke and this method returns before
            // it runs; if invocation is not accepted, nothing happens at all and the bars stay
            // uninitialised.
            if ( InvokeRequired )
            {
                // it means we are after Close probably...
                if ( IsInvokeAccepted )
                {
                    BeginInvoke(
                        new Init_IProgressStatus_Invoker(
                        Init_Do ) );

                    return;
                } // if
            } // if
            else
            {
                // On the UI thread the initialisation completes before Init returns.
                Init_Do();
            } // else
        } // Init

        public virtual void Deinit()
        {
            // Same marshalling as Init: a call from another thread is queued, or dropped when
            // invocation is not accepted, in which case the handlers stay subscribed.
            if ( InvokeRequired )
            {
                // it means we are after Close probably...
                if ( IsInvokeAccepted )
                {
                    BeginInvoke(
                        new Deinit_IProgressStatus_Invoker(
                        Deinit_Do ) );

                    return;
                } // if
            } // if
            else
            {
                Deinit_Do();
            } // else
        } // Deinit

        /// <summary>
        /// Repaints the source bar first, then the target, on the calling thread.
        /// </summary>
        public virtual void RepaintProgress()
        {
            RepaintProgress_Do();
        } // RepaintProgress

        #endregion	

        #region ICommandProgress Members

        /// <summary>
        /// Only the target bar's abort state is read and written; the source bar keeps the false
        /// value the designer gave it.
        /// </summary>
        public virtual bool AbortEnable
        {
            get
            {
                return m_progresswcancelctrlTarget.AbortEnable;
            } // get
            set
            {
                m_progresswcancelctrlTarget.AbortEnable =
                    value;
            } // set
        } // AbortEnable

        [Browsable( false )]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden )]
        public virtual
            IProgressHelper ProgressImageHelper
        {
            get
            {
                return m_progresswcancelctrlTarget.
                    ProgressImageHelper;
            } // get

            set
            {
                m_progresswcancelctrlTarget.ProgressImageHelper =
                    value;
            } // set
        } // ProgressImageHelper

        #endregion

        #region IDrawer Members

        public int AddProgress()
        {
           throw new Exception(
               "The method or operation is not implemented.");
        } // AddProgress


        #endregion

        #region IButtonControl Members

        /// <summary>
        /// The IButtonControl members all forward to the target bar; the source bar takes no part
        /// in them.
        /// </summary>
        public virtual DialogResult DialogResult
        {
            get
            {
                return m_progresswcancelctrlTarget.
                    DialogResult;
            } // get
            set
            {
                m_progresswcancelctrlTarget.DialogResult =
                    value;
            } // set
        } // DialogResult

        /// <summary>
        /// Writes IsDefault only when it differs from the target bar's current value, so repeated
        /// notifications with the same value leave the target untouched.
        /// </summary>
        public virtual void NotifyDefault(bool value)
        {
            if ( m_progresswcancelctrlTarget.IsDefault != value )
            {
                m_progresswcancelctrlTarget.IsDefault = 
                    value;
            } // if
        } // NotifyDefault

        public virtual void PerformClick()
        {
            m_progresswcancelctrlTarget.PerformClick();
        } // PerformClick

        public virtual bool IsDefault
        {
            get
            {
                return m_progresswcancelctrlTarget.IsDefault;
            } // get
            set
            {
                m_progresswcancelctrlTarget.IsDefault =
                    value;
            } // set

        } // IsDefault

        /// <summary>
        /// Toggles only the target bar's cancel button; the source bar keeps the hidden setting
        /// from the designer.
        /// </summary>
        public virtual bool CancelButtonVisible
        {
            get
            {
                return m_progresswcancelctrlTarget.
                    CancelButtonVisible;
            } // get
            set
            {
                m_progresswcancelctrlTarget.
                    CancelButtonVisible = value;
            } // set
        } // CancelButtonVisible

        #endregion

        #region Overriden methods

        /// <summary>
        /// Subscribes OnAbort to the target once the control loads. OnLoad and Init_Do each
        /// replace the subscription rather than add a second one, whichever runs first, so one
        /// cancel raises Abort once. Deinit_Do removes it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            m_progresswcancelctrlTarget.Abort -=
                new EventHandlerAdv(
                OnAbort);

            m_progresswcancelctrlTarget.Abort +=
                new EventHandlerAdv(
                OnAbort);
        } // OnLoad

        #endregion

        #region Event handlers

        /// <summary>
        /// The null check skips raising when nobody has subscribed; the incoming sender and
        /// arguments are replaced rather than forwarded.
        /// </summary>
        protected virtual void OnAbort(
            object sender,
            EventArgsAdv e)
        {
            if( Abort != null )
            {
                Abort(this, new EventArgsAdv());
            } // if
        } // OnAbort

        #endregion

        #region Implementation

        #region Component Designer generated code

        private void InitializeComponentOwn()
        {
            ResizeForm();
        } // InitializeComponentOwn

        /// <summary>
        /// Hooked only to the target bar's SizeChanged, so resizing the source bar does not
        /// recompute this control's size.
        /// </summary>
        private void progressExCtrl_SizeChanged(
            object sender,
            EventArgs e)
        {
            ResizeForm();
        } // progressExCtrl_SizeChanged

        /// <summary>
        /// Width follows the target bar and height is the sum of both bars; with the designer sizes
        /// that gives 392 by 64 + 88 = 152.
        /// </summary>
        private void ResizeForm()
        {
            this.ClientSize = new System.Drawing.Size(
                m_progresswcancelctrlTarget.Width, 
                m_progresswcancelctrlSource.Height + 
                m_progresswcancelctrlTarget.Height);
        } // ResizeForm

        #endregion

        /// <summary>
        /// Runs when the target bar raises ViewDetail while Init_Do's subscription is live, and
        /// moves both bars to step 1 through the mirrored public setter.
        /// </summary>
        private void progressExCtrl_OnViewDetail(
            object sender,
            EventArgsAdv e)
        {
            SetCurrentStep( 1 );
        } // progressExCtrl_OnViewDetail

        #region IProgressStatus Members Do

        private Interval GetIndexInterval_Do()
        {
            return m_progresswcancelctrlTarget.GetIndexInterval();
        } // GetIndexInterval_Do

        /// <summary>
        /// Both bars get the same description, source first; GetDescription later reads it back
        /// from the target only.
        /// </summary>
        private void SetDescription_Do(string sDescription)
        {
            m_progresswcancelctrlSource.
                SetDescription(sDescription);

            m_progresswcancelctrlTarget.
                SetDescription(sDescription);
        } // SetDescription_Do

        /// <summary>
        /// sets numeric interval of progress bar
        /// (e.g. for _refresh/recreate objects:
        /// 0 -> objects number in database)
        /// </summary>
        /// <param name="nBeginIndex">
        /// from this number we start counting.
        /// </param>
        /// <param name="nEndIndex">
        /// Count up to this number...
        /// </param>
        private void SetIndexInterval_Do(
            int nBeginIndex,
            int nEndIndex)
        {
            // The source bar is set before the target bar, so if the source call throws, the
            // target keeps its old interval.
            m_progresswcancelctrlSource.SetIndexInterval(
                nBeginIndex,
                nEndIndex);

            m_progresswcancelctrlTarget.SetIndexInterval(
                nBeginIndex, 
                nEndIndex);
        } // SetIndexInterval_Do

        private void SetIndexInterval_Do(
            Interval intervalIndex)
        {
            m_progresswcancelctrlSource.SetIndexInterval(
                intervalIndex);

            m_progresswcancelctrlTarget.SetIndexInterval(
                intervalIndex);
        } // SetIndexInterval_Do

        /// <summary>
        /// sets string message which will be inserted
        /// at the body of the progress bar area
        /// </summary>
        /// <param name="sMessage"></param>
        private void SetMessage_Do(string sMessage)
        {
            m_progresswcancelctrlSource.
                SetMessage(sMessage);

            m_progresswcancelctrlTarget.
                SetMessage(sMessage);
        } // SetMessage_Do

        private string GetMessage_Do()
        {
            return m_progresswcancelctrlTarget.
                GetMessage();
        } // GetMessage_Do

        private Interval GetStepInterval_Do()
        {
            return m_progresswcancelctrlTarget.
                GetStepInterval();
        } // GetStepInterval_Do

        private void SetCaption_Do(string sCaption)
        {
            m_progresswcancelctrlSource.
               SetCaption(sCaption);

            m_progresswcancelctrlTarget.
                SetCaption(sCaption);
        } // SetCaption_Do

        private int GetCurrentStep_Do()
        {
            return m_progresswcancelctrlTarget.
                GetCurrentStep();
        } // GetCurrentStep_Do

        private void SetCurrentIndex_Do(int nIndex)
        {
            m_progresswcancelctrlSource.SetCurrentIndex(
                nIndex);

            m_progresswcancelctrlTarget.SetCurrentIndex(
                nIndex);
        } // SetCurrentIndex_Do

        private string GetCaption_Do()
        {
            return m_progresswcancelctrlTarget.
                GetCaption();
        } // GetCaption_Do

        private void SetCurrentStep_Do(int nStep)
        {
            m_progresswcancelctrlSource.SetCurrentStep(
                nStep);

            m_progresswcancelctrlTarget.SetCurrentStep(
                nStep);
        } // SetCurrentStep_Do

        private void SetStepInterval_Do(
            int nBeginStep,
            int nEndStep)
        {
            m_progresswcancelctrlSource.SetStepInterval(
                nBeginStep,
                nEndStep);

            m_progresswcancelctrlTarget.SetStepInterval(
                nBeginStep,
                nEndStep);
        } // SetStepInterval_Do

        private void SetStepInterval_Do(
            Interval intervalStep)
        {
            m_progresswcancelctrlSource.SetStepInterval(
                intervalStep);

            m_progresswcancelctrlTarget.SetStepInterval(
                intervalStep);
        } // SetStepInterval_Do

        private string GetDescription_Do()
        {
            return m_progresswcancelctrlTarget.
                GetDescription();
        } // GetDescription_Do

        private int GetCurrentIndex_Do()
        {
            return m_progresswcancelctrlTarget.
                GetCurrentIndex();
        } // GetCurrentIndex_Do

        /// <summary>
        /// Error text goes to the target bar only; the source bar is given no error text here.
        /// </summary>
        private void SetErrorText_Do(string text)
        {
            m_progresswcancelctrlTarget.SetErrorText( 
                text );
        } // SetErrorText_Do

        /// <summary>
        /// Clears only the target bar, matching SetErrorText_Do.
        /// </summary>
        private void ClearErrorText_Do()
        {
            m_progresswcancelctrlTarget.ClearErrorText();
        } // ClearErrorText_Do

        /// <summary>
        /// Must run on the UI thread. Each call adds another ViewDetail subscription, so
        /// an Init without a matching Deinit makes that handler fire more than once.
        /// </summary>
        private void Init_Do()
        {
            // Initialises the source bar before the target, the reverse of the teardown order in
            // Deinit_Do.
            m_progresswcancelctrlSource.Init();

            m_progresswcancelctrlTarget.Init();

            m_progresswcancelctrlTarget.Abort -=
                new EventHandlerAdv(
                OnAbort);

            m_progresswcancelctrlTarget.Abort +=
                new EventHandlerAdv(
                OnAbort);

            m_progresswcancelctrlTarget.ViewDetail +=
                new EventHandlerAdv(
                      progressExCtrl_OnViewDetail);
        } // Init_Do

        /// <summary>
        /// Detaches ViewDetail and Abort before deinitialising the bars, target first and then
        /// source. After this a cancel on the target no longer raises Abort until OnLoad or Init_Do
        /// subscribes again.
        /// </summary>
        private void Deinit_Do()
        {
            m_progresswcancelctrlTarget.ViewDetail -=
                new EventHandlerAdv(
                progressExCtrl_OnViewDetail);
            
            m_progresswcancelctrlTarget.Abort -=
                new EventHandlerAdv(
                OnAbort);

            m_progresswcancelctrlTarget.Deinit();

            m_progresswcancelctrlSource.Deinit();
        } // Deinit_Do

        private void RepaintProgress_Do()
        {
            m_progresswcancelctrlSource.RepaintProgress();

            m_progresswcancelctrlTarget.RepaintProgress();
        } // RepaintProgress_Do

        #endregion

        #endregion
    } // DoubleProgressCtrl

} // DorleRia.General.UI
