/*
 * An options panel for a migration or comparison run, built from DevExpress editors: the user
 * chooses whether to migrate now, open or save the script, generate a report with optional compare
 * details, how conflicts are handled, the output paths and the script encoding. After
 * construction, Init must be called to attach the shared checkbox handler, fill the encoding list
 * and, in compare mode, relabel the options and show the conflict panel. ManageMode should be set
 * before LoadOptions, because LoadOptions reads it and setting cheGenerateReport there runs
 * LockCompareDetailsControls, which reads it as well. GetCurrentOptions and LoadOptions copy
 * checkbox states and paths out of and into a MigrationExecutionOptions object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using System.IO;
using System.Text;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for MigrationExecutionOptionsCtrl.
	/// </summary>
    public partial class MigrationExecutionOptionsCtrl : DorleRia.General.UI.Base.UCBaseDC
    {
        /// <summary>
        /// Dialog filter used by the report path browse button (simpleButton1_Click).
        /// </summary>
        public static readonly string Schema_UI_MigrWizard_PageOptions_RepFileFilter = Properties.Resources.Schema_UI_MigrationWizard_PageOptions_RepFileFilter;

        /// <summary>
        /// Dialog filter used by the script path browse button (simpleButton2_Click).
        /// </summary>
        public static readonly string Schema_UI_MigrWizard_PageOptions_SqlFileFilter = Properties.Resources.Schema_UI_MigrationWizard_PageOptions_SqlFileFilter;


        // Combobox item-class to show various text combos 
        internal sealed class ComboBoxEncoding
        {
            /// <summary>
            /// The wrapped encoding that CharSetCode returns for the selected combo item.
            /// </summary>
            public Encoding Encoding;
            public ComboBoxEncoding(Encoding encoding)
            {
                Encoding = encoding;
            }
            // Text shown in the combobox
            public override string ToString()
            {
                return Encoding.EncodingName;
            }
        }

        /// <summary>
        /// Backing field for ManageMode; only the property setter assigns it, so the panel layout
        /// stays in step with the mode.
        /// </summary>
        private ManageModeInd manageMode;


        public MigrationExecutionOptionsCtrl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        /// <summary>
        /// Initialize the control:
        ///  - Attach generic event handler
        ///  - If compare options, change labels and addtional handling
        /// </summary>
        /// <param name="compare">True: compare mode. False: migrate mode</param>
        public void Init(bool compare)
        {
            // Set up generic event handler for changes
            cheMigrateObjectsNow.CheckedChanged += new EventHandler(settingsChanged);
            // All three of these boxes share settingsChanged, which keeps at least one of them
            // checked.
            cheOpenScriptInEditor.CheckedChanged += new EventHandler(settingsChanged);
            cheSaveScript.CheckedChanged += new EventHandler(settingsChanged);

            // Set the combo box options 
            this.cbeEncoding.Properties.Items.AddRange(new object[] {
                new ComboBoxEncoding(System.Text.Encoding.Default),
                new ComboBoxEncoding(System.Text.Encoding.ASCII),
                new ComboBoxEncoding(System.Text.Encoding.Unicode),
                new ComboBoxEncoding(System.Text.Encoding.BigEndianUnicode),
                new ComboBoxEncoding(System.Text.Encoding.UTF7),
                new ComboBoxEncoding(System.Text.Encoding.UTF8)});
            // Initialize the combo box with default value 
            if (this.cbeEncoding.EditValue == null)
            {
                this.cbeEncoding.EditValue = new ComboBoxEncoding(System.Text.Encoding.Default);
            }

            // In compare mode, some options change and new settings are added
            if (compare)
            {
                label1.Text = Properties.Resources.Schema_UI_SchemaWizard_PageOption_Header;
                cheOpenScriptInEditor.Text = Properties.Resources.Schema_UI_SchemaWizard_PageOption_Open;
                cheGenerateReport.Text = Properties.Resources.Schema_UI_SchemaWizard_PageOption_ReportTo;
                cheSaveScript.Text = Properties.Resources.Schema_UI_SchemaWizard_PageOption_ScriptTo;
            }
            // The conflict radio buttons in panel2 are shown only in compare mode.
            panel2.Visible = compare;
        }


        /// <summary>
        /// Browse button for the report path: the shared dialog opens on the current text, and the
        /// text box changes only when the user confirms with OK.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = "pdf";
            saveFileDialog1.Filter = Schema_UI_MigrWizard_PageOptions_RepFileFilter;
            saveFileDialog1.FileName = tedReportPath.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tedReportPath.Text = saveFileDialog1.FileName;
            }
        }


        /// <summary>
        /// Browse button for the script path; DefaultExt and Filter are set on every click because
        /// saveFileDialog1 is shared with the report button.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = "sql";
            saveFileDialog1.Filter = Schema_UI_MigrWizard_PageOptions_SqlFileFilter;
            saveFileDialog1.FileName = tedScriptPath.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tedScriptPath.Text = saveFileDialog1.FileName;
            }
        }


        /// <summary>
        /// Generic event handler for changes in the checkboxes
        /// </summary>
        /// <param name="sender">Initiator of event</param>
        /// <param name="e">Evennt info</param>
        private void settingsChanged(object sender, EventArgs e)
        {
            // Keeps at least one of migrate now, open in editor and save script checked. Example:
            // only Save script is checked and the user clears it, so all three are false and the
            // sender is checked again; that raises CheckedChanged once more, but now one box is
            // set, so nothing changes.
            if (cheMigrateObjectsNow.Checked == false &&
                cheOpenScriptInEditor.Checked == false &&
                cheSaveScript.Checked == false &&
                sender is DevExpress.XtraEditors.CheckEdit)
            {
                (sender as DevExpress.XtraEditors.CheckEdit).Checked = true;
            }
        }

        /// <summary>
        /// The add-details box is an input to the enable rule for the ignore-equal box, so a change
        /// here reevaluates it.
        /// </summary>
        private void checkEditAddCompareDetails_CheckedChanged(object sender, EventArgs e)
        {
            LockCompareDetailsControls();
        }

        /// <summary>
        /// Wired to cheGenerateReport; both compare-detail boxes depend on the report box.
        /// </summary>
        private void checkEdit3_CheckedChanged(object sender, EventArgs e)
        {
            LockCompareDetailsControls();
        }

        private void LockCompareDetailsControls()
        {
            // Add-details can be used only when a report is generated in Reconcile mode;
            // ignore-equal needs the report box and add-details to be checked, but it does not
            // look at whether add-details is enabled.
            checkEditAddCompareDetails.Enabled = cheGenerateReport.Checked && ManageMode == ManageModeInd.Reconcile;
            checkEditIgnoreEqualObjects.Enabled = cheGenerateReport.Checked && checkEditAddCompareDetails.Checked;
        }

        /// <summary>
        /// Lets the host enable or disable the migrate-now box; its checked state is unchanged.
        /// </summary>
        public bool MigrateObjectsNowEnabled
        {
            get
            {
                return cheMigrateObjectsNow.Enabled;
            }
            set
            {
                cheMigrateObjectsNow.Enabled = value;
            }
        }

        /// <summary>
        /// Any state other than a checked ignore-conflicts radio maps to Stop, including neither
        /// radio being checked.
        /// </summary>
        public MigrationExecutionOptions GetCurrentOptions()
        {

            return new MigrationExecutionOptions
            {
                MigrateObjectsNow = cheMigrateObjectsNow.Checked,
                OpenScriptInEditor = cheOpenScriptInEditor.Checked,
                GenerateReport = cheGenerateReport.Checked,
                AddCompareDetailsToReport = checkEditAddCompareDetails.Checked,
                IgnoreEqualObjects = checkEditIgnoreEqualObjects.Checked,
                SaveScript = cheSaveScript.Checked,
                ConflictResolution = cheIgnoreConflicts.Checked ? MigrationExecutionOptions.ConflictResolutionInd.Ignore : MigrationExecutionOptions.ConflictResolutionInd.Stop,
                ReportPath = tedReportPath.Text,
                ScriptPath = tedScriptPath.Text
            };
        }


        public void LoadOptions(MigrationExecutionOptions opts)
        {
            // The loaded boxes are checked first, so unchecking the others below never leaves all
            // three off, which settingsChanged would undo by checking the box again.
            this.cheMigrateObjectsNow.Checked |= opts.MigrateObjectsNow;
            this.cheOpenScriptInEditor.Checked |= opts.OpenScriptInEditor;
            this.cheSaveScript.Checked |= opts.SaveScript;
            this.cheMigrateObjectsNow.Checked = opts.MigrateObjectsNow;
            this.cheOpenScriptInEditor.Checked = opts.OpenScriptInEditor;
            this.cheGenerateReport.Checked = opts.GenerateReport;
            this.checkEditAddCompareDetails.Checked = opts.AddCompareDetailsToReport;
            this.checkEditIgnoreEqualObjects.Checked = opts.IgnoreEqualObjects;
            this.cheSaveScript.Checked = opts.SaveScript;
            // Both radios share RadioGroupIndex 1, so checking one clears the other.
            if (opts.ConflictResolution == MigrationExecutionOptions.ConflictResolutionInd.Ignore)
            {
                this.cheIgnoreConflicts.Checked = true;
            }
            else
            {
                this.cheStopOnConflicts.Checked = true;
            }

            // Applied after the loaded value, so Sync overrides an Ignore setting in opts.
            if (ManageMode == ManageModeInd.Sync)
            {
                // Always stop on conflicts in sync mode
                this.cheStopOnConflicts.Checked = true;
            }

            // Paths are copied as they are and then rewritten below in Reconcile mode.
            tedReportPath.Text = opts.ReportPath;
            tedScriptPath.Text = opts.ScriptPath;
            //---------------- Added for single schema comparison -------------------------
            if (ManageMode == ManageModeInd.Reconcile)
            {
                // FileInfo throws on an empty or malformed path, so an empty ReportPath or
                // ScriptPath is left as it is.
                FileInfo fi;
                // Only the file name is rewritten, case-sensitively, and the directory is kept;
                // for example out/migration_report.pdf becomes out/comparison_report.pdf, and a
                // name without "migration" stays the same apart from being rebuilt from
                // DirectoryName.
                if (!string.IsNullOrEmpty(tedReportPath.Text))
                {
                    fi = new FileInfo(tedReportPath.Text);
                    tedReportPath.Text = fi.DirectoryName + Path.DirectorySeparatorChar + fi.Name.Replace("migration", "comparison");
                }
                if (!string.IsNullOrEmpty(tedScriptPath.Text))
                {
                    fi = new FileInfo(tedScriptPath.Text);
                    tedScriptPath.Text = fi.DirectoryName + Path.DirectorySeparatorChar + fi.Name.Replace("migration", "comparison");
                }
            }
            //-----------------------------------------------------------------------------
        }

        /// <summary>
        /// Reads the wrapper behind the selected combo item; the setter wraps the given encoding in
        /// a new ComboBoxEncoding and assigns it as the edit value.
        /// </summary>
        public Encoding CharSetCode
        {
            get
            {
                return ((ComboBoxEncoding)this.cbeEncoding.SelectedItem).Encoding;
            }
            set
            {
                this.cbeEncoding.EditValue = new ComboBoxEncoding(value);
            }
        }

        public ManageModeInd ManageMode 
        { 
            get { return manageMode; }
            // In Sync mode the compare-details panel is hidden, and the lower controls move up to
            // its Top so no gap is left.
            set 
            {
                manageMode = value;
                if (manageMode == ManageModeInd.Sync)
                {
                    panelCompareDetailsControls.Visible = false;
                    panelLowerControls.Top = panelCompareDetailsControls.Top;
                }
            }
        }
                
    }
}
