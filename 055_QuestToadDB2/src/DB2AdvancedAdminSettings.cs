/*
 * A DB2 advanced administration options page. The constructor copies values from the shared
 * DB2Settings singleton into check boxes and radio pairs, and SaveConfig writes the on-screen
 * state back. Event handlers keep dependent controls enabled only while the option they depend on
 * is on: the preserve-data check box gates the sub-options, the utilities method gates the
 * load/format choice, and export/import locks the file format to IXF. The recovery folder box
 * creates the typed folder on demand. Under an analyst app the whole group is hidden behind a
 * notice label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Settings;
using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
    public sealed class DB2AdvancedAdminSettings : ConfigControl
    {
        /// <summary>
        /// Cached in the constructor; the handlers read DefaultRecoveryPath and UseIxfFormat from
        /// it.
        /// </summary>
        private readonly DB2Settings settings;
        private FolderBrowserDialog folderBrowserDialog;
        private GroupControl grpAdvancedAdmin;
        private CheckEdit cbAdvancedAlterPreserveData;
        private CheckEdit cbLogTableChangesOnRecreate;
        private GroupControl grpPreserveDataOptions;
        private CheckEdit rbUseTempTables;
        private CheckEdit rbUseUtilities;
        private CheckEdit ckedtRecoveryScript;
        private LabelControl lblRecoveryDir;
        private ButtonEdit edtRecoveryDir;
        private SimpleButton btnDefaultFolder;
        private CheckEdit rbUseExportImport;
        private CheckEdit rbUseExportLoad;
        private CheckEdit rbUseIXF;
        private CheckEdit rbUseDel;
        private CheckEdit cbAlwaysGenerateDmlComands;

        public DB2AdvancedAdminSettings()
        {
            InitializeComponent();

            helpTopicProvider.SetHelpFile(this, "Toad.chm");
            helpTopicProvider.SetHelpTopic(this, "54");

            // Must be assigned before any Checked value is set below, because those assignments
            // can raise rbUseExportImport_CheckedChanged, which reads settings.UseIxfFormat.
            settings = DB2Settings.Instance;

            // recovery files and path
            if (settings.RecoveryPath == null)
            {
                // Only a null path falls back to the default; an empty stored string is shown as
                // is.
                edtRecoveryDir.Text = settings.DefaultRecoveryPath;
            }
            else
            {
                edtRecoveryDir.Text = settings.RecoveryPath;
            }

            ckedtRecoveryScript.Checked = settings.GenerateRecoveryScript;

            // advanced alter settings
            cbAdvancedAlterPreserveData.Checked = settings.AdvancedAlterPreserveData;
            cbLogTableChangesOnRecreate.Checked = settings.LogTableChangesOnRecreate;
            // Set directly rather than through cbAdvancedAlterPreserveData_CheckedChanged, which
            // fires only if the assignment changes the value.
            cbLogTableChangesOnRecreate.Enabled = cbAdvancedAlterPreserveData.Checked;

            cbAlwaysGenerateDmlComands.Checked = settings.AlwaysGenerateDmlComands;
            cbAlwaysGenerateDmlComands.Enabled = cbAdvancedAlterPreserveData.Checked;

            // preserve data options
            if (settings.PreserveDataMethod == PreserveDataMethodEnum.CommandsUtilities)
            {
                rbUseUtilities.Checked = true;
            }
            else if (settings.PreserveDataMethod == PreserveDataMethodEnum.TemporaryTables)
            {
                rbUseTempTables.Checked = true;
            }

            grpPreserveDataOptions.Enabled = cbAdvancedAlterPreserveData.Checked;

            if (settings.UseLoadUtil == true)
            {
                rbUseExportImport.Checked = false;
                rbUseExportLoad.Checked = true;
            }
            else
            {
                rbUseExportImport.Checked = true;
                rbUseExportLoad.Checked = false;
                // Called explicitly so the IXF lock applies whether or not the assignment above
                // raised the event.
                rbUseExportImport_CheckedChanged(null, null);
            }

            // Runs after the load/import block, so the stored format overrides the IXF selection
            // the import handler makes.
            if (settings.UseIxfFormat == true)
            {
                rbUseIXF.Checked = true;
                rbUseDel.Checked = false;
            }
            else
            {
                rbUseIXF.Checked = false;
                rbUseDel.Checked = true;
            }

            // Analyst user doesn't have Advanced Administration option
            if (MapValidation.IsAnalystsApp())
            {
                // Added to the page itself at fixed coordinates, since the group it replaces is
                // hidden.
                LabelControl lbl = new LabelControl();
                lbl.Location = new Point(75, 175);
                lbl.BackColor = Color.Transparent;
                lbl.Text = "Advanced Administration not availaible with Analyst license.";
                this.Controls.Add(lbl);
                grpAdvancedAdmin.Visible = false;
            }
        }

        public override void SaveConfig()
        {
            // The path is trimmed only at the end, so leading spaces are saved.
            DB2Settings settings = DB2Settings.Instance;

            settings.GenerateRecoveryScript = ckedtRecoveryScript.Checked;
            settings.RecoveryPath = edtRecoveryDir.Text.TrimEnd();

            settings.AdvancedAlterPreserveData = cbAdvancedAlterPreserveData.Checked;
            settings.LogTableChangesOnRecreate = cbLogTableChangesOnRecreate.Checked;
            settings.AlwaysGenerateDmlComands = cbAlwaysGenerateDmlComands.Checked;

            // preserve data options
            if (rbUseUtilities.Checked)
            {
                settings.PreserveDataMethod = PreserveDataMethodEnum.CommandsUtilities;
            }
            else if (rbUseTempTables.Checked)
            {
                settings.PreserveDataMethod = PreserveDataMethodEnum.TemporaryTables;
            }

            // Each radio pair maps to one flag: Load checked gives UseLoadUtil true, and IXF
            // checked gives UseIxfFormat true.
            settings.UseLoadUtil = rbUseExportLoad.Checked;
            settings.UseIxfFormat = rbUseIXF.Checked;
        }

        /// <summary>
        /// Radios share RadioGroupIndex in pairs: 3 is temp tables vs utilities, 4 is import vs
        /// load, and 5 is IXF vs DEL. Checking one clears the other in its pair.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2AdvancedAdminSettings));
            folderBrowserDialog = new FolderBrowserDialog();
            grpAdvancedAdmin = new GroupControl();
            edtRecoveryDir = new ButtonEdit();
            btnDefaultFolder = new SimpleButton();
            lblRecoveryDir = new LabelControl();
            ckedtRecoveryScript = new CheckEdit();
            grpPreserveDataOptions = new GroupControl();
            rbUseTempTables = new CheckEdit();
            rbUseDel = new CheckEdit();
            rbUseIXF = new CheckEdit();
            rbUseExportLoad = new CheckEdit();
            rbUseExportImport = new CheckEdit();
            rbUseUtilities = new CheckEdit();
            cbAlwaysGenerateDmlComands = new CheckEdit();
            cbLogTableChangesOnRecreate = new CheckEdit();
            cbAdvancedAlterPreserveData = new CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(grpAdvancedAdmin)).BeginInit();
            grpAdvancedAdmin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edtRecoveryDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ckedtRecoveryScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpPreserveDataOptions)).BeginInit();
            grpPreserveDataOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(rbUseTempTables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseDel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseIXF.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseExportLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseExportImport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseUtilities.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbAlwaysGenerateDmlComands.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbLogTableChangesOnRecreate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbAdvancedAlterPreserveData.Properties)).BeginInit();
            SuspendLayout();
            // 
            // grpAdvancedAdmin
            // 
            resources.ApplyResources(grpAdvancedAdmin, "grpAdvancedAdmin");
            grpAdvancedAdmin.Controls.Add(edtRecoveryDir);
            grpAdvancedAdmin.Controls.Add(btnDefaultFolder);
            grpAdvancedAdmin.Controls.Add(lblRecoveryDir);
            grpAdvancedAdmin.Controls.Add(ckedtRecoveryScript);
            grpAdvancedAdmin.Controls.Add(grpPreserveDataOptions);
            grpAdvancedAdmin.Controls.Add(cbAlwaysGenerateDmlComands);
            grpAdvancedAdmin.Controls.Add(cbLogTableChangesOnRecreate);
            grpAdvancedAdmin.Controls.Add(cbAdvancedAlterPreserveData);
            helpTopicProvider.SetHelpFile(grpAdvancedAdmin, "");
            helpTopicProvider.SetHelpTopic(grpAdvancedAdmin, "");
            grpAdvancedAdmin.Name = "grpAdvancedAdmin";
            // 
            // edtRecoveryDir
            // 
            resources.ApplyResources(edtRecoveryDir, "edtRecoveryDir");
            helpTopicProvider.SetHelpFile(edtRecoveryDir, "");
            helpTopicProvider.SetHelpTopic(edtRecoveryDir, "");
            edtRecoveryDir.Name = "edtRecoveryDir";
            edtRecoveryDir.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            edtRecoveryDir.ButtonClick += new ButtonPressedEventHandler(edtRecoveryPath_ButtonClick);
            // 
            // btnDefaultFolder
            // 
            resources.ApplyResources(btnDefaultFolder, "btnDefaultFolder");
            globalImageListManager.SetGlobalImages(btnDefaultFolder, null);
            helpTopicProvider.SetHelpFile(btnDefaultFolder, "");
            helpTopicProvider.SetHelpTopic(btnDefaultFolder, "");
            btnDefaultFolder.Name = "btnDefaultFolder";
            btnDefaultFolder.Click += new EventHandler(btnDefaultFolder_Click);
            // 
            // lblRecoveryDir
            // 
            helpTopicProvider.SetHelpFile(lblRecoveryDir, "");
            helpTopicProvider.SetHelpTopic(lblRecoveryDir, "");
            resources.ApplyResources(lblRecoveryDir, "lblRecoveryDir");
            lblRecoveryDir.Name = "lblRecoveryDir";
            // 
            // ckedtRecoveryScript
            // 
            helpTopicProvider.SetHelpFile(ckedtRecoveryScript, "");
            helpTopicProvider.SetHelpTopic(ckedtRecoveryScript, "");
            resources.ApplyResources(ckedtRecoveryScript, "ckedtRecoveryScript");
            ckedtRecoveryScript.Name = "ckedtRecoveryScript";
            ckedtRecoveryScript.Properties.Caption = resources.GetString("ckedtRecoveryScript.Properties.Caption");
            // 
            // grpPreserveDataOptions
            // 
            resources.ApplyResources(grpPreserveDataOptions, "grpPreserveDataOptions");
            grpPreserveDataOptions.Controls.Add(rbUseTempTables);
            grpPreserveDataOptions.Controls.Add(rbUseDel);
            grpPreserveDataOptions.Controls.Add(rbUseIXF);
            grpPreserveDataOptions.Controls.Add(rbUseExportLoad);
            grpPreserveDataOptions.Controls.Add(rbUseExportImport);
            grpPreserveDataOptions.Controls.Add(rbUseUtilities);
            helpTopicProvider.SetHelpFile(grpPreserveDataOptions, "");
            helpTopicProvider.SetHelpTopic(grpPreserveDataOptions, "");
            grpPreserveDataOptions.Name = "grpPreserveDataOptions";
            grpPreserveDataOptions.TabStop = true;
            // 
            // rbUseTempTables
            // 
            helpTopicProvider.SetHelpFile(rbUseTempTables, "");
            helpTopicProvider.SetHelpTopic(rbUseTempTables, "");
            resources.ApplyResources(rbUseTempTables, "rbUseTempTables");
            rbUseTempTables.Name = "rbUseTempTables";
            rbUseTempTables.Properties.Caption = resources.GetString("rbUseTempTables.Properties.Caption");
            rbUseTempTables.Properties.CheckStyle = CheckStyles.Radio;
            rbUseTempTables.Properties.RadioGroupIndex = 3;
            rbUseTempTables.TabStop = false;
            // 
            // rbUseDel
            // 
            helpTopicProvider.SetHelpFile(rbUseDel, "");
            helpTopicProvider.SetHelpTopic(rbUseDel, "");
            resources.ApplyResources(rbUseDel, "rbUseDel");
            rbUseDel.Name = "rbUseDel";
            rbUseDel.Properties.Caption = resources.GetString("rbUseDel.Properties.Caption");
            rbUseDel.Properties.CheckStyle = CheckStyles.Radio;
            rbUseDel.Properties.RadioGroupIndex = 5;
            rbUseDel.TabStop = false;
            // 
            // rbUseIXF
            // 
            resources.ApplyResources(rbUseIXF, "rbUseIXF");
            helpTopicProvider.SetHelpFile(rbUseIXF, "");
            helpTopicProvider.SetHelpTopic(rbUseIXF, "");
            rbUseIXF.Name = "rbUseIXF";
            rbUseIXF.Properties.Caption = resources.GetString("rbUseIXF.Properties.Caption");
            rbUseIXF.Properties.CheckStyle = CheckStyles.Radio;
            rbUseIXF.Properties.RadioGroupIndex = 5;
            // 
            // rbUseExportLoad
            // 
            helpTopicProvider.SetHelpFile(rbUseExportLoad, "");
            helpTopicProvider.SetHelpTopic(rbUseExportLoad, "");
            resources.ApplyResources(rbUseExportLoad, "rbUseExportLoad");
            rbUseExportLoad.Name = "rbUseExportLoad";
            rbUseExportLoad.Properties.Caption = resources.GetString("rbUseExportLoad.Properties.Caption");
            rbUseExportLoad.Properties.CheckStyle = CheckStyles.Radio;
            rbUseExportLoad.Properties.RadioGroupIndex = 4;
            rbUseExportLoad.TabStop = false;
            // 
            // rbUseExportImport
            // 
            resources.ApplyResources(rbUseExportImport, "rbUseExportImport");
            helpTopicProvider.SetHelpFile(rbUseExportImport, "");
            helpTopicProvider.SetHelpTopic(rbUseExportImport, "");
            rbUseExportImport.Name = "rbUseExportImport";
            rbUseExportImport.Properties.Caption = resources.GetString("rbUseExportImport.Properties.Caption");
            rbUseExportImport.Properties.CheckStyle = CheckStyles.Radio;
            rbUseExportImport.Properties.RadioGroupIndex = 4;
            rbUseExportImport.CheckedChanged += new EventHandler(rbUseExportImport_CheckedChanged);
            // 
            // rbUseUtilities
            // 
            resources.ApplyResources(rbUseUtilities, "rbUseUtilities");
            helpTopicProvider.SetHelpFile(rbUseUtilities, "");
            helpTopicProvider.SetHelpTopic(rbUseUtilities, "");
            rbUseUtilities.Name = "rbUseUtilities";
            rbUseUtilities.Properties.Caption = resources.GetString("rbUseUtilities.Properties.Caption");
            rbUseUtilities.Properties.CheckStyle = CheckStyles.Radio;
            rbUseUtilities.Properties.RadioGroupIndex = 3;
            rbUseUtilities.CheckedChanged += new EventHandler(rbUseUtilities_CheckedChanged);
            // 
            // cbAlwaysGenerateDmlComands
            // 
            helpTopicProvider.SetHelpFile(cbAlwaysGenerateDmlComands, "");
            helpTopicProvider.SetHelpTopic(cbAlwaysGenerateDmlComands, "");
            resources.ApplyResources(cbAlwaysGenerateDmlComands, "cbAlwaysGenerateDmlComands");
            cbAlwaysGenerateDmlComands.Name = "cbAlwaysGenerateDmlComands";
            cbAlwaysGenerateDmlComands.Properties.Caption = resources.GetString("cbAlwaysGenerateDmlComands.Properties.Caption");
            // 
            // cbLogTableChangesOnRecreate
            // 
            helpTopicProvider.SetHelpFile(cbLogTableChangesOnRecreate, "");
            helpTopicProvider.SetHelpTopic(cbLogTableChangesOnRecreate, "");
            resources.ApplyResources(cbLogTableChangesOnRecreate, "cbLogTableChangesOnRecreate");
            cbLogTableChangesOnRecreate.Name = "cbLogTableChangesOnRecreate";
            cbLogTableChangesOnRecreate.Properties.Caption = resources.GetString("cbLogTableChangesOnRecreate.Properties.Caption");
            // 
            // cbAdvancedAlterPreserveData
            // 
            helpTopicProvider.SetHelpFile(cbAdvancedAlterPreserveData, "");
            helpTopicProvider.SetHelpTopic(cbAdvancedAlterPreserveData, "");
            resources.ApplyResources(cbAdvancedAlterPreserveData, "cbAdvancedAlterPreserveData");
            cbAdvancedAlterPreserveData.Name = "cbAdvancedAlterPreserveData";
            cbAdvancedAlterPreserveData.Properties.Caption = resources.GetString("cbAdvancedAlterPreserveData.Properties.Caption");
            cbAdvancedAlterPreserveData.CheckedChanged += new EventHandler(cbAdvancedAlterPreserveData_CheckedChanged);
            // 
            // DB2AdvancedAdminSettings
            // 
            Controls.Add(grpAdvancedAdmin);
            helpTopicProvider.SetHelpFile(this, "TSOptions.chm");
            helpTopicProvider.SetHelpTopic(this, "Database\\DB2_Adv_Admin_Options.htm");
            Name = "DB2AdvancedAdminSettings";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(grpAdvancedAdmin)).EndInit();
            grpAdvancedAdmin.ResumeLayout(false);
            grpAdvancedAdmin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(edtRecoveryDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ckedtRecoveryScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grpPreserveDataOptions)).EndInit();
            grpPreserveDataOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(rbUseTempTables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseDel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseIXF.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseExportLoad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseExportImport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbUseUtilities.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbAlwaysGenerateDmlComands.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbLogTableChangesOnRecreate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbAdvancedAlterPreserveData.Properties)).EndInit();
            ResumeLayout(false);
        }

        private void btnDefaultFolder_Click(object sender, EventArgs e)
        {
            // Changes only the box; nothing is stored until SaveConfig.
            edtRecoveryDir.Text = settings.DefaultRecoveryPath;
        }

        /// <summary>
        /// Creates the typed folder first, so the browser can open on it. If creation fails, for
        /// example on empty text, the error is shown and the dialog still opens.
        /// </summary>
        private void edtRecoveryPath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            string buttonText = edtRecoveryDir.Text.TrimEnd();
            try
            {
                if (!Directory.Exists(buttonText))
                {
                    Directory.CreateDirectory(buttonText);
                }
            }
            catch (Exception exc)
            {
                NotificationManager.PreProcessException(exc);
                ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.GetString("Folder access error"),
                                      exc.Message, null, null, "", "");
            }

            folderBrowserDialog.Description = Global.GetString("Select the templates root folder");
            folderBrowserDialog.SelectedPath = buttonText;
            // A cancelled dialog leaves the typed text as it was.
            if (folderBrowserDialog.ShowDialog(Global.MainForm) == DialogResult.OK)
            {
                edtRecoveryDir.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void cbAdvancedAlterPreserveData_CheckedChanged(object sender, EventArgs e)
        {
            // All dependents follow the preserve-data box, including the recovery script controls,
            // whatever state the recovery script box is in.
            bool enabled = cbAdvancedAlterPreserveData.Checked;
            cbLogTableChangesOnRecreate.Enabled = enabled;
            cbAlwaysGenerateDmlComands.Enabled = enabled;
            grpPreserveDataOptions.Enabled = enabled;
            btnDefaultFolder.Enabled = ckedtRecoveryScript.Enabled = enabled;
            edtRecoveryDir.Enabled = enabled;
        }

        private void ckedtRecoveryScript_Click(object sender, EventArgs e)
        {
            // The folder and its default button are editable only while recovery script generation
            // is checked.
            edtRecoveryDir.Enabled = btnDefaultFolder.Enabled = ckedtRecoveryScript.Checked;
        }

        private void rbUseUtilities_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = rbUseUtilities.Checked;
            // The load/format and recovery controls are usable only with the utilities method.
            rbUseExportImport.Enabled = rbUseExportLoad.Enabled = rbUseIXF.Enabled = rbUseDel.Enabled = enabled;
            btnDefaultFolder.Enabled = edtRecoveryDir.Enabled = ckedtRecoveryScript.Enabled = enabled;
            // Re-applies the import lock, since the line above may have just re-enabled the format
            // radios.
            if (rbUseExportImport.Checked)
            {
                rbUseIXF.Enabled = rbUseDel.Enabled = false;
            }
        }

        private void rbUseExportImport_CheckedChanged(object sender, EventArgs e)
        {
            // Export/import allows only IXF, so IXF is forced on and both format radios are
            // locked.
            if (rbUseExportImport.Checked)
            {
                rbUseIXF.Checked = true;
                rbUseDel.Checked = false;

                rbUseIXF.Enabled = false;
                rbUseDel.Enabled = false;
                return;
            }

            // The format choice is unlocked only under the utilities method. Otherwise it stays in
            // whatever enabled state it had.
            if (rbUseUtilities.Checked)
            {
                rbUseIXF.Enabled = true;
                rbUseDel.Enabled = true;
            }

            // Restores the stored format, not the previous on-screen one. For example, with
            // UseIxfFormat false, choosing Import checks IXF, and switching back to Load checks
            // DEL again.
            rbUseIXF.Checked = settings.UseIxfFormat;
            rbUseDel.Checked = !settings.UseIxfFormat;
        }

        private void edtRecoveryDir_Leave(object sender, EventArgs e)
        {
            // Same folder creation as the browse button, run when focus leaves the box, with no
            // dialog.
            string recoveryPath = edtRecoveryDir.Text.TrimEnd();
            try
            {
                if (!Directory.Exists(recoveryPath))
                {
                    Directory.CreateDirectory(recoveryPath);
                }
            }
            catch (Exception exc)
            {
                NotificationManager.PreProcessException(exc);
                ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.GetString("Folder access error"),
                                      exc.Message, null, null, "", "");
            }
        }
    }
}
