/*
 * A fixed dialog that hosts a ProgressExControl and implements IProgressCallbackEx, so that a
 * worker thread can drive it. Most public calls first check that no abort is pending and that the
 * window handle exists, then use Invoke to run a private Do* method on the UI thread. Begin and
 * SetRange also block on initEvent, which OnLoad or DoBegin sets, so calls made before the form
 * loads wait for it. Closing with DialogResult.Cancel sets abortEvent and raises CancelAction. End
 * sets DialogResult to OK.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.Properties;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.Progress
{
    public partial class FormProgressEx : BaseForm, IProgressCallbackEx
    {
        #region Some constants

        /// <summary>
        /// Localized title that replaces the form caption once an error text arrives.
        /// </summary>
        public static readonly string res_FormProgressEx_ErrorText	=  Resources.FormProgressEx_ErrorText; // "Error:";

        #endregion

        #region Private declarations

        /// <summary>
        /// Starts unsignalled; OnLoad or DoBegin sets it. Dispose closes it and sets it to null,
        /// after which WaitForInit returns false.
        /// </summary>
        private System.Threading.ManualResetEvent initEvent = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Set by AbortWork when the user cancels, reset on load and on Begin, and polled by
        /// IsAborting.
        /// </summary>
        private System.Threading.ManualResetEvent abortEvent = new System.Threading.ManualResetEvent(false);

		System.Windows.Forms.Control m_InvokedControl;
        #endregion

        #region Callbacks

        /// <summary>
        /// Each delegate matches the signature of a Do* method so it can be passed to
        /// Control.Invoke with a boxed argument array.
        /// </summary>
        public delegate void DeterminedInvoker(bool determined);
        public delegate int  GetCurrentPosition();
        public delegate void IncrementInvoker(int val);
        public delegate void RangeInvoker(int minimum, int maximum);
        public delegate void StepToInvoker(int val);
        public delegate void SetTextInvoker(string text, int param);
        public delegate void SetIconInvoker(int nIconId, int param);

        #endregion
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormProgressEx"/> class.
        /// </summary>
        public FormProgressEx()
          : base()
        {
          InitializeComponent();
          
            // Sizes the client area to the hosted control's designer size straight away.
            MyInitializeComponents();
        }

        #endregion

        #region some private methods

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="FormProgressEx"/> is reclaimed by garbage collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Closes initEvent and sets it to null. WaitForInit copies the field to a local and
            // catches ObjectDisposedException, so a wait racing with disposal returns false
            // instead of throwing.
            if (disposing)
            {
                if (null != initEvent)
                {
                    initEvent.Close();
                    initEvent = null;
                }

                if (null != components)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ProgressExControl progressExCtrl;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
           this.progressExCtrl = new ProgressExControl();
           this.SuspendLayout();
           // 
           // progressExCtrl
           // 
           this.progressExCtrl.Dock = System.Windows.Forms.DockStyle.Top;
           this.progressExCtrl.IsDetermined = true;
           this.progressExCtrl.Location = new System.Drawing.Point(0, 0);
           this.progressExCtrl.Name = "progressExCtrl";
           this.progressExCtrl.OpenMessageWindow = false;
           this.progressExCtrl.Size = new System.Drawing.Size(392, 90);
           this.progressExCtrl.TabIndex = 0;
           this.progressExCtrl.ViewDetailVisible = false;
           this.progressExCtrl.SizeChanged += new System.EventHandler(this.progressExCtrl_SizeChanged);
           // 
           // FormProgressEx
           // 
           this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
           this.ClientSize = new System.Drawing.Size(392, 88);
           this.Controls.Add(this.progressExCtrl);
           this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
           this.MaximizeBox = false;
           this.MinimizeBox = false;
           this.Name = "FormProgressEx";
           this.ShowInTaskbar = false;
           this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
           this.Text = "Gathering information...";
           this.ResumeLayout(false);
        }

        #endregion
        #region Form control event handler

        /// <summary>
        /// Keeps the client area equal to the control whenever its size changes.
        /// </summary>
        private void progressExCtrl_SizeChanged(object sender, EventArgs e)
        {
            ResizeForm();
        }

        #endregion

        #region some private methods
        private void MyInitializeComponents()
        {
            ResizeForm();
        }

        private void ResizeForm()
        {
            this.ClientSize = progressExCtrl.Size;
        }

        #endregion
        #region Begin invokations


        /// <summary>
        /// Blocks the caller until the form is loaded. It then runs DoBegin on the UI thread, and
        /// Invoke waits for that to finish.
        /// </summary>
        public void Begin(int minimum, int maximum)
        {
            if (!WaitForInit())
                return;

            // Once an abort is pending or the handle is missing, the call is dropped, not queued.
            if (!IsAborting && Accepted())
            {
                RangeInvoker doBegin = new RangeInvoker(DoBegin);
                this.Invoke(doBegin, new object[] { minimum, maximum });
            }
        }

        public void Begin()
        {
            if (!WaitForInit())
                return;

            if (!IsAborting && Accepted())
            {
                MethodInvoker doBegin = new MethodInvoker(DoBegin);
                this.Invoke(doBegin);
            }
        }
        #endregion

        #region range changing
        public void SetRange(int minimum, int maximum)
        {
            if (!WaitForInit())
                return;

            if (!IsAborting && Accepted())
            {
                RangeInvoker doSetRange = new RangeInvoker(DoSetRange);
                this.Invoke(doSetRange, new object[] { minimum, maximum });
            }
        }

        /// <summary>
        /// Unlike Begin and SetRange, this does not wait for init. Text sent before the form has a
        /// handle fails Accepted and is lost.
        /// </summary>
        public void SetText(string text)
        {
            if (!IsAborting && Accepted())
            {
                SetTextInvoker doSetText = new SetTextInvoker(DoSetText);
                this.Invoke(doSetText, new object[] { text, 0 });
            }
        }

        public void Increment(int val)
        {
            if (!IsAborting && Accepted())
            {
                IncrementInvoker doIncrement = new IncrementInvoker(DoIncrement);
                this.Invoke(doIncrement, new object[] { val });
            }
        }

        public void Determine(bool val)
        {
            if (!IsAborting && Accepted())
            {
                DeterminedInvoker doDetermine = new DeterminedInvoker(DoDetermine);
                this.Invoke(doDetermine, new object[] { val });
            }
        }

        public void StepTo(int val)
        {
            if (!IsAborting && Accepted())
            {
                StepToInvoker doStepTo = new StepToInvoker(DoStepTo);
                this.Invoke(doStepTo, new object[] { val });
            }
        }

        /// <summary>
        /// The getter reads on the UI thread and returns 0 when aborting, when there is no handle,
        /// or in indeterminate mode. The setter is StepTo.
        /// </summary>
        public int Position
        {
            get
            {
                if (!IsAborting && Accepted())
                {
                    GetCurrentPosition ourDelegate = new GetCurrentPosition(this.CurrentPosition);
                    return (int)this.Invoke(ourDelegate);
                }
                return 0;
            }
            set
            {
                StepTo(value);
            }
        }

        /// <summary>
        /// WaitOne with a zero timeout polls without blocking, and the null check covers a missing
        /// event.
        /// </summary>
        public bool IsAborting
        {
            get
            {
                return null != abortEvent && abortEvent.WaitOne(0, false);
            }
        }
        #endregion
        #region

        /// <summary>
        /// Runs DoEnd on the UI thread. Because the result is OK, OnClosing does not abort.
        /// </summary>
        public void End()
        {
            if (this.InvokeRequired) 
            {
                MethodInvoker doEnd = new MethodInvoker(DoEnd);
                this.Invoke(doEnd);
            }
            else this.DoEnd();
        }

        #endregion

        /// <summary>
        /// Checks only Accepted, so the header still updates after an abort. Parameter 1 selects
        /// the header label.
        /// </summary>
        public void SetMainText(string text)
        {
            if (this.Accepted())
            {
                SetTextInvoker doSetMainText = new SetTextInvoker(DoSetText);
                this.Invoke(doSetMainText, new object[] { text, 1 });
            }
        }


        /// <summary>
        /// Copies the field to a local so that Dispose setting it to null cannot cause a null
        /// dereference mid-call. It waits with no timeout.
        /// </summary>
        private bool WaitForInit()
        {
            System.Threading.ManualResetEvent init = initEvent;
            if (null == init)
                return false;
            try
            {
                init.WaitOne();
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            return true;
        }

        private bool Accepted()
        {
            // The form must exist, must not be tearing down and must have a window, so that Invoke
            // has a target.
            return this.Created && !this.Disposing && this.IsHandleCreated && this.Handle != IntPtr.Zero;
        }

        /// <summary>
        /// Parameter 2 appends to the existing error text instead of replacing it.
        /// </summary>
        public void SetErrorText(string text)
        {
            if (this.Accepted())
            {
                SetTextInvoker doSetErrorText = new SetTextInvoker(DoSetText);
                this.Invoke(doSetErrorText, new object[] { text, 2 });
            }
        }

        public void SetIconId(int nIconId)
        {
            if (this.Accepted())
            {
                SetIconInvoker doSetIcoId = new SetIconInvoker(DoSetIcoId);
                this.Invoke(doSetIcoId, new object[] { nIconId, 0 });
            }
        }
        #region invoke support methods

        /// <summary>
        /// param selects the target: 0 is the message label, 1 is the header, 2 is the error
        /// details plus a new window title. Any other value does nothing.
        /// </summary>
        private void DoSetText(string text, int param)
        {
            switch (param)
            {
                case 0: 
                    progressExCtrl.label_message.Text = text; 
                    break;
                case 1: 
                    progressExCtrl.labelHeader.Text = text; 
                    break;
                case 2:
                    progressExCtrl.ErrMessage += text;
                    progressExCtrl.ViewDetailVisible = true;
                    this.Text = res_FormProgressEx_ErrorText;
                    break;
                default: return;
            }
        }

        /// <summary>
        /// Out-of-range ids fall back to image 0. With 3 images, an id of 5 or -1 shows image 0.
        /// </summary>
        private void DoSetIcoId(int id, int param)
        {
            if (id < 0 || id >= progressExCtrl.LogoImages.Images.Count)
                id = 0;
            
            progressExCtrl.pictureBox_logo.BackgroundImage = progressExCtrl.LogoImages.Images[id];
        }

        private void DoIncrement(int val)
        {
            progressExCtrl.ProgressDeterm.Increment(val);
        }

        /// <summary>
        /// Assigns only when the mode actually changes.
        /// </summary>
        private void DoDetermine(bool val)
        {
            if (progressExCtrl.IsDetermined != val)
                progressExCtrl.IsDetermined = val;
        }

        private void DoStepTo(int val)
        {
            progressExCtrl.ProgressDeterm.Position = val;
        }

        private int CurrentPosition()
        {
            if (progressExCtrl.IsDetermined)
                return progressExCtrl.ProgressDeterm.Position;

            return 0;
        }

        /// <summary>
        /// The order matters: DoBegin clears the abort, DoSetRange moves the position to minimum,
        /// then the bar switches to determinate. Begin(0, 200) leaves a bar of 0..200 at 0 with
        /// step 1.
        /// </summary>
        private void DoBegin(int minimum, int maximum)
        {
            DoBegin();
            DoSetRange(minimum, maximum);
            progressExCtrl.IsDetermined = true;
        }

        /// <summary>
        /// Also sets initEvent and clears abortEvent, and enables the cancel button and control box
        /// so the user can cancel.
        /// </summary>
        private void DoBegin()
        {
            initEvent.Set();
            abortEvent.Reset();

            progressExCtrl.btn_cancel.Enabled = true;
            this.ControlBox = true;
        }

        private void DoSetRange(int minimum, int maximum)
        {
            progressExCtrl.ProgressDeterm.Properties.Minimum = minimum;
            progressExCtrl.ProgressDeterm.Properties.Maximum = maximum;
            progressExCtrl.ProgressDeterm.Position = minimum;
            progressExCtrl.ProgressDeterm.Properties.Step = 1;
        }

        private void DoEnd()
        {
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// After the base load, releases any Begin or SetRange calls waiting on initEvent and
        /// clears any earlier abort.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            initEvent.Set();
            abortEvent.Reset();
        }

        #endregion
        
        #region Public properties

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
        /// <summary>
        /// Sets abortEvent first, so IsAborting is already true when CancelAction handlers run.
        /// </summary>
        private void AbortWork()
        {
            abortEvent.Set();
            RaiseCancelAction();
        }
        #region -- IProgressCallbackEx Members --
        public event EventHandlerAdv CancelAction;

        /// <summary>
        /// Only a Cancel result aborts. Closing through End, which gives OK, raises no
        /// CancelAction.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.Cancel)
                this.AbortWork();

            base.OnClosing(e);
        }

        private void RaiseCancelAction()
        {
            if ( CancelAction != null)
                CancelAction( this, new EventArgsAdv());
        }

        /// <summary>
        /// Stores whatever reference callers assign. The methods in this class drive
        /// progressExCtrl, not this one.
        /// </summary>
        ProgressExControl m_ProgressControl;
        public ProgressExControl ProgressControl
        {
            get { return m_ProgressControl; }
            set
            {
                if (m_ProgressControl != value)
                {
                    m_ProgressControl = value;
                }
            }
        }

        /// <summary>
        /// Calls Refresh without marshalling, so it must be called on the UI thread.
        /// </summary>
        public void RepaintProgress()
        {
            progressExCtrl.Refresh();
        }
        #endregion
    }
}
