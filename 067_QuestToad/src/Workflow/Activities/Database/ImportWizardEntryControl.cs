/*
 * Edits an ImportWizardActivity's settings: the import template path, the row-count variable name
 * and the connection options. LoadActivityValues copies the activity's values into the editors,
 * detaching their change handlers while it does so. The event handlers then push user edits back
 * through UpdateActivity with property descriptors. The template combo's buttons browse for, edit
 * or build a template through ImportWizard.ImportForAutomation, but only after checking that a
 * connection is available; when embedded SQL is on, the template text is stored on the activity as
 * ImportTemplateXml. UpdateButtons keeps the connection controls consistent with both checkboxes,
 * and UpdateValidationErrors routes validation messages to the matching editor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;

using Quest.Toad.Automation;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.ImportExport;
using Quest.Toad.Workflow.UI;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.ProjectManager;
using Quest.Toad.Util;
using Quest.Toad.Grouping;
using System.IO;

namespace Quest.Toad.Workflow.Activities.Database
{
	public class ImportWizardEntryControl : BaseEntryControl
	{
        /// <summary>
        /// Holds cbeeImportTemplate.Properties, cached in the constructor, so the Enter and
        /// SelectedValueChanged handlers can refill and index the drop-down Items list.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox properties;

		private DevExpress.XtraEditors.CheckEdit cheUseAutConnection;
        private Quest.Toad.Controls.ToadLabel tlblImportTemplate;
        private ComboBoxEditEx cbeeImportTemplate;
        private DatabaseConnectionComboBox DBConnectionComboBox;
        /// <summary>
        /// Last connection reported by DBConnectionComboBox through ConnChanged; reused when the
        /// automation-connection box is checked and the parent activity supplies no connection.
        /// </summary>
        private ConnectionDescription connectionDescription;
        /// <summary>
        /// Set in LoadActivityValues when the parent is a DatabaseConnectionActivity; decides
        /// whether checking the automation-connection box copies the parent's connection
        /// description.
        /// </summary>
        private bool parentHasConnInfo;
        private DevExpress.XtraEditors.TextEdit teRowCountVar;
        private Quest.Toad.Controls.ToadLabel tlblRowCountVarNameLabel;
        private DevExpress.XtraEditors.CheckEdit cheInheritConnection;
			  
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first, because it creates the combo whose Properties are
		/// cached and the connection combo whose event is subscribed here.
		/// </summary>
		public ImportWizardEntryControl()
		{
			InitializeComponent();
            
            properties = cbeeImportTemplate.Properties;
            DBConnectionComboBox.connChanged += new ConnectionChanged(ConnChanged);
            cbeeImportTemplate.Focus();
		}

		/// <summary>
		/// Must run after CurrentActivity is set, since it casts CurrentActivity to
		/// ImportWizardActivity and reads its Parent; any other activity type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public override void LoadActivityValues()
		{
            this.parentHasConnInfo = this.CurrentActivity.Parent is DatabaseConnectionActivity;
            DBConnectionComboBox.CurrentActivity = (ImportWizardActivity)CurrentActivity ;

			// The handler is detached and Interval zeroed while the stored path is written, then
			// Interval is restored to 1000 and the handler reattached, so assigning Text here does
			// not run the write-back handler.
			cbeeImportTemplate.IntervalExpired -= new EventHandler(cbeeImportTemplate_IntervalExpired);
			cbeeImportTemplate.Interval = 0;
            cbeeImportTemplate.Text = cbeeImportTemplate.ToolTip = ((ImportWizardActivity)CurrentActivity).ImportTemplate;
			cbeeImportTemplate.Interval = 1000;
			cbeeImportTemplate.IntervalExpired += new EventHandler(cbeeImportTemplate_IntervalExpired);

            // Detached for the same reason as above, so loading RowCountVar does not call
            // UpdateActivity.
            teRowCountVar.EditValueChanged -= new System.EventHandler(this.teRowCountVar_EditValueChanged);
            teRowCountVar.Text = ((ImportWizardActivity)CurrentActivity).RowCountVar ;
            teRowCountVar.EditValueChanged += new System.EventHandler(this.teRowCountVar_EditValueChanged);

            // Buttons[2] is the third button added in InitializeComponent, the edit glyph. It is
            // enabled only when the template path contains no variable names. Without embedded
            // SQL, the template file must also exist on disk. With embedded SQL the existence
            // check is skipped, because editing works from ImportTemplateXml instead.
            cbeeImportTemplate.Properties.Buttons[2].ToolTip = Global.GetString("Edit selected template");
            cbeeImportTemplate.Properties.Buttons[2].Enabled = BindVariableCheck.VariableNameList(((ImportWizardActivity)CurrentActivity).ImportTemplate).Count == 0;
            if (!cbeeImportTemplate.Properties.Buttons[2].Enabled)
            {
                cbeeImportTemplate.Properties.Buttons[2].ToolTip = Global.GetString("Edit selected template (disabled because import template file name/path references variable(s))") ;
            }
            else if (!AutomationSettings.Instance.UseEmbeddedSQL)
            {
                cbeeImportTemplate.Properties.Buttons[2].Enabled = File.Exists(((ImportWizardActivity)CurrentActivity).ImportTemplate);
                if (!cbeeImportTemplate.Properties.Buttons[2].Enabled)
                {
                    cbeeImportTemplate.Properties.Buttons[2].ToolTip = Global.GetString("Edit selected template (disabled because import template file is not found)");
                }
            }

			cheUseAutConnection.CheckedChanged -= new EventHandler(cheUseAutConnection_CheckedChanged);
            cheUseAutConnection.Checked = ((ImportWizardActivity)CurrentActivity).UseAutomationConnection;
			cheUseAutConnection.CheckedChanged += new EventHandler(cheUseAutConnection_CheckedChanged);

            // Visibility is set here from CanInheritConnection alone; UpdateButtons then narrows
            // it according to the automation-connection box.
            cheInheritConnection.CheckedChanged -= new EventHandler(cheInheritConnection_CheckedChanged);
            cheInheritConnection.Visible = this.CanInheritConnection;
            cheInheritConnection.Checked = (CurrentActivity as ImportWizardActivity).InheritConnection;
            cheInheritConnection.CheckedChanged += new EventHandler(cheInheritConnection_CheckedChanged);

            // Runs last because its result depends on the loaded checked states of both
            // checkboxes.
            UpdateButtons();
		}

        /// <summary>
        /// InitializeComponent sets this editor to buffered firing with a 1000 ms delay. The
        /// trimmed text is saved only when it differs from RowCountVar; for example, "  cnt "
        /// against a stored "cnt" compares equal and nothing is written.
        /// </summary>
        private void teRowCountVar_EditValueChanged(object sender, System.EventArgs e)
        {
            string epRowCountVariableName;

            epRowCountVariableName = teRowCountVar.Text.Trim();

            if (!epRowCountVariableName.Equals(((ImportWizardActivity)CurrentActivity).RowCountVar))
            {
                UpdateActivity(GetPropertyDescriptor("RowCountVar"), epRowCountVariableName);
            }
        }

        /// <summary>
        /// Rebuilds the drop-down every time focus enters the combo. It lists project-manager files
        /// ending in ".tim" as FileDescription items; when the project manager is off, the list
        /// stays empty.
        /// </summary>
        private void cbeeImportTemplate_Enter(object sender, EventArgs e)
        {
            properties.Items.Clear();

            if (AutomationSettings.Instance.UseProjectManager)
            {
                string[] paths = ProjectManagerControl.GetProjectFileList(".tim");

                foreach (string path in paths)
                {
                    FileDescription item = new FileDescription();

                    item.FileName = path;
                    properties.Items.Add(item);
                }
            }
        }

        private void ShowMustHaveAnActiveConnectionMessage()
        {
            ConfirmationForm.Show(Global.MainForm, ConfirmationButtons.OK, DialogResult.Cancel, SystemIcons.Warning, Global.ApplicationTitle,
                Global.GetString("You must have an active connection to use the Import Wizard."));
        }

        private void ShowConnectionIsNotAvailableMessage(string descr)
        {
            ConfirmationForm.Show(Global.MainForm, ConfirmationButtons.OK, DialogResult.Cancel, SystemIcons.Warning, Global.ApplicationTitle,
                Global.GetString("Connection {0} is not available", descr));
        }

		/// <summary>
		/// The index follows the order of the buttons added in InitializeComponent: 0 combo, 1
		/// browse, 2 edit, 3 build. Index 0 is not handled here.
		/// </summary>
		private void cbeeImportTemplate_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			int index = e.Button.Index;

			switch (index)
			{
                case 1:  // Browse for template files
                    // With embedded SQL, CheckFileExists is off, so a name without an existing
                    // file can be chosen. The initial folder falls back to the project-manager
                    // directory when no last-open path is recorded. The chosen path only fills
                    // Text and ToolTip; the activity is updated later by the interval or Leave
                    // handler.
                    OpenFileDialog fileDialog = new OpenFileDialog();
					fileDialog.Title = "Select Import Template File";
					fileDialog.DefaultExt = "tim";
					fileDialog.Filter = "Import template files (*.tim)|*.tim|All files (*.*)|*.*";
					fileDialog.CheckFileExists = !AutomationSettings.Instance.UseEmbeddedSQL;
                    fileDialog.InitialDirectory = String.IsNullOrEmpty(AutomationSettings.Instance.LastFileOpenPath) ? Settings.AnalystSettings.Instance.ProjectManagerDirectory
                                                                                                                    : AutomationSettings.Instance.LastFileOpenPath;
                    if (fileDialog.ShowDialog() == DialogResult.OK)
						cbeeImportTemplate.Text = cbeeImportTemplate.ToolTip = fileDialog.FileName;
					break;
				case 2:  // Edit the selected template file
                    // Edit: a blank combo does nothing. With the automation connection, the
                    // activity needs a ConnectionDescription that resolves to a node. If the
                    // activity's Connection has no DatabaseConnection and there is no global
                    // connection, editing stops; if it has one but no global connection,
                    // Connect(null, null) is called first. Without the automation connection, a
                    // global current connection is required.
                    string importTemplate = cbeeImportTemplate.Text.Trim();
                    if (!String.IsNullOrEmpty(importTemplate))
                    {
                        bool proceed = true;
                        if (((ImportWizardActivity)CurrentActivity).UseAutomationConnection)
                        {
                            ConnectionDescription connDesc = ((ImportWizardActivity)CurrentActivity).ConnectionDescription;
                            // GetNode is called only when connDesc is non-null, so the null check
                            // below can run first without throwing.
                            Node node = connDesc == null ? null : connDesc.GetNode(connDesc);
                            if (connDesc == null)
                            {
                                proceed = false;
                                ShowMustHaveAnActiveConnectionMessage();
                            }
                            else if (node == null)
                            {
                                proceed = false;
                                ShowConnectionIsNotAvailableMessage(connDesc.Description);
                            }
                            else
                            {
                                if (((ImportWizardActivity)CurrentActivity).Connection != null)
                                {
                                    Quest.Toad.Db.Connection conn = ((ImportWizardActivity)CurrentActivity).Connection.DatabaseConnection;
                                    if (conn == null && Global.CurrentConnection == null)
                                    {
                                        proceed = false;
                                        ShowMustHaveAnActiveConnectionMessage();
                                    }
                                    else if (conn != null && Global.CurrentConnection == null)
                                    {
                                        ((ImportWizardActivity)CurrentActivity).Connection.Connect(null, null);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (Global.CurrentConnection == null)
                            {
                                proceed = false;
                                ShowMustHaveAnActiveConnectionMessage();
                            }
                        }
                        if (proceed)
                        {
                            // Stays empty whenever a check below fails, which skips the wizard
                            // call further down.
                            String tempFileName = String.Empty;
                            if (AutomationSettings.Instance.UseEmbeddedSQL)
                            {
                                if (String.IsNullOrEmpty(((ImportWizardActivity)CurrentActivity).ImportTemplateXml))
                                {
                                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Warning, Global.ApplicationTitle,
                                        Global.GetString("Import template is not embedded"), null);
                                }
                                else
                                { // extract embedded template to a file 
                                    // The embedded XML is written to PublishingFileDir under the
                                    // file-name part of the resolved template path, replacing any
                                    // file already there, so the wizard has a real file to open.
                                    tempFileName = Path.Combine(AutomationSettings.Instance.PublishingFileDir, Path.GetFileName(ToadFile.GenerateFullPath(cbeeImportTemplate.Text)));

                                  if (File.Exists(tempFileName))
                                      File.Delete(tempFileName);
                                  File.WriteAllText(Path.GetFullPath(tempFileName), ((ImportWizardActivity)CurrentActivity).ImportTemplateXml);
                                }
                            }
                            else
                            {
                                // Without embedded SQL, an empty path, a path containing variables
                                // or a missing file each show a warning and leave tempFileName
                                // empty.
                                if (String.IsNullOrEmpty(cbeeImportTemplate.Text))
                                {
                                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Warning, Global.ApplicationTitle,
                                        Global.GetString("There is no import template to edit."), null);
                                }
                                else if (BindVariableCheck.VariableNameList(cbeeImportTemplate.Text).Count > 0)
                                {
                                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Warning, Global.ApplicationTitle,
                                        Global.GetString("This import template cannot be located because its path/name references variables."), null);
                                }
                                else if (!File.Exists(cbeeImportTemplate.Text))
                                {
                                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Warning, Global.ApplicationTitle,
                                        Global.GetString("This import template has not been created."), null);
                                }
                                else
                                {
                                    tempFileName = ToadFile.GenerateFullPath(cbeeImportTemplate.Text);
                                }
                            }

                            if (!String.IsNullOrEmpty(tempFileName))
                            {
                                // An empty result means the wizard produced no file. Otherwise,
                                // with embedded SQL, the returned file's text goes through
                                // EmbedQueryInTemplate into ImportTemplateXml. Without it, the
                                // combo shows the new path only when the template was saved under
                                // a different name.
                                string fileName = ImportWizard.ImportForAutomation(tempFileName, null);
                                if (!String.IsNullOrEmpty(fileName))
                                {
                                    if (AutomationSettings.Instance.UseEmbeddedSQL)
                                    {
                                        ((ImportWizardActivity)CurrentActivity).ImportTemplateXml = ImportWizard.EmbedQueryInTemplate(File.ReadAllText(fileName));
                                    }
                                    else
                                    {
                                        if (!fileName.Equals(tempFileName))
                                        {
                                            cbeeImportTemplate.Text = cbeeImportTemplate.ToolTip = fileName;
                                        }
                                    }
                                }
                            }
                        }
                    }
					break;
                // Build: the same connection checks as edit, tracked in go instead of proceed.
                case 3:  // Build a template file
                    bool go = true;
					if (((ImportWizardActivity)CurrentActivity).UseAutomationConnection)
					{
						ConnectionDescription connDesc = ((ImportWizardActivity)CurrentActivity).ConnectionDescription;
						if (connDesc == null)
                        {
                            go = false;
                            ShowMustHaveAnActiveConnectionMessage();
                        }
						else
						{
							Node node = connDesc.GetNode(connDesc);
							if (node == null)
							{
                                go = false;
                                ShowConnectionIsNotAvailableMessage(connDesc.Description);
							}
							else
							{
								if (((ImportWizardActivity)CurrentActivity).Connection != null)
									{
										Quest.Toad.Db.Connection conn = ((ImportWizardActivity)CurrentActivity).Connection.DatabaseConnection;
										if(conn == null && Global.CurrentConnection == null)
										{
                                            go = false;
                                            ShowMustHaveAnActiveConnectionMessage();
										}
										else if(conn != null && Global.CurrentConnection == null)
										{
											((ImportWizardActivity)CurrentActivity).Connection.Connect(null, null);
										}
									}
							}
						}
					}
					else
					{
						if (Global.CurrentConnection == null)
                        {
                            go = false;
                            ShowMustHaveAnActiveConnectionMessage();
						}
					}
                    if (go)
                    {
                        // An empty template name starts the wizard from scratch. The result is
                        // handled as in edit, except the returned path is always written to the
                        // combo.
                        string fileName = ImportWizard.ImportForAutomation(string.Empty, null);
                        if (!String.IsNullOrEmpty(fileName))
                        {
                            if (AutomationSettings.Instance.UseEmbeddedSQL)
                            {
                                ((ImportWizardActivity)CurrentActivity).ImportTemplateXml = ImportWizard.EmbedQueryInTemplate(File.ReadAllText(fileName));
                            }
                            else
                            {
                                cbeeImportTemplate.Text = cbeeImportTemplate.ToolTip = fileName;
                            }
                        }
                    }
					break;
			}
		}

        /// <summary>
        /// Also wired to the combo's Leave event. When UpdateTextEditControl returns true for the
        /// stored template, the combo text is saved as ImportTemplate. With embedded SQL and an
        /// existing file, its text is embedded into ImportTemplateXml, and with the project manager
        /// on, the path is added there.
        /// </summary>
        private void cbeeImportTemplate_IntervalExpired(object sender, EventArgs e)
		{
			if(UpdateTextEditControl(cbeeImportTemplate, ((ImportWizardActivity)CurrentActivity).ImportTemplate ))
            {
				UpdateActivity(GetPropertyDescriptor("ImportTemplate"), cbeeImportTemplate.Text);
                if (AutomationSettings.Instance.UseEmbeddedSQL && File.Exists(cbeeImportTemplate.Text))
                {
                    ((ImportWizardActivity)CurrentActivity).ImportTemplateXml = ImportWizard.EmbedQueryInTemplate(File.ReadAllText(cbeeImportTemplate.Text));
                }
                if (AutomationSettings.Instance.UseProjectManager)
                {
                    SelectFileEditor.AddToProjectManager(cbeeImportTemplate.Text);
                }
        	}
		}

		/// <summary>
		/// Detaches itself while assigning Text, so the assignment cannot re-enter this handler. A
		/// selected index of -1, or an item that is not a FileDescription, leaves the text
		/// unchanged.
		/// </summary>
		private void cbeeImportTemplate_SelectedValueChanged(object sender, EventArgs e)
		{
            cbeeImportTemplate.SelectedValueChanged -= new EventHandler(cbeeImportTemplate_SelectedValueChanged);
            FileDescription selected = cbeeImportTemplate.SelectedIndex >= 0 ? properties.Items[cbeeImportTemplate.SelectedIndex] as FileDescription : null;
            if (selected != null)
                cbeeImportTemplate.Text = selected.FileName;
            cbeeImportTemplate.SelectedValueChanged += new EventHandler(cbeeImportTemplate_SelectedValueChanged);
		}

		/// <summary>
		/// UpdateButtons runs first so visibility follows the new state. When checked, the
		/// connection comes from the parent DatabaseConnectionActivity if there is one, assigned
		/// directly rather than through UpdateActivity. Otherwise it comes from the last combo
		/// choice replayed through ConnChanged. The flag itself is saved last.
		/// </summary>
		private void cheUseAutConnection_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtons();

            if (cheUseAutConnection.Checked && this.parentHasConnInfo)
            {
                ((ImportWizardActivity)CurrentActivity).ConnectionDescription = ((DatabaseConnectionActivity)CurrentActivity.Parent).ConnectionDescription;
            }
            else if (cheUseAutConnection.Checked && !this.parentHasConnInfo && this.connectionDescription != null)
            {
                this.ConnChanged(this.connectionDescription);
            }

            UpdateActivity(GetPropertyDescriptor("UseAutomationConnection"), cheUseAutConnection.Checked);
        }

        private void cheInheritConnection_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtons();
            UpdateActivity(GetPropertyDescriptor("InheritConnection"), cheInheritConnection.Checked);
        }

        /// <summary>
        /// The connection combo is shown only with the automation connection; the inherit box also
        /// needs CanInheritConnection. The combo is disabled only when inheriting is possible and
        /// checked; for example, CanInheritConnection true with the box checked disables it.
        /// </summary>
        private void UpdateButtons()
        {
            this.DBConnectionComboBox.Visible = cheUseAutConnection.Checked;
            this.cheInheritConnection.Visible = cheUseAutConnection.Checked && CanInheritConnection;
            this.DBConnectionComboBox.Enabled = (!CanInheritConnection || !this.cheInheritConnection.Checked);
        }

        /// <summary>
        /// Detaches from connChanged while it runs and reattaches at the end. It records the
        /// description and calls UpdateActivity only when the description differs, by !=, from the
        /// one already on the activity.
        /// </summary>
        private void ConnChanged(ConnectionDescription connDesc)
        {
            this.DBConnectionComboBox.connChanged -= new ConnectionChanged(this.ConnChanged);
            this.connectionDescription = connDesc;
            if (connDesc != ((ImportWizardActivity)CurrentActivity).ConnectionDescription)
            {
                this.UpdateActivity(this.GetPropertyDescriptor("ConnectionDescription"), this.connectionDescription);
            }
            this.DBConnectionComboBox.connChanged += new ConnectionChanged(this.ConnChanged);
        }

        /// <summary>
        /// Errors are grouped by PropertyName: "ImportTemplate" goes to the template combo and
        /// "RowCountVariable" to the row-count box; all other names are ignored. SetControlErrors
        /// is called for both editors even when a list is empty.
        /// </summary>
        public override void UpdateValidationErrors(ValidationErrorCollection errors)
        {
            System.Collections.Generic.List<string> template = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> rowVariable = new System.Collections.Generic.List<string>();
            foreach (ValidationError error in errors)
            {
                switch (error.PropertyName)
                {
                    case "ImportTemplate":
                        template.Add(error.ErrorText);
                        break;
                    case "RowCountVariable":
                        rowVariable.Add(error.ErrorText);
                        break;
                    default:
                        break;
                }
            }
            SetControlErrors(template, cbeeImportTemplate);
            SetControlErrors(rowVariable, teRowCountVar);

        }

        /// <summary>
        /// Evaluated on every access from the current parent, so it reflects the parent at the time
        /// of the call.
        /// </summary>
        private bool CanInheritConnection { get { return BaseConnectionActivity.CanInheritConnection(this.CurrentActivity.Parent); } }

		/// <summary>
		/// The designer container is disposed only on an explicit dispose, before the base class
		/// cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportWizardEntryControl));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            this.cheUseAutConnection = new DevExpress.XtraEditors.CheckEdit();
            this.tlblImportTemplate = new Quest.Toad.Controls.ToadLabel();
            this.cbeeImportTemplate = new Quest.Toad.Workflow.UI.ComboBoxEditEx();
            this.DBConnectionComboBox = new Quest.Toad.Workflow.Activities.Database.DatabaseConnectionComboBox();
            this.teRowCountVar = new DevExpress.XtraEditors.TextEdit();
            this.tlblRowCountVarNameLabel = new Quest.Toad.Controls.ToadLabel();
            this.cheInheritConnection = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseAutConnection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeeImportTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teRowCountVar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheInheritConnection.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cheUseAutConnection
            // 
            this.cheUseAutConnection.Location = new System.Drawing.Point(9, 67);
            this.cheUseAutConnection.Name = "cheUseAutConnection";
            this.cheUseAutConnection.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.cheUseAutConnection.Properties.Appearance.Options.UseBackColor = true;
            this.cheUseAutConnection.Properties.Caption = "Use Automation Connection";
            this.cheUseAutConnection.Size = new System.Drawing.Size(160, 19);
            this.cheUseAutConnection.TabIndex = 2;
            this.cheUseAutConnection.CheckedChanged += new System.EventHandler(this.cheUseAutConnection_CheckedChanged);
            // 
            // tlblImportTemplate
            // 
            this.tlblImportTemplate.AutoSize = true;
            this.tlblImportTemplate.BackColor = System.Drawing.Color.Transparent;
            this.tlblImportTemplate.Location = new System.Drawing.Point(11, 7);
            this.tlblImportTemplate.Name = "tlblImportTemplate";
            this.tlblImportTemplate.Size = new System.Drawing.Size(84, 13);
            this.tlblImportTemplate.TabIndex = 16;
            this.tlblImportTemplate.Text = "Import template";
            this.tlblImportTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbeeImportTemplate
            // 
            this.cbeeImportTemplate.AllowDrop = true;
            this.cbeeImportTemplate.Interval = 0;
            this.cbeeImportTemplate.Location = new System.Drawing.Point(11, 25);
            this.cbeeImportTemplate.Name = "cbeeImportTemplate";
            editorButtonImageOptions3.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions3.Image")));
            editorButtonImageOptions4.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions4.Image")));
            this.cbeeImportTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Choose from files in Project Manager", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Browse for template", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "Edit selected template", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "Build template", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.cbeeImportTemplate.Size = new System.Drawing.Size(381, 22);
            this.cbeeImportTemplate.TabIndex = 1;
            this.cbeeImportTemplate.ToolTipController = this.toolTipController;
            this.cbeeImportTemplate.IntervalExpired += new System.EventHandler(this.cbeeImportTemplate_IntervalExpired);
            this.cbeeImportTemplate.SelectedValueChanged += new System.EventHandler(this.cbeeImportTemplate_SelectedValueChanged);
            this.cbeeImportTemplate.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbeeImportTemplate_ButtonClick);
            this.cbeeImportTemplate.Enter += new System.EventHandler(this.cbeeImportTemplate_Enter);
            this.cbeeImportTemplate.Leave += new System.EventHandler(this.cbeeImportTemplate_IntervalExpired);
            // 
            // DBConnectionComboBox
            // 
            this.DBConnectionComboBox.CurrentActivity = null;
            this.DBConnectionComboBox.InitialText = "Use current connection or select a different connection...";
            this.DBConnectionComboBox.Location = new System.Drawing.Point(11, 92);
            this.DBConnectionComboBox.Name = "DBConnectionComboBox";
            this.DBConnectionComboBox.Size = new System.Drawing.Size(381, 22);
            this.DBConnectionComboBox.TabIndex = 17;
            // 
            // teRowCountVar
            // 
            this.teRowCountVar.Location = new System.Drawing.Point(419, 26);
            this.teRowCountVar.Name = "teRowCountVar";
            this.teRowCountVar.Properties.EditValueChangedDelay = 1000;
            this.teRowCountVar.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.teRowCountVar.Size = new System.Drawing.Size(172, 20);
            this.teRowCountVar.TabIndex = 43;
            // 
            // tlblRowCountVarNameLabel
            // 
            this.tlblRowCountVarNameLabel.AutoSize = true;
            this.tlblRowCountVarNameLabel.Location = new System.Drawing.Point(422, 6);
            this.tlblRowCountVarNameLabel.Name = "tlblRowCountVarNameLabel";
            this.tlblRowCountVarNameLabel.Size = new System.Drawing.Size(131, 13);
            this.tlblRowCountVarNameLabel.TabIndex = 44;
            this.tlblRowCountVarNameLabel.Text = "RowCount variable name:";
            this.tlblRowCountVarNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cheInheritConnection
            // 
            this.cheInheritConnection.Location = new System.Drawing.Point(194, 67);
            this.cheInheritConnection.Name = "cheInheritConnection";
            this.cheInheritConnection.Properties.Caption = "From parent";
            this.cheInheritConnection.Size = new System.Drawing.Size(107, 19);
            this.cheInheritConnection.TabIndex = 45;
            this.cheInheritConnection.ToolTip = "Use connection from parent activity";
            this.cheInheritConnection.CheckedChanged += new System.EventHandler(this.cheInheritConnection_CheckedChanged);
            // 
            // ImportWizardEntryControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cheInheritConnection);
            this.Controls.Add(this.teRowCountVar);
            this.Controls.Add(this.tlblRowCountVarNameLabel);
            this.Controls.Add(this.DBConnectionComboBox);
            this.Controls.Add(this.cbeeImportTemplate);
            this.Controls.Add(this.cheUseAutConnection);
            this.Controls.Add(this.tlblImportTemplate);
            this.Name = "ImportWizardEntryControl";
            this.Size = new System.Drawing.Size(617, 135);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseAutConnection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeeImportTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teRowCountVar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheInheritConnection.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
