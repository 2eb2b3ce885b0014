/*
 * Shows the debugger options from JdwpDebuggerSettings.Instance, plus one flag from
 * OracleSettings.Instance, in check and spin editors, and writes them back when SaveConfig is
 * called. The constructor builds the editors, then LoadConfig copies the stored values in.
 * Milliseconds are shown as seconds and bytes as kilobytes, and SaveConfig multiplies them back.
 * Change handlers enable or disable dependent editors and keep the port range minimum no higher
 * than its maximum.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Settings;

namespace Quest.Toad.Oracle.Debugger
{
	public sealed class OracleDebugConfigControl : ConfigControl
	{
		private GroupControl gbDebugger;
		private CheckEdit ceAllowNoInfoDebug;
		private GroupControl groupControl1;
		private CheckEdit ceHaltRunsToCompletion;
		private CheckEdit ceExcludeStdClasses;
		private CheckEdit ceBreakOnException;
		private ToadSpinEdit seSocketTimeout;
		private ToadSpinEdit seSocketBuffer;
		private ToadSpinEdit seConnectionTimeout;
		private ToadLabel toadLabel1;
		private ToadLabel tlSocketBuffer;
		private ToadLabel tlConnectionTimeout;
		private ToadLabel toadLabel4;
		private ToadLabel toadLabel3;
		private ToadLabel toadLabel2;
		private CheckEdit ceUseSinglePort;
		private ToadSpinEdit seSinglePort;
		private ToadLabel toadLabel7;
		private ToadSpinEdit seMaximumPort;
		private ToadLabel toadLabel6;
		private CheckEdit cePortRange;
		private ToadSpinEdit seMinimumPort;
		private ToadLabel toadLabel5;
		private CheckEdit ceCommitAfter;
		private CheckEdit ceAllowJava;
		private CheckEdit ceRedirectJava;
		private ToadSpinEdit seJavaBuffer;
		private ToadLabel toadLabelJavaBuffer;
		private CheckEdit ceAlwaysDBMSOutput;
		private Quest.Toad.Controls.ToadSpinEdit tseCommandTimeout;
		private ToadLabel toadLabel8;
		private CheckEdit ceCommandTimeout;
		private ToadLabel toadLabel9;
		private Container components;

		public OracleDebugConfigControl()
		{
			InitializeComponent();
			// LoadConfig must come after InitializeComponent, because the editors it fills are
			// created there.
			LoadConfig();
		}

		private void LoadConfig()
		{
			var config = JdwpDebuggerSettings.Instance;

			// Integer division truncates: a stored 2500 shows as 2 and is saved back as 2000.
			seConnectionTimeout.Value = config.ConnectionTimeout / 1000;
			// Bytes become kilobytes here. The editor's range of 4 to 32 means SaveConfig writes
			// 4096 to 32768.
			seSocketBuffer.Value = config.SocketBuffer / 1024;
			seSocketTimeout.Value = config.SocketTimeout / 1000;
			seSinglePort.Value = config.SinglePort;
			seMinimumPort.Value = config.DefaultPortRangeMinimum;
			seMaximumPort.Value = config.DefaultPortRangeMaximum;
			ceExcludeStdClasses.Checked = config.ExcludeStandardClasses;
			ceHaltRunsToCompletion.Checked = config.HaltDebugRunsToCompletion;
			ceAllowNoInfoDebug.Checked = OracleSettings.Instance.AllowNoInfoDebug;
			ceBreakOnException.Checked = config.BreakOnException;
			ceAllowJava.Checked = config.AllowStepIntoJava;
			ceAlwaysDBMSOutput.Checked = config.AlwaysDBMSOutput;
			ceRedirectJava.Checked = config.RedirectJavaOutput;
			seJavaBuffer.Value = config.RedirectJavaBuffer;
			ceCommitAfter.Checked = config.CommitAfterExecution;
			
			tseCommandTimeout.Value = config.CommandTimeout;
			ceCommandTimeout.Checked = config.OverrideCommandTimeout;

			// Setting Checked to the value a box already has raises no CheckedChanged, so the
			// handlers are called directly to match enabled states to the loaded values. Null
			// arguments are fine since none of them reads sender or e.
			ceCommandTimeout_CheckedChanged(null, null);
			ceAlwaysDBMSOutput_CheckedChanged(null, null);
			RadioPortCheckChanged(null, null);
		}

		public override void SaveConfig()
		{
			var config = JdwpDebuggerSettings.Instance;

			config.BreakOnException = ceBreakOnException.Checked;
			config.ExcludeStandardClasses = ceExcludeStdClasses.Checked;
			config.HaltDebugRunsToCompletion = ceHaltRunsToCompletion.Checked;
			// This one flag lives in OracleSettings, unlike every other value here.
			OracleSettings.Instance.AllowNoInfoDebug = ceAllowNoInfoDebug.Checked;

			// Seconds and kilobytes are turned back into the milliseconds and bytes that
			// LoadConfig divided.
			config.ConnectionTimeout = decimal.ToInt32(seConnectionTimeout.Value * 1000);
			config.SocketBuffer = decimal.ToInt32(seSocketBuffer.Value * 1024);
			config.SocketTimeout = decimal.ToInt32(seSocketTimeout.Value * 1000);
			config.SinglePort = decimal.ToInt32(seSinglePort.Value);
			config.DefaultPortRangeMinimum = decimal.ToInt32(seMinimumPort.Value);
			config.DefaultPortRangeMaximum = decimal.ToInt32(seMaximumPort.Value);
			config.AllowStepIntoJava = ceAllowJava.Checked;
			
			config.AlwaysDBMSOutput = ceAlwaysDBMSOutput.Checked;
			config.RedirectJavaOutput = ceRedirectJava.Checked;
			config.RedirectJavaBuffer = decimal.ToInt32(seJavaBuffer.Value);
			config.CommitAfterExecution = ceCommitAfter.Checked;
			config.CommandTimeout = decimal.ToInt32(tseCommandTimeout.Value);
			config.OverrideCommandTimeout = ceCommandTimeout.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{

			var resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleDebugConfigControl));
			gbDebugger = new DevExpress.XtraEditors.GroupControl();
			toadLabel9 = new ToadLabel();
			tseCommandTimeout = new Quest.Toad.Controls.ToadSpinEdit();
			toadLabel8 = new ToadLabel();
			ceCommandTimeout = new DevExpress.XtraEditors.CheckEdit();
			ceAlwaysDBMSOutput = new DevExpress.XtraEditors.CheckEdit();
			seJavaBuffer = new Quest.Toad.Controls.ToadSpinEdit();
			toadLabelJavaBuffer = new Quest.Toad.Controls.ToadLabel();
			ceRedirectJava = new DevExpress.XtraEditors.CheckEdit();
			ceCommitAfter = new DevExpress.XtraEditors.CheckEdit();
			ceAllowJava = new DevExpress.XtraEditors.CheckEdit();
			ceHaltRunsToCompletion = new DevExpress.XtraEditors.CheckEdit();
			ceExcludeStdClasses = new DevExpress.XtraEditors.CheckEdit();
			ceBreakOnException = new DevExpress.XtraEditors.CheckEdit();
			ceAllowNoInfoDebug = new DevExpress.XtraEditors.CheckEdit();
			groupControl1 = new DevExpress.XtraEditors.GroupControl();
			ceUseSinglePort = new DevExpress.XtraEditors.CheckEdit();
			seSinglePort = new Quest.Toad.Controls.ToadSpinEdit();
			toadLabel7 = new Quest.Toad.Controls.ToadLabel();
			seMaximumPort = new Quest.Toad.Controls.ToadSpinEdit();
			toadLabel6 = new Quest.Toad.Controls.ToadLabel();
			cePortRange = new DevExpress.XtraEditors.CheckEdit();
			seMinimumPort = new Quest.Toad.Controls.ToadSpinEdit();
			toadLabel5 = new Quest.Toad.Controls.ToadLabel();
			toadLabel4 = new Quest.Toad.Controls.ToadLabel();
			toadLabel3 = new Quest.Toad.Controls.ToadLabel();
			toadLabel2 = new Quest.Toad.Controls.ToadLabel();
			seSocketTimeout = new Quest.Toad.Controls.ToadSpinEdit();
			seSocketBuffer = new Quest.Toad.Controls.ToadSpinEdit();
			seConnectionTimeout = new Quest.Toad.Controls.ToadSpinEdit();
			toadLabel1 = new Quest.Toad.Controls.ToadLabel();
			tlSocketBuffer = new Quest.Toad.Controls.ToadLabel();
			tlConnectionTimeout = new Quest.Toad.Controls.ToadLabel();
			((System.ComponentModel.ISupportInitialize)(this.gbDebugger)).BeginInit();
			this.gbDebugger.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tseCommandTimeout.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceCommandTimeout.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceAlwaysDBMSOutput.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seJavaBuffer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceRedirectJava.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceCommitAfter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceAllowJava.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceHaltRunsToCompletion.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceExcludeStdClasses.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceBreakOnException.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceAllowNoInfoDebug.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ceUseSinglePort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seSinglePort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seMaximumPort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cePortRange.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seMinimumPort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seSocketTimeout.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seSocketBuffer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seConnectionTimeout.Properties)).BeginInit();
			base.SuspendLayout();
			//
			// gbDebugger
			//
			this.gbDebugger.Controls.Add(this.toadLabel9);
			this.gbDebugger.Controls.Add(this.tseCommandTimeout);
			this.gbDebugger.Controls.Add(this.toadLabel8);
			this.gbDebugger.Controls.Add(this.ceCommandTimeout);
			this.gbDebugger.Controls.Add(this.ceAlwaysDBMSOutput);
			this.gbDebugger.Controls.Add(this.seJavaBuffer);
			this.gbDebugger.Controls.Add(this.toadLabelJavaBuffer);
			this.gbDebugger.Controls.Add(this.ceRedirectJava);
			this.gbDebugger.Controls.Add(this.ceCommitAfter);
			this.gbDebugger.Controls.Add(this.ceAllowJava);
			this.gbDebugger.Controls.Add(this.ceHaltRunsToCompletion);
			this.gbDebugger.Controls.Add(this.ceExcludeStdClasses);
			this.gbDebugger.Controls.Add(this.ceBreakOnException);
			this.gbDebugger.Controls.Add(this.ceAllowNoInfoDebug);
			this.helpTopicProvider.SetHelpFile(this.gbDebugger, "");
			this.helpTopicProvider.SetHelpTopic(this.gbDebugger, "");
			resources.ApplyResources(this.gbDebugger, "gbDebugger");
			this.gbDebugger.Name = "gbDebugger";
			//
			// toadLabel9
			//
			this.helpTopicProvider.SetHelpFile(this.toadLabel9, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel9, "");
			resources.ApplyResources(this.toadLabel9, "toadLabel9");
			this.toadLabel9.Name = "toadLabel9";
			// 
			// tseCommandTimeout
			// 
			resources.ApplyResources(this.tseCommandTimeout, "tseCommandTimeout");
			helpTopicProvider.SetHelpFile(this.tseCommandTimeout, "");
			helpTopicProvider.SetHelpTopic(this.tseCommandTimeout, "");
			this.tseCommandTimeout.Name = "tseCommandTimeout";
			this.tseCommandTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.tseCommandTimeout.Properties.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.tseCommandTimeout.Properties.IsFloatValue = false;
			this.tseCommandTimeout.Properties.Mask.EditMask = resources.GetString("tseCommandTimeout.Properties.Mask.EditMask");
			this.tseCommandTimeout.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("tseCommandTimeout.Properties.Mask.MaskType")));
			this.tseCommandTimeout.Properties.MaxValue = new decimal(new int[] {
            3600,
            0,
            0,
            0});
			// 
			// toadLabel8
			// 
			helpTopicProvider.SetHelpFile(this.toadLabel8, "");
			helpTopicProvider.SetHelpTopic(this.toadLabel8, "");
			resources.ApplyResources(this.toadLabel8, "toadLabel8");
			this.toadLabel8.Name = "toadLabel8";
			// 
			// ceCommandTimeout
			// 
			this.helpTopicProvider.SetHelpFile(this.ceCommandTimeout, "");
			this.helpTopicProvider.SetHelpTopic(this.ceCommandTimeout, "");
			resources.ApplyResources(this.ceCommandTimeout, "ceCommandTimeout");
			this.ceCommandTimeout.Name = "ceCommandTimeout";
			this.ceCommandTimeout.Properties.Caption = resources.GetString("ceCommandTimeout.Properties.Caption");
			this.ceCommandTimeout.CheckedChanged += new System.EventHandler(this.ceCommandTimeout_CheckedChanged);
			// 
			//ceAlwaysDBMSOutput
			//
			this.helpTopicProvider.SetHelpFile(this.ceAlwaysDBMSOutput, "");
			this.helpTopicProvider.SetHelpTopic(this.ceAlwaysDBMSOutput, "");
			resources.ApplyResources(this.ceAlwaysDBMSOutput, "ceAlwaysDBMSOutput");
			this.ceAlwaysDBMSOutput.Name = "ceAlwaysDBMSOutput";
			this.ceAlwaysDBMSOutput.Properties.Caption = resources.GetString("ceAlwaysDBMSOutput.Properties.Caption");
			this.ceAlwaysDBMSOutput.CheckedChanged += new System.EventHandler(this.ceAlwaysDBMSOutput_CheckedChanged);
			//
			// seJavaBuffer
			//
			resources.ApplyResources(this.seJavaBuffer, "seJavaBuffer");
			this.helpTopicProvider.SetHelpFile(this.seJavaBuffer, "");
			this.helpTopicProvider.SetHelpTopic(this.seJavaBuffer, "");
			this.seJavaBuffer.Name = "seJavaBuffer";
			this.seJavaBuffer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seJavaBuffer.Properties.Increment = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.seJavaBuffer.Properties.IsFloatValue = false;
			this.seJavaBuffer.Properties.Mask.EditMask = resources.GetString("seJavaBuffer.Properties.Mask.EditMask");
			this.seJavaBuffer.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seJavaBuffer.Properties.Mask.MaskType")));
			this.seJavaBuffer.Properties.MaxValue = new decimal(new int[] {
			1000000,
			0,
			0,
			0});
			this.seJavaBuffer.Properties.MinValue = new decimal(new int[] {
			10000,
			0,
			0,
			0});
			//
			// toadLabelJavaBuffer
			//
			this.helpTopicProvider.SetHelpFile(this.toadLabelJavaBuffer, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabelJavaBuffer, "");
			resources.ApplyResources(this.toadLabelJavaBuffer, "toadLabelJavaBuffer");
			this.toadLabelJavaBuffer.Name = "toadLabelJavaBuffer";
			//
			// ceRedirectJava
			//
			this.helpTopicProvider.SetHelpFile(this.ceRedirectJava, "");
			this.helpTopicProvider.SetHelpTopic(this.ceRedirectJava, "");
			resources.ApplyResources(this.ceRedirectJava, "ceRedirectJava");
			this.ceRedirectJava.Name = "ceRedirectJava";
			this.ceRedirectJava.Properties.Caption = resources.GetString("ceRedirectJava.Properties.Caption");
			// 
			// ceCommitAfter
			// 
			this.helpTopicProvider.SetHelpFile(this.ceCommitAfter, "");
			this.helpTopicProvider.SetHelpTopic(this.ceCommitAfter, "");
			resources.ApplyResources(this.ceCommitAfter, "ceCommitAfter");
			this.ceCommitAfter.Name = "ceCommitAfter";
			this.ceCommitAfter.Properties.Caption = resources.GetString("ceCommitAfter.Properties.Caption");
			// 
			// ceAllowJava
			// 
			this.helpTopicProvider.SetHelpFile(this.ceAllowJava, "");
			this.helpTopicProvider.SetHelpTopic(this.ceAllowJava, "");
			resources.ApplyResources(this.ceAllowJava, "ceAllowJava");
			this.ceAllowJava.Name = "ceAllowJava";
			this.ceAllowJava.Properties.Caption = resources.GetString("ceAllowJava.Properties.Caption");
		    
			// 
			// ceHaltRunsToCompletion
			// 
			this.helpTopicProvider.SetHelpFile(this.ceHaltRunsToCompletion, "");
			this.helpTopicProvider.SetHelpTopic(this.ceHaltRunsToCompletion, "");
			resources.ApplyResources(this.ceHaltRunsToCompletion, "ceHaltRunsToCompletion");
			this.ceHaltRunsToCompletion.Name = "ceHaltRunsToCompletion";
			this.ceHaltRunsToCompletion.Properties.Caption = resources.GetString("ceHaltRunsToCompletion.Properties.Caption");
			// 
			// ceExcludeStdClasses
			// 
			this.helpTopicProvider.SetHelpFile(this.ceExcludeStdClasses, "");
			this.helpTopicProvider.SetHelpTopic(this.ceExcludeStdClasses, "");
			resources.ApplyResources(this.ceExcludeStdClasses, "ceExcludeStdClasses");
			this.ceExcludeStdClasses.Name = "ceExcludeStdClasses";
			this.ceExcludeStdClasses.Properties.Caption = resources.GetString("ceExcludeStdClasses.Properties.Caption");
			// 
			// ceBreakOnException
			// 
			this.helpTopicProvider.SetHelpFile(this.ceBreakOnException, "");
			this.helpTopicProvider.SetHelpTopic(this.ceBreakOnException, "");
			resources.ApplyResources(this.ceBreakOnException, "ceBreakOnException");
			this.ceBreakOnException.Name = "ceBreakOnException";
			this.ceBreakOnException.Properties.Caption = resources.GetString("ceBreakOnException.Properties.Caption");
			// 
			// ceAllowNoInfoDebug
			// 
			this.helpTopicProvider.SetHelpFile(this.ceAllowNoInfoDebug, "");
			this.helpTopicProvider.SetHelpTopic(this.ceAllowNoInfoDebug, "");
			resources.ApplyResources(this.ceAllowNoInfoDebug, "ceAllowNoInfoDebug");
			this.ceAllowNoInfoDebug.Name = "ceAllowNoInfoDebug";
			this.ceAllowNoInfoDebug.Properties.Caption = resources.GetString("ceAllowNoInfoDebug.Properties.Caption");
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.ceUseSinglePort);
			this.groupControl1.Controls.Add(this.seSinglePort);
			this.groupControl1.Controls.Add(this.toadLabel7);
			this.groupControl1.Controls.Add(this.seMaximumPort);
			this.groupControl1.Controls.Add(this.toadLabel6);
			this.groupControl1.Controls.Add(this.cePortRange);
			this.groupControl1.Controls.Add(this.seMinimumPort);
			this.groupControl1.Controls.Add(this.toadLabel5);
			this.groupControl1.Controls.Add(this.toadLabel4);
			this.groupControl1.Controls.Add(this.toadLabel3);
			this.groupControl1.Controls.Add(this.toadLabel2);
			this.groupControl1.Controls.Add(this.seSocketTimeout);
			this.groupControl1.Controls.Add(this.seSocketBuffer);
			this.groupControl1.Controls.Add(this.seConnectionTimeout);
			this.groupControl1.Controls.Add(this.toadLabel1);
			this.groupControl1.Controls.Add(this.tlSocketBuffer);
			this.groupControl1.Controls.Add(this.tlConnectionTimeout);
			this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Name = "groupControl1";
			// 
			// ceUseSinglePort
			// 
			this.helpTopicProvider.SetHelpFile(this.ceUseSinglePort, "");
			this.helpTopicProvider.SetHelpTopic(this.ceUseSinglePort, "");
			resources.ApplyResources(this.ceUseSinglePort, "ceUseSinglePort");
			this.ceUseSinglePort.Name = "ceUseSinglePort";
			this.ceUseSinglePort.Properties.Caption = resources.GetString("ceUseSinglePort.Properties.Caption");
			this.ceUseSinglePort.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Radio1 | DevExpress.XtraEditors.Controls.CheckStyles.Radio2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Radio3)));
			this.ceUseSinglePort.Properties.RadioGroupIndex = 1;
			this.ceUseSinglePort.TabStop = false;
			this.ceUseSinglePort.CheckedChanged += new System.EventHandler(this.RadioPortCheckChanged);
			// 
			// seSinglePort
			// 
			resources.ApplyResources(this.seSinglePort, "seSinglePort");
			this.helpTopicProvider.SetHelpFile(this.seSinglePort, "");
			this.helpTopicProvider.SetHelpTopic(this.seSinglePort, "");
			this.seSinglePort.Name = "seSinglePort";
			this.seSinglePort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seSinglePort.Properties.IsFloatValue = false;
			this.seSinglePort.Properties.Mask.EditMask = resources.GetString("seSinglePort.Properties.Mask.EditMask");
			this.seSinglePort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seSinglePort.Properties.Mask.MaskType")));
			this.seSinglePort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.seSinglePort.Properties.MinValue = new decimal(new int[] {
            1024,
            0,
            0,
            0});
			// 
			// toadLabel7
			// 
			this.helpTopicProvider.SetHelpFile(this.toadLabel7, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel7, "");
			resources.ApplyResources(this.toadLabel7, "toadLabel7");
			this.toadLabel7.Name = "toadLabel7";
			// 
			// seMaximumPort
			// 
			resources.ApplyResources(this.seMaximumPort, "seMaximumPort");
			this.helpTopicProvider.SetHelpFile(this.seMaximumPort, "");
			this.helpTopicProvider.SetHelpTopic(this.seMaximumPort, "");
			this.seMaximumPort.Name = "seMaximumPort";
			this.seMaximumPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seMaximumPort.Properties.IsFloatValue = false;
			this.seMaximumPort.Properties.Mask.EditMask = resources.GetString("seMaximumPort.Properties.Mask.EditMask");
			this.seMaximumPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seMaximumPort.Properties.Mask.MaskType")));
			this.seMaximumPort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.seMaximumPort.Properties.MinValue = new decimal(new int[] {
            1024,
            0,
            0,
            0});
			this.seMaximumPort.EditValueChanged += new System.EventHandler(this.seMaximumPort_EditValueChanged);
			// 
			// toadLabel6
			// 
			this.helpTopicProvider.SetHelpFile(this.toadLabel6, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel6, "");
			resources.ApplyResources(this.toadLabel6, "toadLabel6");
			this.toadLabel6.Name = "toadLabel6";
			// 
			// cePortRange
			// 
			resources.ApplyResources(this.cePortRange, "cePortRange");
			this.helpTopicProvider.SetHelpFile(this.cePortRange, "");
			this.helpTopicProvider.SetHelpTopic(this.cePortRange, "");
			this.cePortRange.Name = "cePortRange";
			this.cePortRange.Properties.Caption = resources.GetString("cePortRange.Properties.Caption");
			this.cePortRange.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Radio1 | DevExpress.XtraEditors.Controls.CheckStyles.Radio2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Radio3)));
			this.cePortRange.Properties.RadioGroupIndex = 1;
			this.cePortRange.CheckedChanged += new System.EventHandler(this.RadioPortCheckChanged);
			// 
			// seMinimumPort
			// 
			resources.ApplyResources(this.seMinimumPort, "seMinimumPort");
			this.helpTopicProvider.SetHelpFile(this.seMinimumPort, "");
			this.helpTopicProvider.SetHelpTopic(this.seMinimumPort, "");
			this.seMinimumPort.Name = "seMinimumPort";
			this.seMinimumPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seMinimumPort.Properties.IsFloatValue = false;
			this.seMinimumPort.Properties.Mask.EditMask = resources.GetString("seMinimumPort.Properties.Mask.EditMask");
			this.seMinimumPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seMinimumPort.Properties.Mask.MaskType")));
			this.seMinimumPort.Properties.MaxValue = new decimal(new int[] {
            32627,
            0,
            0,
            0});
			this.seMinimumPort.Properties.MinValue = new decimal(new int[] {
            1024,
            0,
            0,
            0});
			this.seMinimumPort.EditValueChanged += new System.EventHandler(this.seMinimumPort_EditValueChanged);
			// 
			// toadLabel5
			// 
			this.helpTopicProvider.SetHelpFile(this.toadLabel5, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel5, "");
			resources.ApplyResources(this.toadLabel5, "toadLabel5");
			this.toadLabel5.Name = "toadLabel5";
			// 
			// toadLabel4
			// 
			this.helpTopicProvider.SetHelpFile(this.toadLabel4, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel4, "");
			resources.ApplyResources(this.toadLabel4, "toadLabel4");
			this.toadLabel4.Name = "toadLabel4";
			// 
			// toadLabel3
			// 
			this.helpTopicProvider.SetHelpFile(this.toadLabel3, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel3, "");
			resources.ApplyResources(this.toadLabel3, "toadLabel3");
			this.toadLabel3.Name = "toadLabel3";
			// 
			// toadLabel2
			// 
			this.helpTopicProvider.SetHelpFile(this.toadLabel2, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel2, "");
			resources.ApplyResources(this.toadLabel2, "toadLabel2");
			this.toadLabel2.Name = "toadLabel2";
			// 
			// seSocketTimeout
			// 
			resources.ApplyResources(this.seSocketTimeout, "seSocketTimeout");
			this.helpTopicProvider.SetHelpFile(this.seSocketTimeout, "");
			this.helpTopicProvider.SetHelpTopic(this.seSocketTimeout, "");
			this.seSocketTimeout.Name = "seSocketTimeout";
			this.seSocketTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seSocketTimeout.Properties.IsFloatValue = false;
			this.seSocketTimeout.Properties.Mask.EditMask = resources.GetString("seSocketTimeout.Properties.Mask.EditMask");
			this.seSocketTimeout.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seSocketTimeout.Properties.Mask.MaskType")));
			// 
			// seSocketBuffer
			// 
			resources.ApplyResources(this.seSocketBuffer, "seSocketBuffer");
			this.helpTopicProvider.SetHelpFile(this.seSocketBuffer, "");
			this.helpTopicProvider.SetHelpTopic(this.seSocketBuffer, "");
			this.seSocketBuffer.Name = "seSocketBuffer";
			this.seSocketBuffer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seSocketBuffer.Properties.IsFloatValue = false;
			this.seSocketBuffer.Properties.Mask.EditMask = resources.GetString("seSocketBuffer.Properties.Mask.EditMask");
			this.seSocketBuffer.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seSocketBuffer.Properties.Mask.MaskType")));
			this.seSocketBuffer.Properties.MaxValue = new decimal(new int[] {
            32,
            0,
            0,
            0});
			this.seSocketBuffer.Properties.MinValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// seConnectionTimeout
			// 
			resources.ApplyResources(this.seConnectionTimeout, "seConnectionTimeout");
			this.helpTopicProvider.SetHelpFile(this.seConnectionTimeout, "");
			this.helpTopicProvider.SetHelpTopic(this.seConnectionTimeout, "");
			this.seConnectionTimeout.Name = "seConnectionTimeout";
			this.seConnectionTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seConnectionTimeout.Properties.IsFloatValue = false;
			this.seConnectionTimeout.Properties.Mask.EditMask = resources.GetString("seConnectionTimeout.Properties.Mask.EditMask");
			this.seConnectionTimeout.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seConnectionTimeout.Properties.Mask.MaskType")));
			// 
			// toadLabel1
			// 
			this.helpTopicProvider.SetHelpFile(this.toadLabel1, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel1, "");
			resources.ApplyResources(this.toadLabel1, "toadLabel1");
			this.toadLabel1.Name = "toadLabel1";
			// 
			// tlSocketBuffer
			// 
			this.helpTopicProvider.SetHelpFile(this.tlSocketBuffer, "");
			this.helpTopicProvider.SetHelpTopic(this.tlSocketBuffer, "");
			resources.ApplyResources(this.tlSocketBuffer, "tlSocketBuffer");
			this.tlSocketBuffer.Name = "tlSocketBuffer";
			// 
			// tlConnectionTimeout
			// 
			this.helpTopicProvider.SetHelpFile(this.tlConnectionTimeout, "");
			this.helpTopicProvider.SetHelpTopic(this.tlConnectionTimeout, "");
			resources.ApplyResources(this.tlConnectionTimeout, "tlConnectionTimeout");
			this.tlConnectionTimeout.Name = "tlConnectionTimeout";
			// 
			// OracleDebugConfigControl
			//             
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.gbDebugger);
			this.helpTopicProvider.SetHelpFile(this, "TSOptions.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database\\Oracle.htm");
			this.Name = "OracleDebugConfigControl";
			((System.ComponentModel.ISupportInitialize)(this.gbDebugger)).EndInit();
			this.gbDebugger.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tseCommandTimeout.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceCommandTimeout.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceAlwaysDBMSOutput.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seJavaBuffer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceRedirectJava.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceCommitAfter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceAllowJava.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceHaltRunsToCompletion.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceExcludeStdClasses.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceBreakOnException.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceAllowNoInfoDebug.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ceUseSinglePort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seSinglePort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seMaximumPort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cePortRange.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seMinimumPort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seSocketTimeout.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seSocketBuffer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seConnectionTimeout.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Both port checks share RadioGroupIndex 1, so they act as radio buttons. Only
		/// ceUseSinglePort is read, so the range editors are enabled whenever it is unchecked.
		/// </summary>
		private void RadioPortCheckChanged(object sender, System.EventArgs e)
		{
			seSinglePort.Enabled = ceUseSinglePort.Checked;
			seMinimumPort.Enabled = !(ceUseSinglePort.Checked);
			seMaximumPort.Enabled = !(ceUseSinglePort.Checked);
		}

		/// <summary>
		/// Clamps the minimum down to the maximum, so 5000 against 4000 becomes 4000. Setting Value
		/// raises this event again, but the test is then false, so it does not loop.
		/// </summary>
		private void seMinimumPort_EditValueChanged(object sender, System.EventArgs e)
		{
			if (seMinimumPort.Value > seMaximumPort.Value)
			{
				seMinimumPort.Value = seMaximumPort.Value;
			}
		}

		/// <summary>
		/// Mirrors the minimum handler: raises the maximum up to the minimum instead.
		/// </summary>
		private void seMaximumPort_EditValueChanged(object sender, System.EventArgs e)
		{
			if (seMaximumPort.Value < seMinimumPort.Value)
			{
				seMaximumPort.Value = seMinimumPort.Value;
			}
		}

		/// <summary>
		/// Only the enabled state changes; SaveConfig still writes the redirect values when these
		/// editors are disabled.
		/// </summary>
		private void ceAlwaysDBMSOutput_CheckedChanged(object sender, System.EventArgs e)
		{
			ceRedirectJava.Enabled = ceAlwaysDBMSOutput.Checked;
			toadLabelJavaBuffer.Enabled = ceAlwaysDBMSOutput.Checked;
			seJavaBuffer.Enabled = ceAlwaysDBMSOutput.Checked;
		}

		/// <summary>
		/// A disabled timeout editor keeps its value, and SaveConfig saves it along with the
		/// override flag.
		/// </summary>
		private void ceCommandTimeout_CheckedChanged(object sender, System.EventArgs e)
		{
			tseCommandTimeout.Enabled = ceCommandTimeout.Checked;
		}
	}
}
