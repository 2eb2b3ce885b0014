/*
 * Wizard page shown after a synchronization script is generated; it displays the script read-only
 * and lets the user choose what happens next. Callers fill ScriptText, may restrict running
 * through CanExecute, and read the choices through IsRunChecked, IsOpenChecked,
 * IsGenerateSelfExeChecked and IsCompareAfter. Compare-after stays enabled only while the run
 * option is chosen. OnLoad configures the editor from LinkParameters, and Init puts an editor name
 * into the open option's caption.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Office.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DorleRia.General.Sys;
using Color=System.Drawing.Color;
using DorleRia.General.UI.Properties;

namespace DorleRia.General.UI.WizardPages
{
    public class SyncGenerationCompletedPage : WizardBaseSC
    {
        #region Resources

        public static readonly string resSchema_UI_OpenWithDefault = Resources.Schema_UI_OpenWithDefault;
        #endregion

        #region Vars
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBack;
        private DevExpress.XtraEditors.CheckEdit ceRunScript;
        private DevExpress.XtraEditors.CheckEdit ceSaveScript;
        private System.Windows.Forms.Label labScriptReady;
        private System.Windows.Forms.Panel pnl_top;
        private DevExpress.XtraEditors.CheckEdit ceGenerate;
        private DevExpress.XtraEditors.CheckEdit ceOpenScript;
        private DevExpress.XtraEditors.CheckEdit ceCompareDB;
        private SyntaxEditorAdv sea_Script;
        
        #endregion

        #region Inherited
        public SyncGenerationCompletedPage(CNSParameters link)
            : base(link)
        {
            InitializeComponent();
            // Attached after InitializeComponent, so the designer's EditValue on ceRunScript does
            // not raise it.
            ceRunScript.CheckedChanged += ceOpenScript_CheckedChanged;

            // Checking the open option in radio group 0 clears ceRunScript, which raises the
            // handler. As a result, ceCompareDB starts disabled even though the designer checked
            // both run and compare.
            ceOpenScript.Checked = true;
            TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.wzrd_scrip_generated.bmp");
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SEDocumentAdv seDocumentAdv1 = new SEDocumentAdv();
            this.pnlBack = new System.Windows.Forms.Panel();
            this.sea_Script = new SyntaxEditorAdv();
            this.pnl_top = new System.Windows.Forms.Panel();
            this.ceCompareDB = new DevExpress.XtraEditors.CheckEdit();
            this.ceGenerate = new DevExpress.XtraEditors.CheckEdit();
            this.ceSaveScript = new DevExpress.XtraEditors.CheckEdit();
            this.labScriptReady = new System.Windows.Forms.Label();
            this.ceOpenScript = new DevExpress.XtraEditors.CheckEdit();
            this.ceRunScript = new DevExpress.XtraEditors.CheckEdit();
            this.pnlBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sea_Script)).BeginInit();
            this.pnl_top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceCompareDB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGenerate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSaveScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOpenScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRunScript.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.Controls.Add(this.sea_Script);
            this.pnlBack.Controls.Add(this.pnl_top);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Padding = new System.Windows.Forms.Padding(11);
            this.pnlBack.Size = new System.Drawing.Size(550, 328);
            this.pnlBack.TabIndex = 13;
            // 
            // sea_Script
            // 
            this.sea_Script.Dock = System.Windows.Forms.DockStyle.Fill;
            seDocumentAdv1.ComparedDocs = null;
            this.sea_Script.Document = seDocumentAdv1;
            this.sea_Script.HighlightBackColor = System.Drawing.SystemColors.WindowText;
            this.sea_Script.HighlightForeColor = System.Drawing.SystemColors.Window;
            this.sea_Script.HighlightModificationBackColor = System.Drawing.SystemColors.WindowText;
            this.sea_Script.HighlightModificationForeColor = System.Drawing.SystemColors.Window;
            this.sea_Script.Location = new System.Drawing.Point(11, 72);
            this.sea_Script.Name = "sea_Script";
            this.sea_Script.Size = new System.Drawing.Size(528, 245);
            this.sea_Script.TabIndex = 15;
            // 
            // pnl_top
            // 
            this.pnl_top.Controls.Add(this.ceCompareDB);
            this.pnl_top.Controls.Add(this.ceGenerate);
            this.pnl_top.Controls.Add(this.ceSaveScript);
            this.pnl_top.Controls.Add(this.labScriptReady);
            this.pnl_top.Controls.Add(this.ceOpenScript);
            this.pnl_top.Controls.Add(this.ceRunScript);
            this.pnl_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_top.Location = new System.Drawing.Point(11, 11);
            this.pnl_top.Name = "pnl_top";
            this.pnl_top.Size = new System.Drawing.Size(528, 61);
            this.pnl_top.TabIndex = 14;
            // 
            // ceCompareDB
            // 
            this.ceCompareDB.EditValue = true;
            this.ceCompareDB.Location = new System.Drawing.Point(272, 34);
            this.ceCompareDB.Name = "ceCompareDB";
            this.ceCompareDB.Properties.Caption = "Compare databases after";
            this.ceCompareDB.Size = new System.Drawing.Size(178, 19);
            this.ceCompareDB.TabIndex = 9;
            // 
            // ceGenerate
            // 
            this.ceGenerate.Location = new System.Drawing.Point(8, 34);
            this.ceGenerate.Name = "ceGenerate";
            this.ceGenerate.Properties.Caption = "Generate self-executable package";
            this.ceGenerate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceGenerate.Properties.RadioGroupIndex = 0;
            this.ceGenerate.Size = new System.Drawing.Size(222, 19);
            this.ceGenerate.TabIndex = 8;
            this.ceGenerate.TabStop = false;
            this.ceGenerate.Visible = false;
            // 
            // ceSaveScript
            // 
            this.ceSaveScript.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ceSaveScript.Location = new System.Drawing.Point(8, 80);
            this.ceSaveScript.Name = "ceSaveScript";
            this.ceSaveScript.Properties.Caption = "Save SQL script on disk";
            this.ceSaveScript.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceSaveScript.Properties.RadioGroupIndex = 0;
            this.ceSaveScript.Size = new System.Drawing.Size(222, 19);
            this.ceSaveScript.TabIndex = 2;
            this.ceSaveScript.TabStop = false;
            this.ceSaveScript.Visible = false;
            // 
            // labScriptReady
            // 
            this.labScriptReady.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labScriptReady.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labScriptReady.Location = new System.Drawing.Point(0, 0);
            this.labScriptReady.Name = "labScriptReady";
            this.labScriptReady.Size = new System.Drawing.Size(368, 16);
            this.labScriptReady.TabIndex = 1;
            this.labScriptReady.Text = "The synchronization script is ready to be used. Select next step:";
            // 
            // ceOpenScript
            // 
            this.ceOpenScript.Location = new System.Drawing.Point(8, 16);
            this.ceOpenScript.Name = "ceOpenScript";
            this.ceOpenScript.Properties.Caption = "Open script in {0}";
            this.ceOpenScript.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceOpenScript.Properties.RadioGroupIndex = 0;
            this.ceOpenScript.Size = new System.Drawing.Size(241, 19);
            this.ceOpenScript.TabIndex = 6;
            this.ceOpenScript.TabStop = false;
            // 
            // ceRunScript
            // 
            this.ceRunScript.EditValue = true;
            this.ceRunScript.Location = new System.Drawing.Point(255, 16);
            this.ceRunScript.Name = "ceRunScript";
            this.ceRunScript.Properties.Caption = "Run script immediately";
            this.ceRunScript.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.ceRunScript.Properties.RadioGroupIndex = 0;
            this.ceRunScript.Size = new System.Drawing.Size(200, 19);
            this.ceRunScript.TabIndex = 3;
            // 
            // SyncGenerationCompletedPage
            // 
            this.Controls.Add(this.pnlBack);
            this.Name = "SyncGenerationCompletedPage";
            this.Size = new System.Drawing.Size(550, 328);
            this.pnlBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sea_Script)).EndInit();
            this.pnl_top.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceCompareDB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGenerate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSaveScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOpenScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRunScript.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only ceRunScript raises this handler, so compare-after can be changed only while running
        /// is selected.
        /// </summary>
        private void ceOpenScript_CheckedChanged(object sender, EventArgs e)
        {
            ceCompareDB.Enabled = ceRunScript.Checked;
        }

        /// <summary>
        /// text
        /// </summary>
        public string ScriptText
        {
            // The editor's whole text, which callers set to the generated script.
            get { return sea_Script.Text; }
            set { sea_Script.Text = value; }
        }

        /// <summary>
        /// SyntaxEditor
        /// </summary>
        public SyntaxEditorAdv SyntaxEditor
        {
            get { return sea_Script; }
        }

        /// <summary>
        /// Is the "Run script..." option is selected?
        /// </summary>
        public bool IsRunChecked
        {
            get { return ceRunScript.Checked; }
        }

        /// <summary>
        /// Is the "Generate Self-Executable script..." option is selected?
        /// </summary>
        public bool IsGenerateSelfExeChecked
        {
            get { return ceGenerate.Checked; }
        }

        /// <summary>
        /// Is the "Open Script..." option is selected?
        /// </summary>
        public bool IsOpenChecked
        {
            get { return ceOpenScript.Checked; }
        }

        /// <summary>
        /// Gets a value indicating whether this script can be executed.
        /// </summary>
        /// <value><c>true</c> if this script can be executed; otherwise, <c>false</c>.</value>
        public bool CanExecute
        {
            get
            {
                return ceRunScript.Enabled;
            }
            // Whatever the value, the setter selects the open option and disables compare-after.
            // For example, CanExecute = true only enables ceRunScript and still leaves the open
            // option selected.
            set
            {
                ceRunScript.Enabled = value;
                ceOpenScript.Checked = true;
                ceCompareDB.Enabled = false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether schemas are compared after last step of synchroniziation.
        /// </summary>
        /// <value>
        ///     <c>true</c> if [is compare after]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCompareAfter
        {
            get { return ceCompareDB.Checked; }
        }

        /// <summary>
        /// Configures the editor from LinkParameters: assembly name, default syntax language, a
        /// line number margin of 30, window background, and read-only mode with the indicator
        /// margin off.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.SyntaxEditor.AddParameter(SyntaxEditorAdv.Parameters.AssemblyName, true, LinkParameters.InstanceAssembly.GetName(), null);
            this.SyntaxEditor.SetSyntaxLanguage(LinkParameters.DefaultSynLanguage, true);
            this.SyntaxEditor.AddParameter(SyntaxEditorAdv.Parameters.LineNumberMargin, true, 30, null);
            this.SyntaxEditor.BackColor = System.Drawing.SystemColors.Window;
            this.SyntaxEditor.SetSettings(SyntaxEditorAdv.Settings.ReadOnly | SyntaxEditorAdv.Settings.IndicatorMarginOff);
        }

        /// <summary>
        /// Fills the {0} placeholder in the open option's text with the default-editor resource for
        /// console applications, or with a fixed editor name otherwise. After the first call the
        /// placeholder is gone, so repeating Init leaves the text as it is unless the inserted name
        /// contains braces.
        /// </summary>
        public override void Init()
        {
            base.Init();
            switch (LinkParameters.UsedBy.ApplicationType)
            {
                case ApplicationInd.Console:
                    ceOpenScript.Text = String.Format(ceOpenScript.Text, resSchema_UI_OpenWithDefault);
                    break;
                default:
                    ceOpenScript.Text = String.Format(ceOpenScript.Text, "TOAD Editor");
                    break;
            }
        }
    }
}
