/*
 * Saves the current project to a file, either through a modal dialog or directly through a
 * caller-supplied commander. The constructor that takes an instance fills in the save dialog's
 * filter and default file name from the link parameters. On load, the embedded commander gets a
 * running command manager whose CmdStop event is wired to OnCmdStop. The OK button turns the radio
 * group and check boxes into project options and starts the save. Completion is handled later in
 * OnCmdStop, which records the file, clears the modified flag, closes the dialog with OK and hides
 * the wait panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
    public class FormSaveProject : Base.FormBaseBanned2, ICNSInstantiated, IGUIDHelper
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Panel pnlProject;
        private DevExpress.XtraEditors.TextEdit teFile;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private Label label2;
        private DevExpress.XtraEditors.RadioGroup rgConnectType;
        private DevExpress.XtraEditors.CheckEdit ceIncludeFilter;
        private DevExpress.XtraEditors.CheckEdit ceIncludeMapping;
        private DevExpress.XtraEditors.CheckEdit ceIncludeSettings;
        private SaveFileDialog saveFileDlg;
        /// <summary>
        /// Backs Link and receives ProjectFileName and IsProjectModified after a successful save.
        /// Only the instance constructor sets it, so Link fails while it is null.
        /// </summary>
        private CNSInstance m_cnsminstance;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit teDescription;
        /// <summary>
        /// Created in code rather than by the designer. Interactive saves run through this
        /// commander, and its CmdStop event reports their outcome.
        /// </summary>
        private CNSCommander cnscmder;
        private DevExpress.XtraWaitForm.ProgressPanel pnlWait;
        private String s_GUID;

        public FormSaveProject()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            MyInitializeComponent();
        }
        /// <summary>
        /// Must run after InitializeComponent, because it adds to pnlProject and hooks btnOk, and
        /// both must already exist.
        /// </summary>
        private void MyInitializeComponent()
        {
            this.cnscmder = new CNSCommander();
            this.cnscmder.Location = new System.Drawing.Point(400, 168);
            this.cnscmder.Name = "cnscmder";
            this.cnscmder.Size = new System.Drawing.Size(75, 23);
            this.cnscmder.TabIndex = 13;
            cnscmder.Text = "cnsmCommander1";
            this.pnlProject.Controls.Add(this.cnscmder);
            this.pnlWait.Visible = false;
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDlg.RestoreDirectory = true;
            this.saveFileDlg.Title = "Save as";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnOk.Click += new System.EventHandler(this.btnMake_Click);
        }
        public FormSaveProject(CNSInstance instance) : this()
        {
            this.m_cnsminstance = instance;
            this.saveFileDlg.Filter = this.Link.ProgramPrefix + " Schema Project Files (*." + Link.ProjectExtension + ")|*." + Link.ProjectExtension;
            // Backslashes in the default name become hyphens so that the name is not read as a
            // folder path; for example "a\b-c" becomes "a-b-c".
            this.saveFileDlg.FileName = GetDefaultFile().ToString().Replace("\\","-");
        }
        /// <summary>
        /// Shows the dialog only when cmd is null; the result is then true only if OnCmdStop set
        /// DialogResult to OK. With a commander, the result is true as soon as the save has been
        /// requested, whatever its outcome.
        /// </summary>
        public static bool Execute(object sowner, CNSInstance instance,
            CNSCommander cmd, string file)
        {
            bool bRes = false;
            FormSaveProject frm = new FormSaveProject(instance);
            frm.RefreshStates();
            if (cmd == null)
            {
                frm.ShowDialog(sowner as IWin32Window);
                bRes = (frm.DialogResult == DialogResult.OK);
            }
            else
            {
                CNSProjectOptions Options = new CNSProjectOptions();
                Options.NoConnections = false;
                Options.NoSnapshots = false;
                // This path never shows the form, so OnLoad never prepares a manager; it must be
                // made current here, before DoMakeClick.
                cmd.SetCurrentCmdManager(true);//If null when initializing commander class explicitly create commander manager.
                frm.DoMakeClick(cmd, file, Options);
                bRes = true;
            }
            return bRes;
        }
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (this.saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                this.teFile.Text = this.saveFileDlg.FileName;
            }
            RefreshStates();
        }
        private void RefreshStates()
        {
            // teFile is read-only, so Browse is the only way to fill it, and OK stays disabled
            // until a file is chosen.
            this.btnOk.Enabled = this.teFile.Text != string.Empty;
        }

        /// <summary>
        /// Returns an empty string if either server definition throws, after the exception has been
        /// reported; the dialog then starts with an empty file name.
        /// </summary>
        private string GetDefaultFile()
        {
            //-- file will look like SourceServerDef-TargetServerDef-dd-MM-yy
            String mydate = DateTime.Now.ToString("dd-MM-yy",
                                      System.Globalization.DateTimeFormatInfo.InvariantInfo);
            String file = String.Empty;
            try
            {
                file = Link.SourceServer.Connection.Parameters.GetFullDef("-") + "-" +
                       Link.TargetServer.Connection.Parameters.GetFullDef("-") + "-" + mydate;
            }
            catch (Exception excep)
            {
                Link.Options.DoRaiseException(this,excep);
            }
            return file;
        }
        /// <summary>
        /// The wait panel is shown only after SaveProject returns without throwing, and OnCmdStop
        /// hides it again. If SaveProject throws, the exception is reported and the panel stays
        /// hidden.
        /// </summary>
        private void DoMakeClick(ICNSCommander commander, String file,
                                 CNSProjectOptions options)
        {
            try
            {
                commander.SaveProject(file, options, LogicalCommandArgs.Empty);
                this.pnlWait.Visible = true;
            }
            catch (Exception excep)
            {
                Link.Options.DoRaiseException(this, excep);
            }
        } 

        private void btnMake_Click(object sender, EventArgs e)
        {
            CNSProjectOptions Options = new CNSProjectOptions();
            // rgConnectType starts at 0. Any other index, such as -1 when nothing is selected,
            // leaves both flags at their CNSProjectOptions defaults.
            switch (rgConnectType.SelectedIndex)
            {
                //-- please note there is a special second field for these 2 propoerties 
                //--(a boolean false value means a presence of that element because of naming confusion in the CNSProjectOptions class)

                case 0: //connectivity only
                    Options.NoConnections = false;
                    Options.NoSnapshots = true;
                    break;
                case 1://both schemas and connectivity
                    Options.NoConnections = false;
                    Options.NoSnapshots = false;
                    break;
                case 2://schemas only
                    Options.NoConnections = true;
                    Options.NoSnapshots = false;
                    break;
            }//switch
            Options.IncludeFilter = ceIncludeFilter.Checked;
            Options.IncludeMapping = ceIncludeMapping.Checked;
            Options.IncludePLSettings = ceIncludeSettings.Checked;
            // The description is stored untrimmed, but only when it contains some non-whitespace
            // text.
            if (teDescription.Text.TrimEnd().Length > 0)
            {
                Options.ProjectDescription = teDescription.Text;
            }

            DoMakeClick(this.cnscmder, this.teFile.Text, Options);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //-- instance is set in the constructor
            SetInstance(m_cnsminstance);
            // Must run after SetInstance, so that the commander works against this form's
            // instance.
            ICNSCommander cmder = GetCurrentCommander();
            cmder.SetCurrentCmdManager(true);
        }
        /// <summary>
        /// A manager is created, started and subscribed to only when none exists, so OnCmdStop is
        /// attached once at most. If a manager already exists, this method does not subscribe
        /// OnCmdStop.
        /// </summary>
        private ICNSCommander GetCurrentCommander()
        {
            ICNSCommander mycmder = this.cnscmder;
            if (mycmder.GetCurrentCmdManager() == null)
            {
                mycmder.CreateCmdManager(false);
                mycmder.Start();
                mycmder.CmdStop +=new CmdStopEventHandler(OnCmdStop);
            }
            return mycmder;
        }
        /// <summary>
        /// Ignores every command except CNSCmdSaveProject and its subclasses. Setting DialogResult
        /// to OK closes the modal dialog. A failure with no exception attached is passed over
        /// silently, and the wait panel is hidden in both cases.
        /// </summary>
        private void OnCmdStop(System.Type typeCmd, CommandStopEventArgs e,
                                  params Object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdSaveProject) ||
                typeCmd.IsSubclassOf(typeof(CNSCmdSaveProject)))
            {
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    Link.Options.AddRecentFile(teFile.Text);
                    Link.Options.Save();

                    // Uses teFile.Text, the same path that btnMake_Click passed to the save.
                    CNSParameters target = this.m_cnsminstance.LinkParameters as CNSParameters;
                    target.ProjectFileName = teFile.Text;
                    target.IsProjectModified = false;
                    Link.RaiseRefreshStates();
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    if (e.ErrorException != null)
                    {
                        Link.Options.DoRaiseException(this,
                                                              e.ErrorException);
                    }
                }
                this.pnlWait.Visible = false;
            }
        }
        /// <summary>
        /// Casts LinkParameters again on each access, so it throws if the instance is null or its
        /// parameters are of another type.
        /// </summary>
        public CNSParameters Link
        {
            get
            {
                return (CNSParameters)m_cnsminstance.LinkParameters;
            }
        }
        #region IGUIDHelper Members

        public string GUID
        {
            get { return s_GUID; }
            set { s_GUID = value; }
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSaveProject));
            this.pnlProject = new Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.teDescription = new DevExpress.XtraEditors.TextEdit();
            this.ceIncludeSettings = new DevExpress.XtraEditors.CheckEdit();
            this.ceIncludeMapping = new DevExpress.XtraEditors.CheckEdit();
            this.ceIncludeFilter = new DevExpress.XtraEditors.CheckEdit();
            this.teFile = new DevExpress.XtraEditors.TextEdit();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.label2 = new Label();
            this.rgConnectType = new DevExpress.XtraEditors.RadioGroup();
            this.pnlWait = new DevExpress.XtraWaitForm.ProgressPanel();
            this.pnlMain.SuspendLayout();
            this.pnlProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeSettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeMapping.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgConnectType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlProject);
            this.pnlMain.Size = new System.Drawing.Size(332, 140);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(170, 8);
            // 
            // pnlProject
            // 
            this.pnlProject.Controls.Add(this.pnlWait);
            this.pnlProject.Controls.Add(this.labelControl1);
            this.pnlProject.Controls.Add(this.teDescription);
            this.pnlProject.Controls.Add(this.ceIncludeSettings);
            this.pnlProject.Controls.Add(this.ceIncludeMapping);
            this.pnlProject.Controls.Add(this.ceIncludeFilter);
            this.pnlProject.Controls.Add(this.teFile);
            this.pnlProject.Controls.Add(this.btnBrowse);
            this.pnlProject.Controls.Add(this.label2);
            this.pnlProject.Controls.Add(this.rgConnectType);
            this.pnlProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProject.Location = new System.Drawing.Point(0, 0);
            this.pnlProject.Name = "pnlProject";
            this.pnlProject.Size = new System.Drawing.Size(332, 140);
            this.pnlProject.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(241, 19);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(57, 13);
            this.labelControl1.TabIndex = 83;
            this.labelControl1.Text = "Description:";
            this.labelControl1.Visible = false;
            // 
            // teDescription
            // 
            this.teDescription.Location = new System.Drawing.Point(240, 34);
            this.teDescription.Name = "teDescription";
            this.teDescription.Size = new System.Drawing.Size(85, 20);
            this.teDescription.TabIndex = 82;
            this.teDescription.Visible = false;
            // 
            // ceIncludeSettings
            // 
            this.ceIncludeSettings.Location = new System.Drawing.Point(148, 58);
            this.ceIncludeSettings.Name = "ceIncludeSettings";
            this.ceIncludeSettings.Properties.Caption = "Save settings";
            this.ceIncludeSettings.Size = new System.Drawing.Size(96, 19);
            this.ceIncludeSettings.TabIndex = 81;
            this.ceIncludeSettings.Visible = false;
            // 
            // ceIncludeMapping
            // 
            this.ceIncludeMapping.Location = new System.Drawing.Point(148, 35);
            this.ceIncludeMapping.Name = "ceIncludeMapping";
            this.ceIncludeMapping.Properties.Caption = "Save mapping";
            this.ceIncludeMapping.Size = new System.Drawing.Size(96, 19);
            this.ceIncludeMapping.TabIndex = 81;
            this.ceIncludeMapping.Visible = false;
            // 
            // ceIncludeFilter
            // 
            this.ceIncludeFilter.Location = new System.Drawing.Point(148, 12);
            this.ceIncludeFilter.Name = "ceIncludeFilter";
            this.ceIncludeFilter.Properties.Caption = "Save filter";
            this.ceIncludeFilter.Size = new System.Drawing.Size(75, 19);
            this.ceIncludeFilter.TabIndex = 81;
            this.ceIncludeFilter.Visible = false;
            // 
            // teFile
            // 
            this.teFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teFile.Location = new System.Drawing.Point(19, 106);
            this.teFile.Name = "teFile";
            this.teFile.Properties.Appearance.Options.UseBackColor = true;
            this.teFile.Properties.ReadOnly = true;
            this.teFile.Size = new System.Drawing.Size(225, 20);
            this.teFile.TabIndex = 67;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(250, 105);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 66;
            this.btnBrowse.Text = "&Browse...";
            // 
            // label2
            // 
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(16, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 16);
            this.label2.TabIndex = 65;
            this.label2.Text = "Specify a directory for the project:";
            // 
            // rgConnectType
            // 
            this.rgConnectType.EditValue = 0;
            this.rgConnectType.Location = new System.Drawing.Point(12, 6);
            this.rgConnectType.Name = "rgConnectType";
            this.rgConnectType.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.rgConnectType.Properties.Appearance.Options.UseBackColor = true;
            this.rgConnectType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.rgConnectType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "&Connectivity only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Connectivity &with schemas"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Sc&hemas only")});
            this.rgConnectType.Size = new System.Drawing.Size(232, 78);
            this.rgConnectType.TabIndex = 64;
            // 
            // pnlWait
            // 
            this.pnlWait.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlWait.Appearance.Options.UseBackColor = true;
            this.pnlWait.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.pnlWait.AppearanceCaption.Options.UseFont = true;
            this.pnlWait.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pnlWait.AppearanceDescription.Options.UseFont = true;
            this.pnlWait.Caption = "Please wait...";
            this.pnlWait.Description = "";
            this.pnlWait.Location = new System.Drawing.Point(66, 51);
            this.pnlWait.Name = "pnlWait";
            this.pnlWait.Size = new System.Drawing.Size(200, 39);
            this.pnlWait.TabIndex = 86;
            // 
            // FormSaveProject
            // 
            this.ClientSize = new System.Drawing.Size(332, 239);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HeaderText = "Select the configuration options and the directory where the project will be saved" +
                ".";
            this.MainHeaderText = "Saving current project";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSaveProject";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Save as";
            this.TopBanner = ((System.Drawing.Image)(resources.GetObject("$this.TopBanner")));
            this.pnlMain.ResumeLayout(false);
            this.pnlProject.ResumeLayout(false);
            this.pnlProject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeSettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeMapping.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgConnectType.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
