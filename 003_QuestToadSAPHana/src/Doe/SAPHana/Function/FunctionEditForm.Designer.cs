using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Doe.Base;
using Quest.Toad.Editor;
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function
{
    public sealed class FunctionEditForm : SAPHanaBaseDoeForm
    {
        private IContainer components;

        private DoePageControl doeGeneral;
        private LabelControl labelControl1;
        private TextEdit teName;
        private TrlListComboBox comboSchema;
        private LabelControl labelControl3;
        private ToadLabel queryLabel;
        private EditorControl functionEditControl;
        private PanelControl bottomPanel;
        private DoePageControl doeParameters;
        private FunctionParametersControl functionParametersControl;
        private ToadLabel lbSecurity;
        private ToadLabel labelLang;
        private ComboBoxEdit listLang;
        private ComboBoxEdit listSecurity;
        private DoePageControl doePageReturnParameters;
        private FunctionReturnParametersControl functionReturnParametersControl;



        public FunctionEditForm()
        {
            this.InitializeComponent();
            DatabaseType = Global.GetString("Function");
            this.comboSchema.SelectedIndexChanged += new EventHandler(this.comboSchema_SelectedIndexChanged);
        }
        private void comboSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.functionEditControl.SelectedDatabase = this.comboSchema.SelectedTrl.Name;
        }

        /// <summary>
        /// Checks if a given TRL type can be processed by this form.
        /// </summary>
        /// <param name="trl">TRL.</param>
        /// <returns>Boolean to indicate support.</returns>
        protected override bool HandleType(ITrl trl)
        {
            return trl is Trl.SAPHana.Function.FunctionTrl;
        }


        /// <summary>
        /// Checks for errors and adds them to the script.
        /// </summary>
        /// <param name="script">Script.</param>
        private void CheckForErrors(Quest.Toad.Doe.ScriptInfo script)
        {

            // Check for missing name:

            if (string.IsNullOrEmpty(this.teName.Text))
            {
                Quest.Toad.Doe.ScriptError Error = new Quest.Toad.Doe.ScriptError(Global.GetString("Missing function name"),
                    Global.GetString("You need to enter a function name"), this.doeGeneral, this.teName, null);
                script.Errors.Add(Error);
            }

            // Check for missing editcontrol:

            if (string.IsNullOrEmpty(this.functionEditControl.Editor.Text))
            {
                Quest.Toad.Doe.ScriptError Error = new Quest.Toad.Doe.ScriptError(Global.GetString("Missing function body"),
                    Global.GetString("You need to enter a function body"), this.doeGeneral, this.functionEditControl, null);
                script.Errors.Add(Error);
            }

            // Check for missing return parameters:
            if (this.functionReturnParametersControl.Parameters.Count <= 0)
            {
                Quest.Toad.Doe.ScriptError Error = new Quest.Toad.Doe.ScriptError(Global.GetString("Missing return parameters"),
                    Global.GetString("You need to enter function return parameters"), this.doePageReturnParameters, null, "Return Parameters");
                script.Errors.Add(Error);
            }

            foreach (FunctionParameterProperties Prop in this.functionParametersControl.Parameters)
            {
                if (Prop.ParameterDataType == Parameter.ParameterDataType.TABLE_TYPE && Prop.TableType == null)
                {
                    Quest.Toad.Doe.ScriptError Error = new Quest.Toad.Doe.ScriptError(Global.GetString("Missing parameter table type"),
                    Global.GetString("You need to enter table type. Parameter: ") + Prop.ParameterName, this.doeParameters, null, "Parameters");
                    script.Errors.Add(Error);
                }
            }
        }


        /// <summary>
        /// Initializes the object.
        /// </summary>
        protected override void Initialize()
        {
            this.functionEditControl.Connection = Trl.Connection;
            this.functionEditControl.SelectedDatabase = Trl.Parser.Schema;

            this.comboSchema.Trl = new Trl.SAPHana.Scheme.SchemaListTrl(Trl.Connection);
            this.comboSchema.SelectItemByName(Trl.Parser.Schema);

            if (Trl is Trl.SAPHana.Function.FunctionTrl && this.IsAlter)
            {
                this.teName.Text = Trl.Name;
            }
            else if (Trl is Trl.SAPHana.Function.FunctionTrl && this.IsCreateLike)
            {
                this.teName.Text = string.Empty;
            }

            if (Trl is Trl.SAPHana.Function.FunctionTrl && (IsAlter || IsCreateLike))
            {
                this.functionEditControl.Editor.Text = ((Trl.SAPHana.Function.FunctionTrl)Trl).GetFunctionBody();
                string lang = ((Trl.SAPHana.Function.FunctionTrl)Trl).GetFunctionSecurity();
                if (!string.IsNullOrEmpty(lang))
                {
                    this.listSecurity.SelectedItem = lang;
                }
            }

            this.functionParametersControl.Trl = this.Trl;
            this.functionReturnParametersControl.Trl = this.Trl;

            if(IsCreate)
            {
                this.functionParametersControl.NewParameter();
                this.functionReturnParametersControl.NewParameter();
            }
        }


        /// <summary>
        /// Gets the script based on the changes.
        /// </summary>
        /// <returns>ScriptInfo instance.</returns>
        public override Quest.Toad.Doe.ScriptInfo GetScript()
        {
            Quest.Toad.Doe.ScriptInfo Script = new Quest.Toad.Doe.ScriptInfo();
            this.CheckForErrors(Script);

            Quest.Toad.Doe.NotificationInfo NotificationInfo = new Quest.Toad.Doe.NotificationInfo(Notification.ObjectActivity.Create, Trl);

            if (Script.Errors.Count > 0)
            {
                NotificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
                NotificationInfo.Append("\n");
                NotificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                Script.NotificationInfo.Add(NotificationInfo);
                return Script;
            }

            string Name = this.teName.Text;
            string OriginalName = Trl.Name;

            string OriginalOwner = Trl.Parser.Schema;
            string Schema = this.comboSchema.SelectedTrl.Name;
            string lang = this.listLang.Text;
            string securitytype = this.listSecurity.Text;

            Quest.Toad.SAPHana.SQL.SAPHanaSqlBuilder SqlBuilder = new Quest.Toad.SAPHana.SQL.SAPHanaSqlBuilder(Connection);

            if (Trl is Trl.SAPHana.Function.FunctionTrl && this.IsAlter)
            {
                SqlBuilder.DropFunction(OriginalName, OriginalOwner);
                SqlBuilder.AppendLine(";");
            }

            SqlBuilder.CreateFunction(Schema, Name, this.functionParametersControl.Parameters, this.functionReturnParametersControl.Parameters, lang, securitytype, this.functionEditControl.Editor.Text);

            NotificationInfo.Append(SqlBuilder.ToString());
            Script.NotificationInfo.Add(NotificationInfo);

            return Script;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FunctionEditForm));
            this.doeGeneral = new DoePageControl();
            this.lbSecurity = new ToadLabel();
            this.labelLang = new ToadLabel();
            this.bottomPanel = new PanelControl();
            this.functionEditControl = new EditorControl();
            this.queryLabel = new ToadLabel();
            this.comboSchema = new TrlListComboBox();
            this.labelControl3 = new LabelControl();
            this.teName = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.listLang = new ComboBoxEdit();
            this.listSecurity = new ComboBoxEdit();
            this.doeParameters = new DoePageControl();
            this.functionParametersControl = new Quest.Toad.SAPHana.Doe.SAPHana.Function.FunctionParametersControl();
            this.doePageReturnParameters = new DoePageControl();
            this.functionReturnParametersControl = new Quest.Toad.SAPHana.Doe.SAPHana.Function.FunctionReturnParametersControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.comboSchema.Properties.BeginInit();
            this.teName.Properties.BeginInit();
            this.listLang.Properties.BeginInit();
            this.listSecurity.Properties.BeginInit();
            this.doeParameters.SuspendLayout();
            this.doePageReturnParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager (from baseform)
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.lbSecurity);
            this.doeGeneral.Controls.Add(this.labelLang);
            this.doeGeneral.Controls.Add(this.bottomPanel);
            this.doeGeneral.Controls.Add(this.queryLabel);
            this.doeGeneral.Controls.Add(this.comboSchema);
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Controls.Add(this.listLang);
            this.doeGeneral.Controls.Add(this.listSecurity);
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // lbSecurity
            // 
            resources.ApplyResources(this.lbSecurity, "lbSecurity");
            this.globalImageListManager.SetGlobalImages(this.lbSecurity, null);
            this.helpTopicProvider.SetHelpFile(this.lbSecurity, "");
            this.helpTopicProvider.SetHelpTopic(this.lbSecurity, "");
            this.lbSecurity.Name = "lbSecurity";
            // 
            // labelLang
            // 
            resources.ApplyResources(this.labelLang, "labelLang");
            this.globalImageListManager.SetGlobalImages(this.labelLang, null);
            this.helpTopicProvider.SetHelpFile(this.labelLang, "");
            this.helpTopicProvider.SetHelpTopic(this.labelLang, "");
            this.labelLang.Name = "labelLang";
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bottomPanel.Controls.Add(this.functionEditControl);
            this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // functionEditControl
            // 
            this.functionEditControl.AllowDrop = true;
            this.functionEditControl.AutoList = true;
            resources.ApplyResources(this.functionEditControl, "functionEditControl");
            this.functionEditControl.EditorForm = null;
            this.functionEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.functionEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.functionEditControl, "");
            this.functionEditControl.HighlightDateRangeLabels = false;
            this.functionEditControl.HighPerformanceMode = false;
            this.functionEditControl.Name = "functionEditControl";
            this.functionEditControl.ReadOnly = false;
            this.functionEditControl.ReplaceContentOnFileDrop = false;
            this.functionEditControl.UseGlobalSettings = false;
            // 
            // queryLabel
            // 
            resources.ApplyResources(this.queryLabel, "queryLabel");
            this.globalImageListManager.SetGlobalImages(this.queryLabel, null);
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.Name = "queryLabel";
            // 
            // comboSchema
            // 
            resources.ApplyResources(this.comboSchema, "comboSchema");
            this.helpTopicProvider.SetHelpFile(this.comboSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.comboSchema, "");
            this.comboSchema.Name = "comboSchema";
            this.comboSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("comboSchema.Properties.Buttons"))});
            this.comboSchema.Trl = null;
            this.comboSchema.TrlWithOwner = null;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // listLang
            // 
            resources.ApplyResources(this.listLang, "listLang");
            this.helpTopicProvider.SetHelpFile(this.listLang, "");
            this.helpTopicProvider.SetHelpTopic(this.listLang, "");
            this.listLang.Name = "listLang";
            this.listLang.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("listLang.Properties.Buttons"))});
            this.listLang.Properties.Items.AddRange(new object[] {
            resources.GetString("listLang.Properties.Items")});
            // 
            // listSecurity
            // 
            resources.ApplyResources(this.listSecurity, "listSecurity");
            this.helpTopicProvider.SetHelpFile(this.listSecurity, "");
            this.helpTopicProvider.SetHelpTopic(this.listSecurity, "");
            this.listSecurity.Name = "listSecurity";
            this.listSecurity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("listSecurity.Properties.Buttons"))});
            this.listSecurity.Properties.Items.AddRange(new object[] {
            resources.GetString("listSecurity.Properties.Items"),
            resources.GetString("listSecurity.Properties.Items1"),
            resources.GetString("listSecurity.Properties.Items2")});
            // 
            // doeParameters
            // 
            this.doeParameters.Controls.Add(this.functionParametersControl);
            resources.ApplyResources(this.doeParameters, "doeParameters");
            this.helpTopicProvider.SetHelpFile(this.doeParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.doeParameters, "");
            this.doeParameters.ImageIndex = 44;
            this.doeParameters.Name = "doeParameters";
            this.doeParameters.ShowLabel = false;
            this.doeParameters.ShowPage = true;
            // 
            // functionParametersControl
            // 
            resources.ApplyResources(this.functionParametersControl, "functionParametersControl");
            this.helpTopicProvider.SetHelpFile(this.functionParametersControl, "");
            this.helpTopicProvider.SetHelpTopic(this.functionParametersControl, "");
            this.functionParametersControl.Name = "functionParametersControl";
            this.functionParametersControl.Trl = null;
            // 
            // doePageReturnParameters
            // 
            this.doePageReturnParameters.Controls.Add(this.functionReturnParametersControl);
            resources.ApplyResources(this.doePageReturnParameters, "doePageReturnParameters");
            this.helpTopicProvider.SetHelpFile(this.doePageReturnParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageReturnParameters, "");
            this.doePageReturnParameters.ImageIndex = 44;
            this.doePageReturnParameters.Name = "doePageReturnParameters";
            this.doePageReturnParameters.ShowLabel = false;
            this.doePageReturnParameters.ShowPage = true;
            // 
            // functionReturnParametersControl
            // 
            resources.ApplyResources(this.functionReturnParametersControl, "functionReturnParametersControl");
            this.helpTopicProvider.SetHelpFile(this.functionReturnParametersControl, "");
            this.helpTopicProvider.SetHelpTopic(this.functionReturnParametersControl, "");
            this.functionReturnParametersControl.Name = "functionReturnParametersControl";
            this.functionReturnParametersControl.Trl = null;
            // 
            // FunctionEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageReturnParameters);
            this.Controls.Add(this.doeParameters);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "FunctionEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeParameters,
            this.doePageReturnParameters});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.Controls.SetChildIndex(this.doeParameters, 0);
            this.Controls.SetChildIndex(this.doePageReturnParameters, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.comboSchema.Properties.EndInit();
            this.teName.Properties.EndInit();
            this.listLang.Properties.EndInit();
            this.listSecurity.Properties.EndInit();
            this.doeParameters.ResumeLayout(false);
            this.doePageReturnParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
