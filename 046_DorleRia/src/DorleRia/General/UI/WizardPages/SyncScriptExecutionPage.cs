/*
 * Runs a script through its own commander and shows the progress on a marquee bar and a label.
 * StartScriptExecution resets the step and sends the script. Start and executing notifications
 * from the commander are queued onto the control's thread with BeginInvoke and update the current
 * step. The stop notification records the result text or exception, raises AutoForwardCompleted,
 * clears the processing flag and refreshes the wizard states.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Windows.UI;
using DorleRia.General.UI.Properties;

namespace DorleRia.General.UI.WizardPages
{
    public class SyncScriptExecutionPage : WizardBaseSC, ICNSInstantiated
    {
        #region Resources
        /// <summary>
        /// Format for lblStep, with CurrentStep and StepCount as its two arguments.
        /// </summary>
        public static readonly string resSchema_UI_RowsProcessed = Resources.Schema_UI_RowsProcessed;
        #endregion Resources

        #region Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Label lbl_Autoforward;
        private MarqueeProgressBarControl pbFillRootNode;
        private Label lblProgress;
        private Label lblStep;
        private Label lblServerAndDatabase;
        private CNSCommander cnscmder;

        /// <summary>
        /// These state fields and the exception and text fields below are written by OnCmdStop when
        /// the script command ends.
        /// </summary>
        private bool m_bScriptIsExecutingNow;
        private bool m_bScriptBeenExecuted;
        private string m_ExecutedReturnText = string.Empty;
        private Exception m_ExceptionResult;
        private object m_oEnvironment;
        #endregion Variables

        #region Events & deletates
        public event EventHandler AutoForwardCompleted;
        #endregion

        #region Constructor & Dispose
        public SyncScriptExecutionPage(CNSParameters link)
            : base(link)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // All three commander handlers hooked here are unhooked in Dispose.
            cnscmder.CmdStop += OnCmdStop;

            // Events from CNSCommander
            cnscmder.CmdStart += cnsmcmder_CmdStart;
            cnscmder.CmdExecuting += cnsmcmder_CmdExecuting;

            TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.direct.bmp");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                cnscmder.CmdStop -= OnCmdStop;
                cnscmder.CmdStart -= cnsmcmder_CmdStart;
                cnscmder.CmdExecuting -= cnsmcmder_CmdExecuting;

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion Constructor & Dispose

        #region Private methods
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_Autoforward = new System.Windows.Forms.Label();
            this.pbFillRootNode = new MarqueeProgressBarControl();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblStep = new System.Windows.Forms.Label();
            this.lblServerAndDatabase = new System.Windows.Forms.Label();
            this.cnscmder = new CNSCommander();
            ((System.ComponentModel.ISupportInitialize) (this.pbFillRootNode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_Autoforward
            // 
            this.lbl_Autoforward.Location = new System.Drawing.Point(16, 112);
            this.lbl_Autoforward.Name = "lbl_Autoforward";
            this.lbl_Autoforward.Size = new System.Drawing.Size(424, 13);
            this.lbl_Autoforward.TabIndex = 12;
            this.lbl_Autoforward.Text = "Auto forward in {0} seconds.";
            // 
            // pbFillRootNode
            // 
            this.pbFillRootNode.Location = new System.Drawing.Point(72, 88);
            this.pbFillRootNode.Name = "pbFillRootNode";
            this.pbFillRootNode.Size = new System.Drawing.Size(368, 16);
            this.pbFillRootNode.TabIndex = 11;
            this.pbFillRootNode.TabStop = false;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(16, 88);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(56, 13);
            this.lblProgress.TabIndex = 10;
            this.lblProgress.Text = "Progress:";
            // 
            // lblStep
            // 
            this.lblStep.Location = new System.Drawing.Point(16, 56);
            this.lblStep.Name = "lblStep";
            this.lblStep.Size = new System.Drawing.Size(424, 13);
            this.lblStep.TabIndex = 9;
            this.lblStep.Text = "Rows processed {0} of {1}.";
            // 
            // lblServerAndDatabase
            // 
            this.lblServerAndDatabase.Location = new System.Drawing.Point(16, 24);
            this.lblServerAndDatabase.Name = "lblServerAndDatabase";
            this.lblServerAndDatabase.Size = new System.Drawing.Size(424, 13);
            this.lblServerAndDatabase.TabIndex = 8;
            this.lblServerAndDatabase.Text = "Scripting in progress. Script execution might take a few minutes.";
            // 
            // cnscmder
            // 
            this.cnscmder.Location = new System.Drawing.Point(400, 168);
            this.cnscmder.Name = "cnscmder";
            this.cnscmder.Size = new System.Drawing.Size(75, 23);
            this.cnscmder.TabIndex = 13;
            this.cnscmder.Text = "cnsmCommander1";
            this.Controls.Add(this.cnscmder);
            // 
            // SyncScriptExecutionPage
            // 
            this.Controls.Add(this.lbl_Autoforward);
            this.Controls.Add(this.pbFillRootNode);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblStep);
            this.Controls.Add(this.lblServerAndDatabase);
            this.Name = "SyncScriptExecutionPage";
            this.Size = new System.Drawing.Size(496, 200);
            ((System.ComponentModel.ISupportInitialize) (this.pbFillRootNode.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        // Delegated methods
        public void DoAfterTimer()
        {
            // Send an event the the AutoForwardEvent
            if (AutoForwardCompleted != null)
                AutoForwardCompleted(this, EventArgs.Empty);
        }

        public override void Init()
        {
            base.Init();
            SetInstance(LinkParameters.InstanceEnvironment);
            // The auto-forward label is hidden on every Init and is not shown again anywhere in
            // this class.
            lbl_Autoforward.Visible = false;
            StepCount = 1;
            ICNSCommander cmder = GetCurrentCommander();
            cmder.SetCurrentCmdManager(true);
        }

        public void TryToStopScriptExecution()
        {
        }

        public void AbortScriptExecution()
        {
            cnscmder.CancelCurrentCommand();
        }
        #endregion Private methods
        #region Public methods
        public void StartScriptExecution(bool direction, ICNSScript script)
        {
            // Setting CurrentStep to 0 updates the bar and the label and raises OnChanged before
            // the command is sent.
            CurrentStep = 0;
            // The outcome is handled in OnCmdStop, not here.
            cnscmder.ExecuteScript(direction, script, LogicalCommandArgs.Empty);
            OnChanged(new WizardControlEventArgs(this));
        }

        private ICNSCommander GetCurrentCommander()
        {
            return cnscmder;
        }

        #region Events OnBeginStep & OnEndStep
        /// <summary>
        /// Handles only CNSCmdExecuteScript and its subclasses. Index 2 of the parameters carries
        /// the returned text on success.
        /// </summary>
        private void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params Object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdExecuteScript) || typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript)))
            {
                Debug.Assert(oParams.Length >= 3);

                // Both flags are set whatever the outcome.
                ScriptBeenExecuted = true;
                ScriptIsExecutingNow = false;
                // On success the bar goes to 1, any earlier exception is cleared and the text is
                // stored. On failure the earlier text stays, and ExceptionResult changes only when
                // the failure carries an exception.
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    CurrentStep = 1;
                    ExceptionResult = null;
                    ExecutedReturnText = (string)oParams[2];
                }
                else if (e.ErrorException != null)
                {
                    ExceptionResult = e.ErrorException;
                }
                
                // AutoForwardCompleted fires for every outcome, before the processing flag is
                // cleared.
                DoAfterTimer();

                LinkParameters.State.Processing = false;
                LinkParameters.RaiseRefreshStates();
 
            }
        }
        private void cnsmcmder_CmdStart(Type typeCmd, CommandStartEventArgs e, params Object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdExecuteScript) || typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript)))
            {
                ICommandProgress Sender = e.Progress;
                EventArgsAdv args = new EventArgsAdv(Sender);
                
                // BeginInvoke queues RefreshProgress on the control's thread without waiting for
                // it, which needs the control's window handle to exist.
                BeginInvoke(new EventHandlerAdv(RefreshProgress), 
                    new object[] {this, args});
            }
        }

        private void cnsmcmder_CmdExecuting(Type typeCmd, CommandExecutingEventArgs e, params Object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdExecuteScript) || typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript)))
            {
                ICommandProgress Sender = e.Progress;
                EventArgsAdv args = new EventArgsAdv(Sender);
                BeginInvoke(new EventHandlerAdv(RefreshProgress),
                    new object[] { this, args });
            }
        }

        /// <summary>
        /// Copies the progress interval to the page. For example, Current 5 and End 20 send 20 to
        /// StepCount and set the bar to 5.
        /// </summary>
        private void RefreshProgress(object sender, EventArgsAdv e)
        {
            object tag = e.Tag;
            if (tag != null)
            {
                var localArgs = tag as ICommandProgress;
                Interval iInterval = localArgs.GetIndexInterval();
                StepCount = iInterval.End;
                CurrentStep = iInterval.Current;
            }
        }
        #endregion
        #endregion Public methods

        #region Props
        public int StepCount
        {
            // Always reads 0 and ignores assignments, so the step label is always formatted with 0
            // as its second argument.
            get { return 0; } set { }
        }
        public int CurrentStep
        {
            // The cast expects the bar to hold an int, which the setter always supplies.
            get { return (int)pbFillRootNode.EditValue; }
            set
            {
                pbFillRootNode.EditValue = value;
                // CurrentStep is read back from the bar after it has been stored.
                lblStep.Text = string.Format(resSchema_UI_RowsProcessed, CurrentStep, StepCount);

                // Raised on every step change, including each progress refresh.
                OnChanged(new WizardControlEventArgs(this)); 
            }
        }

        public Exception ExceptionResult
        {
            get
            {
                return m_ExceptionResult;
            }
            set
            {
                m_ExceptionResult = value;
            }
        }

        public string ExecutedReturnText
        {
            get { return m_ExecutedReturnText; }
            set { m_ExecutedReturnText = value; }
        }
        #endregion Props

        #region Validate

        public override bool IsValid()
        {
            // Returns false whatever state the page is in.
            return false;
        }

        public bool ScriptBeenExecuted
        {
            get { return m_bScriptBeenExecuted; }
            set { m_bScriptBeenExecuted = value; }
        }

        public bool ScriptIsExecutingNow
        {
            get { return m_bScriptIsExecutingNow; }
            set { m_bScriptIsExecutingNow = value; }
        }
        #endregion Validate

        #region ICNSInstantiated Members

        public void SetInstance(object oEnvironment)
        {
            m_oEnvironment = oEnvironment;
        }

        public object GetInstance()
        {
            return m_oEnvironment;
        }

        #endregion
    }
}
