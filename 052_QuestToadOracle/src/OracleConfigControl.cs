/*
 * Shows Oracle options on a settings page and saves them back. The constructor copies values from
 * OracleSettings into the editors, and from OracleProviderSettings too when running as the
 * analysts app. SaveConfig writes the editor values back to the same singletons. Event handlers
 * keep dependent editors in step: picking a data type enables or clears the length box, the
 * fetch-size default checkbox locks the spin edit, and two browse buttons share one
 * OpenFileDialog. The data-type list is read from the current connection, so with no connection
 * the data-type combo is disabled.
 */
using Quest.Toad.Controls;
using Quest.Toad.Map;
using Quest.Toad.Trl;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.Oracle
{
    /// <summary>
    /// Configuration control.
    /// </summary>
    sealed public class OracleConfigControl : Quest.Toad.Settings.ConfigControl
    {

        #region private declarations
        private DevExpress.XtraEditors.CheckEdit cedShowSystemObjects;
        private DevExpress.XtraEditors.CheckEdit cedShowNestedDeps;
        private DevExpress.XtraEditors.ButtonEdit newConnectionScript;
        private DevExpress.XtraEditors.CheckEdit newConnectionScriptCheck;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraEditors.GroupControl gbSqlPlus;
        private DevExpress.XtraEditors.TextEdit edSqlPlusParameters;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.GroupControl gbDefTableCol;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.ComboBoxEdit cmbColDataType;
        private DevExpress.XtraEditors.TextEdit edColLength;
        private DevExpress.XtraEditors.ButtonEdit edSqlPlusCommand;
        private DevExpress.XtraEditors.TextEdit edSqlPlusMenuName;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.GroupControl groupControlOdbcDefault;
        private DevExpress.XtraEditors.LabelControl labelControlDefaultOdbcDriver;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private ConnectionManager.OdbcDriversCombo odbcDriversCombo1;
        private DevExpress.XtraEditors.CheckEdit fetchSizeDefault;
        private Controls.ToadSpinEdit fetchSize;
        private Controls.ToadLabel fetchSizeLabel;
        private System.ComponentModel.Container components = null;
        #endregion

        #region public declarations
        /// <summary>
        /// Creates a new instance of OracleConfigControl.
        /// </summary>
        public OracleConfigControl()
		{
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Lets the driver combo offer 64-bit drivers, which the suffixed name chosen below
            // relies on.
            this.odbcDriversCombo1.Allow64BitODBC = true;

            OracleSettings settings = OracleSettings.Instance;

            this.cedShowSystemObjects.Checked = settings.ShowSystemObjects;
            this.newConnectionScriptCheck.Checked = settings.NewConnectionScriptEnabled;
            this.newConnectionScript.EditValue = settings.NewConnectionScript;
            this.edSqlPlusCommand.EditValue = settings.SqlPlusCommand;
            this.edSqlPlusParameters.Text = settings.SqlPlusCommandParameters;
            this.edSqlPlusMenuName.Text = settings.SqlPlusCommandCaption;

            // The list is filled before the saved type is assigned, so the saved name can be
            // matched against loaded items.
            this.LoadDataTypes();
            // load column tab settings
            if (!string.IsNullOrEmpty(settings.DefaultColumnDataType))
                this.cmbColDataType.Text = settings.DefaultColumnDataType;
            else
                this.cmbColDataType.Text = Doe.Utils.DoeUtils.DefaultDataType;

            // The length is assigned after the data type, so a reset made by LetColumnLenEnabled
            // through the selection-change handler does not replace the stored length.
            if (!string.IsNullOrEmpty(settings.DefaultColumnLength.ToString()))
                this.edColLength.Text = settings.DefaultColumnLength.ToString();
            else
                this.edColLength.Text = Doe.Utils.DoeUtils.DefaultDataTypeLength;

            // The ODBC group is hidden outside the analysts app, and SaveConfig repeats this
            // check, so provider settings are read and written only there.
            bool isAnalyst = MapValidation.IsAnalystsApp();
            this.groupControlOdbcDefault.Visible = isAnalyst;
            if (isAnalyst)
            {
                OracleProviderSettings providerSettings = OracleProviderSettings.Instance;
                // The stored driver name and 64-bit flag are joined by appending
                // Connection.SuffixFor64Bit when the flag is set. SaveConfig stores them as the
                // separate name and flag again.
                odbcDriversCombo1.SelectedODBCDriver = providerSettings.IsDefaultODBC64Bit ? providerSettings.DefaultOdbcDriver + Quest.Toad.Db.Connection.SuffixFor64Bit : providerSettings.DefaultOdbcDriver;
            }
            // A fetch size of zero or less means the default. For example, 500 shows 500 with the
            // default box unchecked, while 0 shows 0 with the box checked, and the CheckedChanged
            // handler then disables the spin edit.
            int fetch = settings.QueryFetchSize;
            if (fetch > 0)
            {
                fetchSize.Value = fetch;
                fetchSizeDefault.Checked = false;
            }
            else
            {
                fetchSize.Value = 0;
                fetchSizeDefault.Checked = true;
            }
        }

        /// <summary>
        /// Saves configuration.
        /// </summary>
        override public void SaveConfig()
        {
            OracleSettings settings = OracleSettings.Instance;

            settings.ShowSystemObjects = this.cedShowSystemObjects.Checked;
            settings.NewConnectionScript = (string)this.newConnectionScript.EditValue;
            settings.NewConnectionScriptEnabled = this.newConnectionScriptCheck.Checked;
            settings.SqlPlusCommand = (string)this.edSqlPlusCommand.EditValue;
            settings.SqlPlusCommandParameters = this.edSqlPlusParameters.Text;
            settings.SqlPlusCommandCaption = this.edSqlPlusMenuName.Text;

            settings.DefaultColumnDataType = this.cmbColDataType.Text;
            // An empty length box, which is what a non-length type leaves, keeps the previously
            // stored length. int.Parse throws FormatException for text that is not an integer, and
            // the editor caps entry at four characters.
            if (!string.IsNullOrEmpty(this.edColLength.Text))
                settings.DefaultColumnLength = int.Parse(this.edColLength.Text);

            if (MapValidation.IsAnalystsApp())
            {
                OracleProviderSettings.Instance.DefaultOdbcDriver = odbcDriversCombo1.SelectedODBCDriver;
                OracleProviderSettings.Instance.IsDefaultODBC64Bit = odbcDriversCombo1.IsSelectedODBC64Bit();
            }
            // A checked default is stored as 0, the value the constructor reads back as use the
            // default.
            if (fetchSizeDefault.Checked)
                settings.QueryFetchSize = 0;
            else
                settings.QueryFetchSize = (int)fetchSize.Value;
        }

		#endregion
		#region Clean up

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleConfigControl));
            this.cedShowSystemObjects = new DevExpress.XtraEditors.CheckEdit();
            this.cedShowNestedDeps = new DevExpress.XtraEditors.CheckEdit();
            this.newConnectionScript = new DevExpress.XtraEditors.ButtonEdit();
            this.newConnectionScriptCheck = new DevExpress.XtraEditors.CheckEdit();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.gbSqlPlus = new DevExpress.XtraEditors.GroupControl();
            this.edSqlPlusMenuName = new DevExpress.XtraEditors.TextEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.edSqlPlusCommand = new DevExpress.XtraEditors.ButtonEdit();
            this.edSqlPlusParameters = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gbDefTableCol = new DevExpress.XtraEditors.GroupControl();
            this.edColLength = new DevExpress.XtraEditors.TextEdit();
            this.cmbColDataType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupControlOdbcDefault = new DevExpress.XtraEditors.GroupControl();
            this.odbcDriversCombo1 = new Quest.Toad.ConnectionManager.OdbcDriversCombo();
            this.labelControlDefaultOdbcDriver = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.fetchSizeDefault = new DevExpress.XtraEditors.CheckEdit();
            this.fetchSize = new Quest.Toad.Controls.ToadSpinEdit();
            this.fetchSizeLabel = new Quest.Toad.Controls.ToadLabel();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cedShowSystemObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cedShowNestedDeps.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newConnectionScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newConnectionScriptCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSqlPlus)).BeginInit();
            this.gbSqlPlus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSqlPlusMenuName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSqlPlusCommand.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSqlPlusParameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDefTableCol)).BeginInit();
            this.gbDefTableCol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edColLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColDataType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlOdbcDefault)).BeginInit();
            this.groupControlOdbcDefault.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fetchSizeDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fetchSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.SuspendLayout();
            // 
            // cedShowSystemObjects
            // 
            this.helpTopicProvider.SetHelpFile(this.cedShowSystemObjects, "");
            this.helpTopicProvider.SetHelpTopic(this.cedShowSystemObjects, "");
            resources.ApplyResources(this.cedShowSystemObjects, "cedShowSystemObjects");
            this.cedShowSystemObjects.Name = "cedShowSystemObjects";
            this.cedShowSystemObjects.Properties.Caption = resources.GetString("cedShowSystemObjects.Properties.Caption");
            // 
            // cedShowNestedDeps
            // 
            resources.ApplyResources(this.cedShowNestedDeps, "cedShowNestedDeps");
            this.helpTopicProvider.SetHelpFile(this.cedShowNestedDeps, "");
            this.helpTopicProvider.SetHelpTopic(this.cedShowNestedDeps, "");
            this.cedShowNestedDeps.Name = "cedShowNestedDeps";
            this.cedShowNestedDeps.Properties.Caption = resources.GetString("cedShowNestedDeps.Properties.Caption");
            // 
            // newConnectionScript
            // 
            this.helpTopicProvider.SetHelpFile(this.newConnectionScript, "");
            this.helpTopicProvider.SetHelpTopic(this.newConnectionScript, "");
            resources.ApplyResources(this.newConnectionScript, "newConnectionScript");
            this.newConnectionScript.Name = "newConnectionScript";
            this.newConnectionScript.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.newConnectionScript.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.newConnectionScript_ButtonClick);
            // 
            // newConnectionScriptCheck
            // 
            this.helpTopicProvider.SetHelpFile(this.newConnectionScriptCheck, "");
            this.helpTopicProvider.SetHelpTopic(this.newConnectionScriptCheck, "");
            resources.ApplyResources(this.newConnectionScriptCheck, "newConnectionScriptCheck");
            this.newConnectionScriptCheck.Name = "newConnectionScriptCheck";
            this.newConnectionScriptCheck.Properties.Caption = resources.GetString("newConnectionScriptCheck.Properties.Caption");
            // 
            // gbSqlPlus
            // 
            this.gbSqlPlus.Controls.Add(this.edSqlPlusMenuName);
            this.gbSqlPlus.Controls.Add(this.label5);
            this.gbSqlPlus.Controls.Add(this.edSqlPlusCommand);
            this.gbSqlPlus.Controls.Add(this.edSqlPlusParameters);
            this.gbSqlPlus.Controls.Add(this.label2);
            this.gbSqlPlus.Controls.Add(this.label1);
            resources.ApplyResources(this.gbSqlPlus, "gbSqlPlus");
            this.helpTopicProvider.SetHelpFile(this.gbSqlPlus, "");
            this.helpTopicProvider.SetHelpTopic(this.gbSqlPlus, "");
            this.gbSqlPlus.Name = "gbSqlPlus";
            // 
            // edSqlPlusMenuName
            // 
            this.helpTopicProvider.SetHelpFile(this.edSqlPlusMenuName, "");
            this.helpTopicProvider.SetHelpTopic(this.edSqlPlusMenuName, "");
            resources.ApplyResources(this.edSqlPlusMenuName, "edSqlPlusMenuName");
            this.edSqlPlusMenuName.Name = "edSqlPlusMenuName";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.helpTopicProvider.SetHelpFile(this.label5, "");
            this.helpTopicProvider.SetHelpTopic(this.label5, "");
            this.label5.Name = "label5";
            // 
            // edSqlPlusCommand
            // 
            this.helpTopicProvider.SetHelpFile(this.edSqlPlusCommand, "");
            this.helpTopicProvider.SetHelpTopic(this.edSqlPlusCommand, "");
            resources.ApplyResources(this.edSqlPlusCommand, "edSqlPlusCommand");
            this.edSqlPlusCommand.Name = "edSqlPlusCommand";
            this.edSqlPlusCommand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edSqlPlusCommand.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSqlPlusCommand_ButtonClick);
            // 
            // edSqlPlusParameters
            // 
            this.helpTopicProvider.SetHelpFile(this.edSqlPlusParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.edSqlPlusParameters, "");
            resources.ApplyResources(this.edSqlPlusParameters, "edSqlPlusParameters");
            this.edSqlPlusParameters.Name = "edSqlPlusParameters";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // gbDefTableCol
            // 
            this.gbDefTableCol.Controls.Add(this.edColLength);
            this.gbDefTableCol.Controls.Add(this.cmbColDataType);
            this.gbDefTableCol.Controls.Add(this.label4);
            this.gbDefTableCol.Controls.Add(this.label3);
            resources.ApplyResources(this.gbDefTableCol, "gbDefTableCol");
            this.helpTopicProvider.SetHelpFile(this.gbDefTableCol, "");
            this.helpTopicProvider.SetHelpTopic(this.gbDefTableCol, "");
            this.gbDefTableCol.Name = "gbDefTableCol";
            // 
            // edColLength
            // 
            this.helpTopicProvider.SetHelpFile(this.edColLength, "");
            this.helpTopicProvider.SetHelpTopic(this.edColLength, "");
            resources.ApplyResources(this.edColLength, "edColLength");
            this.edColLength.Name = "edColLength";
            this.edColLength.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edColLength.Properties.MaxLength = 4;
            // 
            // cmbColDataType
            // 
            this.helpTopicProvider.SetHelpFile(this.cmbColDataType, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbColDataType, "");
            resources.ApplyResources(this.cmbColDataType, "cmbColDataType");
            this.cmbColDataType.Name = "cmbColDataType";
            this.cmbColDataType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbColDataType.Properties.Buttons"))))});
            this.cmbColDataType.Properties.Sorted = true;
            this.cmbColDataType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbColDataType.SelectedIndexChanged += new System.EventHandler(this.cmbColDataType_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.helpTopicProvider.SetHelpFile(this.label4, "");
            this.helpTopicProvider.SetHelpTopic(this.label4, "");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.helpTopicProvider.SetHelpFile(this.label3, "");
            this.helpTopicProvider.SetHelpTopic(this.label3, "");
            this.label3.Name = "label3";
            // 
            // groupControlOdbcDefault
            // 
            this.groupControlOdbcDefault.Controls.Add(this.odbcDriversCombo1);
            this.groupControlOdbcDefault.Controls.Add(this.labelControlDefaultOdbcDriver);
            resources.ApplyResources(this.groupControlOdbcDefault, "groupControlOdbcDefault");
            this.helpTopicProvider.SetHelpFile(this.groupControlOdbcDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControlOdbcDefault, "");
            this.groupControlOdbcDefault.Name = "groupControlOdbcDefault";
            // 
            // odbcDriversCombo1
            // 
            this.odbcDriversCombo1.Allow64BitODBC = true;
            this.helpTopicProvider.SetHelpFile(this.odbcDriversCombo1, "");
            this.helpTopicProvider.SetHelpTopic(this.odbcDriversCombo1, "");
            resources.ApplyResources(this.odbcDriversCombo1, "odbcDriversCombo1");
            this.odbcDriversCombo1.Name = "odbcDriversCombo1";
            this.odbcDriversCombo1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("odbcDriversCombo1.Properties.Buttons"))))});
            this.odbcDriversCombo1.Properties.Items.AddRange(new object[] {
            resources.GetString("odbcDriversCombo1.Properties.Items"),
            resources.GetString("odbcDriversCombo1.Properties.Items1"),
            resources.GetString("odbcDriversCombo1.Properties.Items2")});
            this.odbcDriversCombo1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlDefaultOdbcDriver
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControlDefaultOdbcDriver, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControlDefaultOdbcDriver, "");
            resources.ApplyResources(this.labelControlDefaultOdbcDriver, "labelControlDefaultOdbcDriver");
            this.labelControlDefaultOdbcDriver.Name = "labelControlDefaultOdbcDriver";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.fetchSizeDefault);
            this.panelControl1.Controls.Add(this.fetchSize);
            this.panelControl1.Controls.Add(this.fetchSizeLabel);
            this.panelControl1.Controls.Add(this.cedShowSystemObjects);
            this.panelControl1.Controls.Add(this.cedShowNestedDeps);
            this.panelControl1.Controls.Add(this.newConnectionScript);
            this.panelControl1.Controls.Add(this.newConnectionScriptCheck);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // fetchSizeDefault
            // 
            resources.ApplyResources(this.fetchSizeDefault, "fetchSizeDefault");
            this.helpTopicProvider.SetHelpFile(this.fetchSizeDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.fetchSizeDefault, "");
            this.fetchSizeDefault.Name = "fetchSizeDefault";
            this.fetchSizeDefault.Properties.Caption = resources.GetString("fetchSizeDefault.Properties.Caption");
            this.fetchSizeDefault.CheckedChanged += new System.EventHandler(this.fetchSizeDefault_CheckedChanged);
            // 
            // fetchSize
            // 
            resources.ApplyResources(this.fetchSize, "fetchSize");
            this.helpTopicProvider.SetHelpFile(this.fetchSize, "");
            this.helpTopicProvider.SetHelpTopic(this.fetchSize, "");
            this.fetchSize.Name = "fetchSize";
            this.fetchSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.fetchSize.Properties.IsFloatValue = false;
            this.fetchSize.Properties.Mask.EditMask = resources.GetString("fetchSize.Properties.Mask.EditMask");
            this.fetchSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("fetchSize.Properties.Mask.MaskType")));
            this.fetchSize.SelectAllOnFocus = true;
            // 
            // fetchSizeLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.fetchSizeLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.fetchSizeLabel, "");
            resources.ApplyResources(this.fetchSizeLabel, "fetchSizeLabel");
            this.fetchSizeLabel.Name = "fetchSizeLabel";
            this.toolTip.SetToolTip(this.fetchSizeLabel, resources.GetString("fetchSizeLabel.ToolTip"));
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
            this.panelControl3.Name = "panelControl3";
            // 
            // OracleConfigControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupControlOdbcDefault);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.gbDefTableCol);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.gbSqlPlus);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "Toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "74");
            this.Name = "OracleConfigControl";
            ((System.ComponentModel.ISupportInitialize)(this.cedShowSystemObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cedShowNestedDeps.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newConnectionScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newConnectionScriptCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSqlPlus)).EndInit();
            this.gbSqlPlus.ResumeLayout(false);
            this.gbSqlPlus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSqlPlusMenuName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSqlPlusCommand.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSqlPlusParameters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDefTableCol)).EndInit();
            this.gbDefTableCol.ResumeLayout(false);
            this.gbDefTableCol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edColLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColDataType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlOdbcDefault)).EndInit();
            this.groupControlOdbcDefault.ResumeLayout(false);
            this.groupControlOdbcDefault.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fetchSizeDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fetchSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Fills the data-type combo with the names returned by a DATATYPES query against the
        /// current connection's default schema.
        /// </summary>
        private void LoadDataTypes()
        {
            // With no connection there is nothing to query, so the combo is disabled and left
            // empty.
            if (Global.CurrentConnection == null)
            {
                cmbColDataType.Enabled = false;
                return;
            }

			TrlParser trlParser = new TrlParser(Global.CurrentConnection.SchemaTrl);
			trlParser.Type = "DATATYPES";
            trlParser.Schema = Global.CurrentConnection.DefaultSchema;
			Oracle.Trl.ColumnTypeListTrl dt=new Quest.Toad.Oracle.Trl.ColumnTypeListTrl(trlParser.ToString(), Global.CurrentConnection);
			TrlCollection varr = dt.GetTrls();

			// An empty result returns before any item is added, leaving the combo with no entries.
			if (varr.Count<=0)
				{
                    return;				
				}

            // BeginUpdate batches the additions, and EndUpdate in finally runs even if an Add
            // throws, so the list is never left locked. The combo is sorted, so the names appear
            // alphabetically.
            cmbColDataType.Properties.Items.BeginUpdate();
            try
            {
	            for(int i=0;i<dt.GetTrls().Count;i++)
		            {
			            cmbColDataType.Properties.Items.Add(dt.GetTrls()[i].Name);
		            }
            }
            finally
            {
                cmbColDataType.Properties.Items.EndUpdate();
            }

			cmbColDataType.Enabled=true;
		}


        /// <summary>
        /// Browse button for the new-connection script. The dialog is seeded with the current path
        /// and its folder, or with empty strings when no path is set.
        /// </summary>
        private void newConnectionScript_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string path = (string)newConnectionScript.EditValue;
            FileInfo fi = string.IsNullOrEmpty(path) ? null : new FileInfo(path);
            // openFileDialog is shared with the SQL*Plus browse handler, so every field is set
            // again before each display.
            openFileDialog.Title = Global.GetString("New connection script");
            openFileDialog.DefaultExt = "sql";
            openFileDialog.Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
            openFileDialog.FileName = fi != null ? fi.FullName : "";
            openFileDialog.InitialDirectory = fi != null ? fi.DirectoryName : "";
            if( openFileDialog.ShowDialog() == DialogResult.OK)
            {
                newConnectionScript.EditValue = openFileDialog.FileName;
                // Choosing a file enables the script checkbox and shows a note that the script
                // runs only on new connections.
                newConnectionScriptCheck.Enabled = true;
                
                ConfirmationForm.Show(
                   Confirmations.Messages, 
                   SystemIcons.Information,
                   Global.GetString("Message"),  
                   Global.GetString("This script will only be executed on new connections"));
            }
        }

		/// <summary>
		/// Only CHAR, VARCHAR2, NCHAR, NVARCHAR2, RAW and UROWID take a length. Selecting one
		/// resets the box to 32 and enables it. Any other type, such as NUMBER, clears and disables
		/// it, so SaveConfig then skips the length.
		/// </summary>
		private void LetColumnLenEnabled(string currType)
		{
			if (currType.Equals("CHAR") || currType.Equals("VARCHAR2") || 
                currType.Equals("NCHAR") || currType.Equals("NVARCHAR2") || 
                currType.Equals("RAW") || currType.Equals("UROWID"))
				{
                    edColLength.Text = "32";
					edColLength.Enabled=true;

				}
			else
				{
					edColLength.Text="";
					edColLength.Enabled=false;
				}
		}

		private void cmbColDataType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Combo items are the type-name strings added by LoadDataTypes, so the cast yields the
			// chosen name.
			LetColumnLenEnabled((string)cmbColDataType.SelectedItem);
		}

        /// <summary>
        /// Browse button for the external SQL*Plus executable. Unlike the script browser, it stores
        /// only the chosen path and changes no other control.
        /// </summary>
        private void edSqlPlusCommand_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string path = (string)edSqlPlusCommand.EditValue;
            FileInfo fi = string.IsNullOrEmpty(path) ? null : new FileInfo(path);
            openFileDialog.Title = Global.GetString("External Application");
            openFileDialog.DefaultExt = "exe";
            openFileDialog.FileName = fi != null ? fi.FullName : "";
            openFileDialog.Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";
            openFileDialog.InitialDirectory = fi != null ? fi.DirectoryName : "";
            if( openFileDialog.ShowDialog() == DialogResult.OK)
            {
                edSqlPlusCommand.EditValue=openFileDialog.FileName;
            }
        }

        private void fetchSizeDefault_CheckedChanged(object sender, System.EventArgs e)
        {
            // The spin edit is editable only while the default box is unchecked.
            fetchSize.Enabled = !fetchSizeDefault.Checked;
        }
    }
}
