/*
 * Options page for Sybase settings: the constructor fills the controls from the SybaseSettings and
 * SybaseProviderSettings singletons, and SaveConfig writes the edited values back to them. The
 * default-column editors can only be used when the current connection is a SybaseConnection whose
 * Provider is a SybaseProvider. In that case the data-type list comes from DataTypeListTrl for
 * "master" on that connection. Picking a type runs cmbColDataType_SelectedIndexChanged, which
 * enables the length box only for variable-length types. The default ODBC driver group is shown,
 * loaded and saved only when MapValidation.IsAnalystsApp() is true.
 */
using DevExpress.XtraEditors;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.Settings;
using Quest.Toad.Settings.Encoding;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Settings
{
    public sealed class SybaseConfigControl : ConfigControl
    {
        readonly System.ComponentModel.IContainer components;
        GroupControl gbDefTableCol;
        TextEdit edColLength;
        ComboBoxEdit cmbColDataType;
        Label label4;
        Label label3;
        PanelControl panelControl1;
        GroupControl sysKeysGroup;
        PanelControl panelControl2;
        GroupControl groupControlOdbcDefault;
        OdbcDriversCombo odbcDriversCombo1;
        DevExpress.XtraEditors.LabelControl labelControlDefaultOdbcDriver;
        CheckEdit cesyskeys;
        private CheckEdit ceUseSystemFolders;
        private CheckEdit chePrint;
        private TextEdit edScriptDelimiter;
        private Label label1;

        public SybaseConfigControl()
        {
            // InitializeComponent must run first, because LoadDataTypes and the lines below use
            // the controls it creates.
            InitializeComponent();

            LoadDataTypes();

            cesyskeys.Checked = SybaseSettings.Instance.UseSysKeysInformation;
            ceUseSystemFolders.Checked = SybaseSettings.Instance.UseSystemFolders;
            this.chePrint.Checked = SybaseSettings.Instance.ShowPrintStatement;
            this.edScriptDelimiter.Text = SybaseSettings.Instance.ScriptDelimiter;

            odbcDriversCombo1.Allow64BitODBC = true;
            bool bIsToadAnalysts = MapValidation.IsAnalystsApp();
            this.groupControlOdbcDefault.Visible = bIsToadAnalysts;

            if (bIsToadAnalysts)
            {
                // The stored driver name and its 64-bit flag are joined into one selection by
                // appending Connection.SuffixFor64Bit when the flag is set; SaveConfig stores the
                // selection and IsSelectedODBC64Bit() as two separate values.
                odbcDriversCombo1.SelectedODBCDriver = SybaseProviderSettings.Instance.IsDefaultODBC64Bit
                    ? SybaseProviderSettings.Instance.DefaultOdbcDriver + Connection.SuffixFor64Bit
                    : SybaseProviderSettings.Instance.DefaultOdbcDriver;
            }
        }

        public override void SaveConfig()
        {
            SybaseSettings defaults = SybaseSettings.Instance;

            // LoadDataTypes leaves the combo disabled when there is no usable Sybase connection,
            // and then the stored type is kept unchanged.
            if (cmbColDataType.Enabled)
            {
                defaults.DefaultColumnDataType = cmbColDataType.Text;
            }

            int columnLength;
            // The stored length stays unchanged when the box is empty, disabled or not an integer;
            // TryParse accepts a sign, so "-5" is stored, and the selection handler later shows
            // 100 for it because it is not above 0.
            if (!string.IsNullOrEmpty(edColLength.Text) && edColLength.Enabled && int.TryParse(edColLength.Text, out columnLength))
            {
                defaults.DefaultColumnLength = columnLength;
            }

            defaults.UseSysKeysInformation = cesyskeys.Checked;
            defaults.UseSystemFolders = ceUseSystemFolders.Checked;
            defaults.ShowPrintStatement = chePrint.Checked;
            defaults.ScriptDelimiter = this.edScriptDelimiter.Text;

            // to allow save only for Analysts, this setting is really provider setting
            if (MapValidation.IsAnalystsApp())
            {
                SybaseProviderSettings.Instance.DefaultOdbcDriver = this.odbcDriversCombo1.SelectedODBCDriver;
                SybaseProviderSettings.Instance.IsDefaultODBC64Bit = this.odbcDriversCombo1.IsSelectedODBC64Bit();
            }
        }


        /// <summary>
        /// Fills the data-type combo and selects the saved default type; with a missing or
        /// non-Sybase connection both default-column editors are disabled and the method returns
        /// early, which SaveConfig reads as nothing to save for them.
        /// </summary>
        private void LoadDataTypes()
        {
            Connection conn = Global.CurrentConnection;

            // FIX 2828
            // If we don't have a current connection, or the current connection 
            // is not based on one of the default Providers, then disable 
            // the Default Column group box
            if (conn is null || !(conn is SybaseConnection) || !(conn.Provider is SybaseProvider))
            {
                cmbColDataType.Enabled = false;
                edColLength.Enabled = false;
                return;
            }

            DataTypeTrl defType = null;
            string defTypeString = SybaseSettings.Instance.DefaultColumnDataType;

            cmbColDataType.Enabled = true;
            cmbColDataType.Properties.Items.Clear();

            DataTypeListTrl typesTrl = new DataTypeListTrl("master", conn);

            foreach (DataTypeTrl type in typesTrl.GetTrls())
            {
                // Names must match exactly, with case; if no name matches, defType stays null and
                // no item ends up selected.
                if (type.Name == defTypeString)
                {
                    defType = type;
                }
                cmbColDataType.Properties.Items.Add(type);
            }

            cmbColDataType.Text = SybaseSettings.Instance.DefaultColumnDataType;

            if (defType != null && defType.VariableLength)
            {
                edColLength.Enabled = true;
                edColLength.Text = string.Format("{0}", SybaseSettings.Instance.DefaultColumnLength);
            }

            cmbColDataType.SelectedItem = defType;
            // Called directly so the length box is set for the loaded type as soon as loading
            // ends.
            this.cmbColDataType_SelectedIndexChanged(this, new EventArgs());
        }

        private void cmbColDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTypeTrl type = cmbColDataType.SelectedItem as DataTypeTrl;
            if (type != null)
            {
                // Runs on every pick and overwrites any typed length: a saved length of 30 shows
                // "30", and a saved length of 0 shows "100".
                edColLength.Enabled = type.VariableLength;
                if (type.VariableLength)
                {
                    string format;
                    if (SybaseSettings.Instance.DefaultColumnLength > 0)
                    {
                        format = String.Format("{0}", SybaseSettings.Instance.DefaultColumnLength);
                    }
                    else
                    {
                        format = "100";
                    }
                    edColLength.Text = format;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and captions come from the resource file; both text boxes are limited
        /// to 4 characters, and the data-type combo is sorted and allows picking only, not typing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SybaseConfigControl));
            this.gbDefTableCol = new DevExpress.XtraEditors.GroupControl();
            this.edColLength = new DevExpress.XtraEditors.TextEdit();
            this.cmbColDataType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.sysKeysGroup = new DevExpress.XtraEditors.GroupControl();
            this.chePrint = new DevExpress.XtraEditors.CheckEdit();
            this.ceUseSystemFolders = new DevExpress.XtraEditors.CheckEdit();
            this.cesyskeys = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.groupControlOdbcDefault = new DevExpress.XtraEditors.GroupControl();
            this.odbcDriversCombo1 = new Quest.Toad.ConnectionManager.OdbcDriversCombo();
            this.labelControlDefaultOdbcDriver = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new System.Windows.Forms.Label();
            this.edScriptDelimiter = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDefTableCol)).BeginInit();
            this.gbDefTableCol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edColLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColDataType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysKeysGroup)).BeginInit();
            this.sysKeysGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chePrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUseSystemFolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cesyskeys.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlOdbcDefault)).BeginInit();
            this.groupControlOdbcDefault.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edScriptDelimiter.Properties)).BeginInit();
            this.SuspendLayout();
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
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // sysKeysGroup
            // 
            this.sysKeysGroup.Controls.Add(this.edScriptDelimiter);
            this.sysKeysGroup.Controls.Add(this.chePrint);
            this.sysKeysGroup.Controls.Add(this.ceUseSystemFolders);
            this.sysKeysGroup.Controls.Add(this.label1);
            this.sysKeysGroup.Controls.Add(this.cesyskeys);
            resources.ApplyResources(this.sysKeysGroup, "sysKeysGroup");
            this.helpTopicProvider.SetHelpFile(this.sysKeysGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.sysKeysGroup, "");
            this.sysKeysGroup.Name = "sysKeysGroup";
            // 
            // chePrint
            // 
            this.helpTopicProvider.SetHelpFile(this.chePrint, "");
            this.helpTopicProvider.SetHelpTopic(this.chePrint, "");
            resources.ApplyResources(this.chePrint, "chePrint");
            this.chePrint.Name = "chePrint";
            this.chePrint.Properties.Caption = resources.GetString("chePrint.Properties.Caption");
            // 
            // ceUseSystemFolders
            // 
            this.helpTopicProvider.SetHelpFile(this.ceUseSystemFolders, "");
            this.helpTopicProvider.SetHelpTopic(this.ceUseSystemFolders, "");
            resources.ApplyResources(this.ceUseSystemFolders, "ceUseSystemFolders");
            this.ceUseSystemFolders.Name = "ceUseSystemFolders";
            this.ceUseSystemFolders.Properties.Caption = resources.GetString("ceUseSystemFolders.Properties.Caption");
            // 
            // cesyskeys
            // 
            this.helpTopicProvider.SetHelpFile(this.cesyskeys, "");
            this.helpTopicProvider.SetHelpTopic(this.cesyskeys, "");
            resources.ApplyResources(this.cesyskeys, "cesyskeys");
            this.cesyskeys.Name = "cesyskeys";
            this.cesyskeys.Properties.Caption = resources.GetString("cesyskeys.Properties.Caption");
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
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
            resources.GetString("odbcDriversCombo1.Properties.Items1")});
            this.odbcDriversCombo1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlDefaultOdbcDriver
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControlDefaultOdbcDriver, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControlDefaultOdbcDriver, "");
            resources.ApplyResources(this.labelControlDefaultOdbcDriver, "labelControlDefaultOdbcDriver");
            this.labelControlDefaultOdbcDriver.Name = "labelControlDefaultOdbcDriver";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // edScriptDelimiter
            // 
            this.helpTopicProvider.SetHelpFile(this.edScriptDelimiter, "");
            this.helpTopicProvider.SetHelpTopic(this.edScriptDelimiter, "");
            resources.ApplyResources(this.edScriptDelimiter, "edScriptDelimiter");
            this.edScriptDelimiter.Name = "edScriptDelimiter";
            this.edScriptDelimiter.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edScriptDelimiter.Properties.MaxLength = 4;
            // 
            // SybaseConfigControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupControlOdbcDefault);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.sysKeysGroup);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.gbDefTableCol);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SybaseConfigControl";
            ((System.ComponentModel.ISupportInitialize)(this.gbDefTableCol)).EndInit();
            this.gbDefTableCol.ResumeLayout(false);
            this.gbDefTableCol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edColLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColDataType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysKeysGroup)).EndInit();
            this.sysKeysGroup.ResumeLayout(false);
            this.sysKeysGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chePrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUseSystemFolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cesyskeys.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlOdbcDefault)).EndInit();
            this.groupControlOdbcDefault.ResumeLayout(false);
            this.groupControlOdbcDefault.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edScriptDelimiter.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
