/*
 * Shows and edits three DB2 debugger options from the DB2Settings singleton: a timeout, a port
 * number and a commit-after-execution flag. The constructor builds the editors, then LoadConfig
 * fills them, and SaveConfig writes them back. The last accepted timeout is kept in
 * teDebugTimeout.Tag, which the parse handler updates and SaveConfig reads.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Debugger
{
	public sealed class DB2DebugConfigControl : ConfigControl
    {
        private GroupControl groupBox1;
        private CheckEdit ceCommitDebug;
        private Label label2;
        private Label label1;
        private Label labelPortNumber;
        private SpinEdit spinEditPortNumber;
        private TextEdit teDebugTimeout;
		public DB2DebugConfigControl() : base()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because that is where the editors are created.
			LoadConfig();
		}

		private void LoadConfig()
		{
			DB2Settings settings = DB2Settings.Instance;
			
			teDebugTimeout.Text = settings.DebuggerTimeout.ToString();
			// Tag must hold a boxed int before any parse or save, because both of them read it.
			teDebugTimeout.Tag = settings.DebuggerTimeout;
            spinEditPortNumber.Value = settings.DebuggerPortNumber;
            ceCommitDebug.Checked = settings.CommitAfterDebugExecution;
        }

		public override void SaveConfig()
		{
			DB2Settings settings = DB2Settings.Instance;
			
			// Saves from Tag rather than Text, so a rejected typed value never reaches the
			// settings.
			settings.DebuggerTimeout = (int)teDebugTimeout.Tag;
            settings.CommitAfterDebugExecution = ceCommitDebug.Checked;
            settings.DebuggerPortNumber = (int)spinEditPortNumber.Value;
		}


        #region Component Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2DebugConfigControl));
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.spinEditPortNumber = new DevExpress.XtraEditors.SpinEdit();
            this.labelPortNumber = new System.Windows.Forms.Label();
            this.ceCommitDebug = new DevExpress.XtraEditors.CheckEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.teDebugTimeout = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditPortNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCommitDebug.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teDebugTimeout.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.spinEditPortNumber);
            this.groupBox1.Controls.Add(this.labelPortNumber);
            this.groupBox1.Controls.Add(this.ceCommitDebug);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.teDebugTimeout);
            this.helpTopicProvider.SetHelpFile(this.groupBox1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBox1, "");
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // spinEditPortNumber
            // 
            resources.ApplyResources(this.spinEditPortNumber, "spinEditPortNumber");
            this.helpTopicProvider.SetHelpFile(this.spinEditPortNumber, "");
            this.helpTopicProvider.SetHelpTopic(this.spinEditPortNumber, "");
            this.spinEditPortNumber.Name = "spinEditPortNumber";
            this.spinEditPortNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditPortNumber.Properties.Buttons"))))});
            this.spinEditPortNumber.Properties.IsFloatValue = false;
            this.spinEditPortNumber.Properties.Mask.EditMask = resources.GetString("spinEditPortNumber.Properties.Mask.EditMask");
            this.spinEditPortNumber.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.spinEditPortNumber.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelPortNumber
            // 
            this.helpTopicProvider.SetHelpFile(this.labelPortNumber, "TS95.chm");
            this.helpTopicProvider.SetHelpTopic(this.labelPortNumber, "DB2_Options.htm");
            resources.ApplyResources(this.labelPortNumber, "labelPortNumber");
            this.labelPortNumber.Name = "labelPortNumber";
            // 
            // ceCommitDebug
            // 
            this.helpTopicProvider.SetHelpFile(this.ceCommitDebug, "");
            this.helpTopicProvider.SetHelpTopic(this.ceCommitDebug, "");
            resources.ApplyResources(this.ceCommitDebug, "ceCommitDebug");
            this.ceCommitDebug.Name = "ceCommitDebug";
            this.ceCommitDebug.Properties.Caption = resources.GetString("ceCommitDebug.Properties.Caption");
            // 
            // label2
            // 
            this.helpTopicProvider.SetHelpFile(this.label2, "TS95.chm");
            this.helpTopicProvider.SetHelpTopic(this.label2, "DB2_Options.htm");
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.helpTopicProvider.SetHelpFile(this.label1, "TS95.chm");
            this.helpTopicProvider.SetHelpTopic(this.label1, "DB2_Options.htm");
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // teDebugTimeout
            // 
            resources.ApplyResources(this.teDebugTimeout, "teDebugTimeout");
            this.helpTopicProvider.SetHelpFile(this.teDebugTimeout, "TS95.chm");
            this.helpTopicProvider.SetHelpTopic(this.teDebugTimeout, "DB2_Options.htm");
            this.teDebugTimeout.Name = "teDebugTimeout";
            this.teDebugTimeout.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.teDebugTimeout_ParseEditValue);
            // 
            // DB2DebugConfigControl
            // 
            this.Controls.Add(this.groupBox1);
            this.helpTopicProvider.SetHelpFile(this, "Toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "80");
            this.Name = "DB2DebugConfigControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditPortNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCommitDebug.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teDebugTimeout.Properties)).EndInit();
            this.ResumeLayout(false);

        }

		private void teDebugTimeout_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) {
			try {
				//Tell Framework you handled the parsing event.
				e.Handled = true;
				int val = int.Parse(e.Value.ToString());
				// Accepts 30 to 1800. For example, 45 is stored, while 10 or "abc" brings back the
				// previous Tag value.
				if (val >= 30 && val <= 1800) {
					teDebugTimeout.Tag = val;
				} else {
                    e.Value = teDebugTimeout.Tag.ToString();
				}
			} catch {
                e.Value = teDebugTimeout.Tag.ToString();
			}
		}
		#endregion
	}
}
