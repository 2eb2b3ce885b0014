/*
 * Runs a tree synchronization script generation on a commander control and shows its progress on
 * this wizard page. StartScriptGeneration clears the script and the step counter and then asks the
 * commander for the script. The commander's start and executing events pass progress to the UI
 * thread through RefreshProgress, which moves the progress bar through StepCount and CurrentStep.
 * When the command stops successfully, the reformatted script is stored and AutoForwardCompleted
 * is raised, and on every matching stop the shared processing state is cleared. The progress bar's
 * Maximum and EditValue are the only storage for the step values, and IsValid reads them back.
 */
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.General.UI.WizardPages
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using DorleRia.General.SysInterfaces;
	using DorleRia.Schema.Common;
	using Quest.Windows.UI;
	using DorleRia.Schema.Common.Pl;
	using DorleRia.Schema.Common.PlInterfaces;
	using EventHandlerAdv = DorleRia.General.SysInterfaces.EventHandlerAdv;
	using EventArgsAdv = DorleRia.General.SysInterfaces.EventArgsAdv;
	using DevExpress.XtraEditors;

	/// <summary>
	/// Summary description for SyncGenerationScriptPage.
	/// </summary>
	public class SyncGenerationScriptPage : WizardBaseSC, ICNSInstantiated
	{
        /// <summary>
        /// Format string for the step label, which receives the current step as {0} and the step
        /// count as {1}; it replaces the designer text of lblStep on the first step update.
        /// </summary>
        public static readonly string resSchema_UI_RowsProcessed = DorleRia.General.UI.Properties.Resources.Schema_UI_RowsProcessed;
		private Label lblServerAndDatabase;
		private Label lblStep;
		private System.ComponentModel.IContainer components;
		private Label lbl_Autoforward;
		private ProgressBarControl pbGenerateScript;
	    private Label lblProgress;
        private string m_ScriptText;
        /// <summary>
        /// Set by Init from LinkParameters.InstanceEnvironment and returned unchanged by
        /// GetInstance.
        /// </summary>
        public object m_oEnvironment;
        private CNSCommander cnscmder;
        public SyncGenerationScriptPage(CNSParameters link):base(link)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The three handlers are attached once per instance here and detached in Dispose with
            // new delegates, which still works because delegate removal matches by target and
            // method.
            cnscmder.CmdStop += new CmdStopEventHandler(OnCmdStop);
            cnscmder.CmdStart += new CmdStartEventHandler(cnsmcmder_CmdStart);
            cnscmder.CmdExecuting += new CmdExecutingEventHandler(cnsmcmder_CmdExecuting);
            TopBanner = DorleRia.General.Sys.BitmapGetter.GetImage("DorleRia.General.UI.Images.progress.gif");
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                cnscmder.CmdStop -= new CmdStopEventHandler(OnCmdStop);
                cnscmder.CmdStart -= new CmdStartEventHandler(cnsmcmder_CmdStart);
                cnscmder.CmdExecuting -= new CmdExecutingEventHandler(cnsmcmder_CmdExecuting);
                if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			this.lblServerAndDatabase = new System.Windows.Forms.Label();
			this.lblStep = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.pbGenerateScript = new DevExpress.XtraEditors.ProgressBarControl();
			this.lbl_Autoforward = new System.Windows.Forms.Label();
			this.cnscmder = new DorleRia.Schema.Common.Pl.CNSCommander();
			((System.ComponentModel.ISupportInitialize)(this.pbGenerateScript.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblServerAndDatabase
			// 
			this.lblServerAndDatabase.Location = new System.Drawing.Point(16, 24);
			this.lblServerAndDatabase.Name = "lblServerAndDatabase";
			this.lblServerAndDatabase.Size = new System.Drawing.Size(424, 13);
			this.lblServerAndDatabase.TabIndex = 0;
			this.lblServerAndDatabase.Text = "Scripting in progress. Script generation might take a few minutes.";
			// 
			// lblStep
			// 
			this.lblStep.Location = new System.Drawing.Point(16, 52);
			this.lblStep.Name = "lblStep";
			this.lblStep.Size = new System.Drawing.Size(424, 13);
			this.lblStep.TabIndex = 4;
			this.lblStep.Text = "Percent completed {0} of {1}.";
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(16, 84);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(56, 13);
			this.lblProgress.TabIndex = 5;
			this.lblProgress.Text = "Progress:";
			// 
			// pbGenerateScript
			// 
			this.pbGenerateScript.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pbGenerateScript.Location = new System.Drawing.Point(72, 84);
			this.pbGenerateScript.Name = "pbGenerateScript";
			this.pbGenerateScript.Properties.Maximum = 60;
			this.pbGenerateScript.Size = new System.Drawing.Size(422, 16);
			this.pbGenerateScript.TabIndex = 6;
			// 
			// lbl_Autoforward
			// 
			this.lbl_Autoforward.Location = new System.Drawing.Point(16, 113);
			this.lbl_Autoforward.Name = "lbl_Autoforward";
			this.lbl_Autoforward.Size = new System.Drawing.Size(424, 13);
			this.lbl_Autoforward.TabIndex = 7;
			this.lbl_Autoforward.Text = "Auto forward in {0} seconds.";
			// 
			// cnscmder
			// 
			this.cnscmder.Location = new System.Drawing.Point(464, 168);
			this.cnscmder.Name = "cnscmder";
			this.cnscmder.Size = new System.Drawing.Size(75, 23);
			this.cnscmder.TabIndex = 8;
			this.cnscmder.TabStop = false;
			this.cnscmder.Text = "cnsmCommander1";
			// 
			// SyncGenerationScriptPage
			// 
			this.Controls.Add(this.cnscmder);
			this.Controls.Add(this.lbl_Autoforward);
			this.Controls.Add(this.pbGenerateScript);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.lblStep);
			this.Controls.Add(this.lblServerAndDatabase);
			this.Name = "SyncGenerationScriptPage";
			this.Size = new System.Drawing.Size(527, 176);
			((System.ComponentModel.ISupportInitialize)(this.pbGenerateScript.Properties)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion


        #region ICNSInstantiated Members
        public object GetInstance()
        {
            return m_oEnvironment;
        }
        public void SetInstance(object oEnvironment)
        {
            m_oEnvironment = oEnvironment;
        }
        #endregion

        #region IInit Members

        public override void Init()
        {
            base.Init();
            SetInstance(LinkParameters.InstanceEnvironment);
            lbl_Autoforward.Visible = false;
            // StartScriptGeneration sets CurrentStep to 0 against this count of 1, so the page
            // stays invalid until a progress report brings the current step up to its end.
            StepCount = 1;
            ICNSCommander cnsmcmder = GetCurrentCommander();
            cnsmcmder.SetCurrentCmdManager(true);
        }
        #endregion

        public void ApplyObjectProperies(bool bWithDependences, bool bWithDescHeaders)
        {
            // The headers option is stored as the negation of its argument: passing true for headers
            // stores false for PlSkipHeaders.
            LinkParameters.Options.PLSettings.SetOption(PlOptionIdx.PlSkipHeaders, !bWithDescHeaders);
            LinkParameters.Options.PLSettings.SetOption(PlOptionIdx.PlDependences, bWithDependences);
            ICNSCommander cnsmcmder = GetCurrentCommander();
            // Both options are written to the shared settings first, so the commander receives
            // them together in one call.
            cnsmcmder.SetPLSettings(LinkParameters.Options.PLSettings, LogicalCommandArgs.Empty);
        }
		
        public void StartScriptGeneration(bool direction)
		{
			// Clearing first means a failed or unfinished run leaves ScriptText empty rather than
			// holding the previous script; the empty value also skips reformatting.
			this.ScriptText = String.Empty;
		    // Zero passes the setter's bound check for any non-negative StepCount, so the bar, the
		    // label and the Changed notification are all reset.
		    CurrentStep = 0;
            
            cnscmder.GetTreeSyncScript2(direction, LogicalCommandArgs.Empty);
		    // The wizard is notified once the request is issued; the script itself arrives through
		    // OnCmdStop.
		    OnChanged(new WizardControlEventArgs(this));
        }

        #region Command Worker staff

	    private ICNSCommander GetCurrentCommander()
	    {
            return cnscmder;
	    }
        private void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params object[] oParams)
        {
            // Stops are handled for both script commands and their subclasses, while the progress
            // handlers below react only to the tree sync command.
            if ((typeCmd == typeof(CNSCmdGetTreeSyncScript)) || typeCmd.IsSubclassOf(typeof(CNSCmdGetTreeSyncScript)) ||
                (typeCmd == typeof(CNSCmdGetPairsAndScript)) || typeCmd.IsSubclassOf(typeof(CNSCmdGetPairsAndScript)))
            {
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    // On success, the second extra argument of the stop event must be the script
                    // object, because it is cast directly.
                    ICNSScript cnsscript = (ICNSScript)oParams[1];
                    this.ScriptText = cnsscript.Text;
                    ITreeScript = cnsscript;

                    // AutoForwardCompleted is raised only after ScriptText and ITreeScript are
                    // both set, so its handlers can read either.
                    DoAfterTimer();
                }
                else if (e.ErrorException != null)
                {
                    LinkParameters.Options.DoRaiseException(this, e.ErrorException);
                }
                // Runs on success, on error, and on a failed result with no exception alike, so
                // the processing flag is cleared and states refreshed whatever the outcome.
                LinkParameters.State.Processing = false;
                LinkParameters.RaiseRefreshStates();
            }
        }
        private void cnsmcmder_CmdStart(Type typeCmd, CommandStartEventArgs e, params object[] oParams)
        {
            if ((typeCmd == typeof(CNSCmdGetTreeSyncScript)) || typeCmd.IsSubclassOf(typeof(CNSCmdGetTreeSyncScript)))
            {
                ICommandProgress cp = e.Progress;
                EventArgsAdv args = new EventArgsAdv(cp);
                // BeginInvoke queues RefreshProgress on the thread that owns this control and
                // returns without waiting, so the progress controls are changed only on the UI
                // thread.
                this.BeginInvoke(new EventHandlerAdv(RefreshProgress), new object[] { this, args });
            }
        }
        void cnsmcmder_CmdExecuting(Type typeCmd, CommandExecutingEventArgs e, params object[] oParams)
        {
            if ((typeCmd == typeof(CNSCmdGetTreeSyncScript)) || typeCmd.IsSubclassOf(typeof(CNSCmdGetTreeSyncScript)))
            {
                ICommandProgress cp = e.Progress;
                EventArgsAdv args = new EventArgsAdv(cp);
                this.BeginInvoke(new EventHandlerAdv(RefreshProgress), new object[] { this, args });
            }
        }


        private void RefreshProgress(object sender, EventArgsAdv e)
        {
            object tag = e.Tag;
            if (tag != null)
            {
                ICommandProgress cp = (ICommandProgress)tag;
                Interval ii = cp.GetIndexInterval();
                // StepCount is set before CurrentStep because the CurrentStep setter ignores
                // values above the current maximum; with an old maximum of 60, an interval with
                // End 80 and Current 70 would otherwise lose the 70.
                StepCount = ii.End;
                CurrentStep = ii.Current;
            }
        }

        #endregion

        #region Properties

        public string ScriptText
        {
            get
            {
                return m_ScriptText;
            }
            set
            {
                // A non-empty value travels in the Tag of an EventArgsAdv to ReformatScript, and
                // whatever the Tag holds afterwards is stored; null and empty values are stored
                // directly.
                if (!string.IsNullOrEmpty(value))
                {
                    EventArgsAdv ea = new EventArgsAdv(value);
                    LinkParameters.ReformatScript(this, ea);
                    m_ScriptText = (string)ea.Tag;
                }
                else
                    m_ScriptText = value;
            }
        }

        public int StepCount
        {
            get
            {
                // The designer sets this maximum to 60 and Init sets it to 1.
                return this.pbGenerateScript.Properties.Maximum;
            }
            set
            {
                this.pbGenerateScript.Properties.Maximum = value;
            }
        }

        public int CurrentStep
        {
            get
            {
                return (int)this.pbGenerateScript.EditValue;
            }
            set
            {
                // A value above StepCount is ignored entirely, with no bar, label or Changed
                // update; with StepCount 60, a value of 12 sets the bar to 12 and formats the
                // label with 12 and 60.
                if (value <= this.StepCount)
                {
                    this.pbGenerateScript.EditValue = value;
                    this.lblStep.Text = String.Format(resSchema_UI_RowsProcessed, CurrentStep, StepCount);
                    OnChanged(new WizardControlEventArgs(this));
                }
            }
        }

        private ICNSScript m_ITreeScript;
        public ICNSScript ITreeScript
        {
            get
            {
                return m_ITreeScript;
            }
            set
            {
                if (m_ITreeScript != value)
                {
                    m_ITreeScript = value;
                }
            }
        }

        #endregion

        public override bool IsValid()
        {
	        // Requires the step to equal the count exactly, for example 60 of 60, on top of the
	        // base checks.
	        return base.IsValid() && this.CurrentStep == this.StepCount;
        }

        public event EventHandler AutoForwardCompleted;
        private void DoAfterTimer()
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null delegate to invoke.
            EventHandler handler = AutoForwardCompleted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

    }
}
