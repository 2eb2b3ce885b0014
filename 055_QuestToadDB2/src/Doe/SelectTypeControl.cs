/*
 * Lets the user pick a DB2 data type in one of three modes (built-in, user-defined distinct or
 * user-defined structured) and edit the length, size unit, precision, scale and option flags that
 * go with it. Any selection change, whether from a radio, the built-in list or a schema picker,
 * runs getTypeProperties to reset and reload per-type values, then checkEnabled to decide which
 * editors are usable, and then raises OnSelectedTypeChanged. The flag state lives in
 * BoolOptionValues fields, which setChkBokz and one shared checked handler keep in step with their
 * check boxes. SelectedTypeOptions packs the whole state into a DBTypeOptions and, when assigned,
 * replays it through SelectedType. CurrentConnection must be set before any type can be loaded or
 * matched.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Util.LayoutManager;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Db.ParserTree;
using ActiproSoftware.SyntaxEditor.ParserTree;
using Quest.Toad.DB2.Doe.StructuredType;
using Quest.Toad.DB2.Trl.BuiltinType;
using Quest.Toad.DB2.Trl.DistinctType;
using System.Collections.Generic;
using Quest.Toad.ParsedSchema;
using Quest.Toad.DB2.DB;
using Quest.Toad.Utility.Locale;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.Knowledge;
using Quest.Toad.Enums;
using Quest.Toad.Doe;
using Microsoft.SqlServer.Server;
using Quest.Toad.FastETL.Data;
using Quest.Toad.ExceptionHandling;
using Quest.Toad.DB2.Trl.Domain;
namespace Quest.Toad.DB2.Doe
{
	/// <summary>
	/// Only one of builtinListControl, selectUDDD and selectUDSD is active at a time, according to
	/// which radio is checked; most getters branch on those radios in the order built-in, then
	/// distinct or structured.
	/// </summary>
	public sealed class SelectTypeControl : Quest.Toad.Controls.BaseUserControl
	{
		#region Instance variables
		System.Windows.Forms.Label lblPrecision;
		System.Windows.Forms.Label lblScale;
		System.Windows.Forms.Label lblLength;
		private DevExpress.XtraEditors.CheckEdit chkReferenced;
		private Toad.DB2.Doe.StructuredType.UDSDListControl builtinListControl;
		private Toad.TextEditorAdv txtLength;
		private Toad.DB2.Doe.StructuredType.SelectSchemaTypeControl selectUDDD;
		private Toad.DB2.Doe.StructuredType.SelectSchemaTypeControl selectUDSD;
		private DevExpress.XtraEditors.ComboBoxEdit comboSize;
		private DevExpress.XtraEditors.CheckEdit chkForBitData;
		private DevExpress.XtraEditors.CheckEdit chkLogged;
		private DevExpress.XtraEditors.CheckEdit chkCompact;
		private DevExpress.XtraEditors.SimpleButton btnOptions;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblSize;
		private DevExpress.XtraEditors.CheckEdit chkFileLinkControl;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraEditors.CheckEdit chkAsLocator;
		private Toad.Controls.ToadSpinEdit spinPrecision;
		private Toad.Controls.ToadSpinEdit spinScale;
		private DevExpress.XtraEditors.CheckEdit rdbBuiltIn;
		private DevExpress.XtraEditors.CheckEdit rdbUDDistinct;
		private DevExpress.XtraEditors.CheckEdit rdbUDStructured;
		private IConnection m_connection;
		/// <summary>
		/// Holds the DATALINK permission and unlink settings. The reference never changes;
		/// DataLinkOptionsForm edits this instance, and the SelectedTypeOptions getter and setter
		/// copy values out of it and into it.
		/// </summary>
		private readonly DBTypeOptions m_datalinkOptions;
		/// <summary>
		/// Cache of the last options object. The SelectedTypeOptions getter rebuilds and stores it
		/// on every read, and the SelectedType setter reads its TypeSchema to find user-defined
		/// types.
		/// </summary>
		private DBTypeOptions m_selectedTypeOptions;
		/// <summary>
		/// These three flags describe the source type of a selected distinct type.
		/// getTypeProperties computes them and checkEnabled reads them; they stay false for
		/// built-in and structured types.
		/// </summary>
		private bool m_isBlobDistinct;
		private bool m_isDatalinkDistinct;
		private bool m_isForBitDataDistinct;
		private string m_scheme = string.Empty;
		private TypeOptions m_visibleOptions = TypeOptions.Default;
		private bool m_isControlsEnabled = true;
		private string m_sourceTypeName = string.Empty;
		/// <summary>
		/// Backing values for the five option check boxes. They can be Unknown even while the box
		/// shows unchecked, which is how "not applicable" differs from "No".
		/// </summary>
		private BoolOptionValues m_ForBitData;
		private BoolOptionValues m_Logged;
		private BoolOptionValues m_Compact;
		private BoolOptionValues m_FileLinkControl;
		private BoolOptionValues m_AsLocator;
		private bool m_isLengthEnabled;
		#endregion Instance variables

		#region Constructors
		public SelectTypeControl()
		{
			InitializeComponent();
			// Starts with an empty schema and name; only the DATALINK-related members of this
			// object are ever read.
			m_datalinkOptions = new DBTypeOptions(string.Empty, string.Empty);
		}

		#endregion Constructors
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectTypeControl));
			this.lblPrecision = new System.Windows.Forms.Label();
			this.lblScale = new System.Windows.Forms.Label();
			this.lblLength = new System.Windows.Forms.Label();
			this.chkReferenced = new DevExpress.XtraEditors.CheckEdit();
			this.comboSize = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblSize = new System.Windows.Forms.Label();
			this.chkForBitData = new DevExpress.XtraEditors.CheckEdit();
			this.chkLogged = new DevExpress.XtraEditors.CheckEdit();
			this.chkCompact = new DevExpress.XtraEditors.CheckEdit();
			this.btnOptions = new DevExpress.XtraEditors.SimpleButton();
			this.label1 = new System.Windows.Forms.Label();
			this.chkFileLinkControl = new DevExpress.XtraEditors.CheckEdit();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkAsLocator = new DevExpress.XtraEditors.CheckEdit();
			this.spinPrecision = new Quest.Toad.Controls.ToadSpinEdit();
			this.spinScale = new Quest.Toad.Controls.ToadSpinEdit();
			this.rdbBuiltIn = new DevExpress.XtraEditors.CheckEdit();
			this.rdbUDDistinct = new DevExpress.XtraEditors.CheckEdit();
			this.rdbUDStructured = new DevExpress.XtraEditors.CheckEdit();
			this.txtLength = new Quest.Toad.TextEditorAdv();
			this.builtinListControl = new Quest.Toad.DB2.Doe.StructuredType.UDSDListControl();
			this.selectUDDD = new Quest.Toad.DB2.Doe.StructuredType.SelectSchemaTypeControl();
			this.selectUDSD = new Quest.Toad.DB2.Doe.StructuredType.SelectSchemaTypeControl();
			((System.ComponentModel.ISupportInitialize)(this.chkReferenced.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkForBitData.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkLogged.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCompact.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFileLinkControl.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAsLocator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinPrecision.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinScale.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdbBuiltIn.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdbUDDistinct.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdbUDStructured.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLength.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblPrecision
			// 
			resources.ApplyResources(this.lblPrecision, "lblPrecision");
			this.helpTopicProvider.SetHelpFile(this.lblPrecision, "");
			this.helpTopicProvider.SetHelpTopic(this.lblPrecision, "");
			this.lblPrecision.Name = "lblPrecision";
			// 
			// lblScale
			// 
			resources.ApplyResources(this.lblScale, "lblScale");
			this.helpTopicProvider.SetHelpFile(this.lblScale, "");
			this.helpTopicProvider.SetHelpTopic(this.lblScale, "");
			this.lblScale.Name = "lblScale";
			// 
			// lblLength
			// 
			resources.ApplyResources(this.lblLength, "lblLength");
			this.helpTopicProvider.SetHelpFile(this.lblLength, "");
			this.helpTopicProvider.SetHelpTopic(this.lblLength, "");
			this.lblLength.Name = "lblLength";
			// 
			// chkReferenced
			// 
			this.helpTopicProvider.SetHelpFile(this.chkReferenced, "");
			this.helpTopicProvider.SetHelpTopic(this.chkReferenced, "");
			resources.ApplyResources(this.chkReferenced, "chkReferenced");
			this.chkReferenced.Name = "chkReferenced";
			this.chkReferenced.Properties.Caption = resources.GetString("chkReferenced.Properties.Caption");
			this.chkReferenced.CheckedChanged += new System.EventHandler(this.chkReferenced_CheckedChanged);
			// 
			// comboSize
			// 
			resources.ApplyResources(this.comboSize, "comboSize");
			this.helpTopicProvider.SetHelpFile(this.comboSize, "");
			this.helpTopicProvider.SetHelpTopic(this.comboSize, "");
			this.comboSize.Name = "comboSize";
			this.comboSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboSize.Properties.Buttons"))))});
			this.comboSize.Properties.Items.AddRange(new object[] {
            resources.GetString("comboSize.Properties.Items"),
            resources.GetString("comboSize.Properties.Items1"),
            resources.GetString("comboSize.Properties.Items2"),
            resources.GetString("comboSize.Properties.Items3")});
			this.comboSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.comboSize.SelectedIndexChanged += new System.EventHandler(this.comboSize_SelectedIndexChanged);
			// 
			// lblSize
			// 
			resources.ApplyResources(this.lblSize, "lblSize");
			this.helpTopicProvider.SetHelpFile(this.lblSize, "");
			this.helpTopicProvider.SetHelpTopic(this.lblSize, "");
			this.lblSize.Name = "lblSize";
			// 
			// chkForBitData
			// 
			this.helpTopicProvider.SetHelpFile(this.chkForBitData, "");
			this.helpTopicProvider.SetHelpTopic(this.chkForBitData, "");
			resources.ApplyResources(this.chkForBitData, "chkForBitData");
			this.chkForBitData.Name = "chkForBitData";
			this.chkForBitData.Properties.Caption = resources.GetString("chkForBitData.Properties.Caption");
			this.chkForBitData.Properties.CheckedChanged += new System.EventHandler(this.chkForBitData_Properties_CheckedChanged);
			// 
			// chkLogged
			// 
			this.helpTopicProvider.SetHelpFile(this.chkLogged, "");
			this.helpTopicProvider.SetHelpTopic(this.chkLogged, "");
			resources.ApplyResources(this.chkLogged, "chkLogged");
			this.chkLogged.Name = "chkLogged";
			this.chkLogged.Properties.Caption = resources.GetString("chkLogged.Properties.Caption");
			this.chkLogged.Properties.CheckedChanged += new System.EventHandler(this.chkForBitData_Properties_CheckedChanged);
			this.chkLogged.CheckedChanged += new System.EventHandler(this.chkLogged_CheckedChanged);
			// 
			// chkCompact
			// 
			this.helpTopicProvider.SetHelpFile(this.chkCompact, "");
			this.helpTopicProvider.SetHelpTopic(this.chkCompact, "");
			resources.ApplyResources(this.chkCompact, "chkCompact");
			this.chkCompact.Name = "chkCompact";
			this.chkCompact.Properties.Caption = resources.GetString("chkCompact.Properties.Caption");
			this.chkCompact.Properties.CheckedChanged += new System.EventHandler(this.chkForBitData_Properties_CheckedChanged);
			// 
			// btnOptions
			// 
			resources.ApplyResources(this.btnOptions, "btnOptions");
			this.helpTopicProvider.SetHelpFile(this.btnOptions, "");
			this.helpTopicProvider.SetHelpTopic(this.btnOptions, "");
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			// 
			// label1
			// 
			this.helpTopicProvider.SetHelpFile(this.label1, "");
			this.helpTopicProvider.SetHelpTopic(this.label1, "");
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// chkFileLinkControl
			// 
			this.helpTopicProvider.SetHelpFile(this.chkFileLinkControl, "");
			this.helpTopicProvider.SetHelpTopic(this.chkFileLinkControl, "");
			resources.ApplyResources(this.chkFileLinkControl, "chkFileLinkControl");
			this.chkFileLinkControl.Name = "chkFileLinkControl";
			this.chkFileLinkControl.Properties.Caption = resources.GetString("chkFileLinkControl.Properties.Caption");
			this.chkFileLinkControl.Properties.CheckedChanged += new System.EventHandler(this.chkForBitData_Properties_CheckedChanged);
			this.chkFileLinkControl.CheckedChanged += new System.EventHandler(this.chkFileLinkControl_CheckedChanged);
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.helpTopicProvider.SetHelpFile(this.panel1, "");
			this.helpTopicProvider.SetHelpTopic(this.panel1, "");
			this.panel1.Name = "panel1";
			// 
			// chkAsLocator
			// 
			this.helpTopicProvider.SetHelpFile(this.chkAsLocator, "");
			this.helpTopicProvider.SetHelpTopic(this.chkAsLocator, "");
			resources.ApplyResources(this.chkAsLocator, "chkAsLocator");
			this.chkAsLocator.Name = "chkAsLocator";
			this.chkAsLocator.Properties.Caption = resources.GetString("chkAsLocator.Properties.Caption");
			this.chkAsLocator.Properties.CheckedChanged += new System.EventHandler(this.chkForBitData_Properties_CheckedChanged);
			// 
			// spinPrecision
			// 
			resources.ApplyResources(this.spinPrecision, "spinPrecision");
			this.helpTopicProvider.SetHelpFile(this.spinPrecision, "");
			this.helpTopicProvider.SetHelpTopic(this.spinPrecision, "");
			this.spinPrecision.Name = "spinPrecision";
			this.spinPrecision.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinPrecision.Properties.IsFloatValue = false;
			this.spinPrecision.Properties.Mask.EditMask = resources.GetString("spinPrecision.Properties.Mask.EditMask");
			this.spinPrecision.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinPrecision.Properties.Mask.MaskType")));
			this.spinPrecision.Properties.MaxValue = new decimal(new int[] {
            34,
            0,
            0,
            0});
			this.spinPrecision.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinPrecision.EditValueChanged += new System.EventHandler(this.spinPrecision_EditValueChanged);
			// 
			// spinScale
			// 
			resources.ApplyResources(this.spinScale, "spinScale");
			this.helpTopicProvider.SetHelpFile(this.spinScale, "");
			this.helpTopicProvider.SetHelpTopic(this.spinScale, "");
			this.spinScale.Name = "spinScale";
			this.spinScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinScale.Properties.IsFloatValue = false;
			this.spinScale.Properties.Mask.EditMask = resources.GetString("spinScale.Properties.Mask.EditMask");
			this.spinScale.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinScale.Properties.Mask.MaskType")));
			this.spinScale.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// rdbBuiltIn
			// 
			resources.ApplyResources(this.rdbBuiltIn, "rdbBuiltIn");
			this.helpTopicProvider.SetHelpFile(this.rdbBuiltIn, "");
			this.helpTopicProvider.SetHelpTopic(this.rdbBuiltIn, "");
			this.rdbBuiltIn.Name = "rdbBuiltIn";
			this.rdbBuiltIn.Properties.Caption = resources.GetString("rdbBuiltIn.Properties.Caption");
			this.rdbBuiltIn.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rdbBuiltIn.Properties.RadioGroupIndex = 0;
			this.rdbBuiltIn.CheckedChanged += new System.EventHandler(this.rdbBuiltIn_CheckedChanged);
			// 
			// rdbUDDistinct
			// 
			this.helpTopicProvider.SetHelpFile(this.rdbUDDistinct, "");
			this.helpTopicProvider.SetHelpTopic(this.rdbUDDistinct, "");
			resources.ApplyResources(this.rdbUDDistinct, "rdbUDDistinct");
			this.rdbUDDistinct.Name = "rdbUDDistinct";
			this.rdbUDDistinct.Properties.Caption = resources.GetString("rdbUDDistinct.Properties.Caption");
			this.rdbUDDistinct.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rdbUDDistinct.Properties.RadioGroupIndex = 0;
			this.rdbUDDistinct.TabStop = false;
			this.rdbUDDistinct.CheckedChanged += new System.EventHandler(this.rdbBuiltIn_CheckedChanged);
			// 
			// rdbUDStructured
			// 
			this.helpTopicProvider.SetHelpFile(this.rdbUDStructured, "");
			this.helpTopicProvider.SetHelpTopic(this.rdbUDStructured, "");
			resources.ApplyResources(this.rdbUDStructured, "rdbUDStructured");
			this.rdbUDStructured.Name = "rdbUDStructured";
			this.rdbUDStructured.Properties.Caption = resources.GetString("rdbUDStructured.Properties.Caption");
			this.rdbUDStructured.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rdbUDStructured.Properties.RadioGroupIndex = 0;
			this.rdbUDStructured.TabStop = false;
			this.rdbUDStructured.CheckedChanged += new System.EventHandler(this.rdbBuiltIn_CheckedChanged);
			// 
			// txtLength
			// 
			resources.ApplyResources(this.txtLength, "txtLength");
			this.helpTopicProvider.SetHelpFile(this.txtLength, "");
			this.helpTopicProvider.SetHelpTopic(this.txtLength, "");
			this.txtLength.IsOemPeriod = false;
			this.txtLength.Name = "txtLength";
			this.txtLength.Properties.MaxLength = 19;
			this.txtLength.Properties.EditValueChanged += new System.EventHandler(this.txtLength_Properties_EditValueChanged);
			this.txtLength.Properties.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtPrecision_Properties_EditValueChanging);
			// 
			// builtinListControl
			// 
			resources.ApplyResources(this.builtinListControl, "builtinListControl");
			this.builtinListControl.ExcludedTypesList = new string[] {
        "BOOLEAN",
        "REFERENCE"};
			this.helpTopicProvider.SetHelpFile(this.builtinListControl, "");
			this.helpTopicProvider.SetHelpTopic(this.builtinListControl, "");
			this.builtinListControl.IsContainEmptyType = false;
			this.builtinListControl.Name = "builtinListControl";
			this.builtinListControl.SelectedIndexType = -1;
			this.builtinListControl.SelectedType = "";
			this.builtinListControl.SelectedTypeChanged += new Quest.Toad.DB2.Doe.StructuredType.UDSDListControl.SelectedTypeChangedEventHandler(this.builtinListControl_SelectedTypeChanged);
			// 
			// selectUDDD
			// 
			resources.ApplyResources(this.selectUDDD, "selectUDDD");
			this.selectUDDD.Connection = null;
			this.selectUDDD.FilledType = Quest.Toad.DB2.Doe.StructuredType.UDSDListControl.TypeTypes.UDDistinct;
			this.selectUDDD.FullTypeName = ".";
			this.helpTopicProvider.SetHelpFile(this.selectUDDD, "");
			this.helpTopicProvider.SetHelpTopic(this.selectUDDD, "");
			this.selectUDDD.IsCanDelete = false;
			this.selectUDDD.IsCheckStructuredTypes = false;
			this.selectUDDD.Name = "selectUDDD";
			this.selectUDDD.SelectedTypeTrl = null;
			this.selectUDDD.TypeName = "";
			this.selectUDDD.TypeSchema = "";
			this.selectUDDD.OnTypeChanged += new Quest.Toad.DB2.Doe.StructuredType.SelectSchemaTypeControl.OnChangeTypeEventHandler(this.selectUDDD_OnTypeChanged);
			// 
			// selectUDSD
			// 
			resources.ApplyResources(this.selectUDSD, "selectUDSD");
			this.selectUDSD.Connection = null;
			this.selectUDSD.FilledType = Quest.Toad.DB2.Doe.StructuredType.UDSDListControl.TypeTypes.UDStructured;
			this.selectUDSD.FullTypeName = ".";
			this.helpTopicProvider.SetHelpFile(this.selectUDSD, "");
			this.helpTopicProvider.SetHelpTopic(this.selectUDSD, "");
			this.selectUDSD.IsCanDelete = false;
			this.selectUDSD.IsCheckStructuredTypes = false;
			this.selectUDSD.Name = "selectUDSD";
			this.selectUDSD.SelectedTypeTrl = null;
			this.selectUDSD.TypeName = "";
			this.selectUDSD.TypeSchema = "";
			this.selectUDSD.OnTypeChanged += new Quest.Toad.DB2.Doe.StructuredType.SelectSchemaTypeControl.OnChangeTypeEventHandler(this.selectUDDD_OnTypeChanged);
			// 
			// SelectTypeControl
			// 
			this.Controls.Add(this.rdbUDStructured);
			this.Controls.Add(this.rdbBuiltIn);
			this.Controls.Add(this.rdbUDDistinct);
			this.Controls.Add(this.spinPrecision);
			this.Controls.Add(this.spinScale);
			this.Controls.Add(this.chkAsLocator);
			this.Controls.Add(this.lblPrecision);
			this.Controls.Add(this.chkFileLinkControl);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOptions);
			this.Controls.Add(this.chkCompact);
			this.Controls.Add(this.chkLogged);
			this.Controls.Add(this.chkForBitData);
			this.Controls.Add(this.chkReferenced);
			this.Controls.Add(this.comboSize);
			this.Controls.Add(this.lblSize);
			this.Controls.Add(this.selectUDSD);
			this.Controls.Add(this.selectUDDD);
			this.Controls.Add(this.txtLength);
			this.Controls.Add(this.lblScale);
			this.Controls.Add(this.lblLength);
			this.Controls.Add(this.builtinListControl);
			this.Controls.Add(this.panel1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "SelectTypeControl";
			resources.ApplyResources(this, "$this");
			this.EnabledChanged += new System.EventHandler(this.SelectTypeControl_EnabledChanged);
			((System.ComponentModel.ISupportInitialize)(this.chkReferenced.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkForBitData.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkLogged.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCompact.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFileLinkControl.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAsLocator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinPrecision.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinScale.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdbBuiltIn.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdbUDDistinct.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdbUDStructured.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLength.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		#region Properties
		public ITrl SelectedTypeTrl
		{
			get
			{
				// When neither of the first two radios is checked, the structured picker is used,
				// so the structured branch also covers the state where no radio is checked.
				if (rdbBuiltIn.Checked)
					return builtinListControl.SelectedTypeTrl;
				else if (rdbUDDistinct.Checked)
					return selectUDDD.SelectedTypeTrl;
				else
					return selectUDSD.SelectedTypeTrl;
			}
			set
			{
				// A value that is not one of the three known TRL kinds is ignored and leaves the
				// current selection in place. Only the built-in branch also selects a type by
				// name; for the other kinds only the radio is switched.
				if (value == null)
					return;

				BuiltinTypeTrl builtin = value as BuiltinTypeTrl;
				DistinctTypeTrl distinct = value as DistinctTypeTrl;
				StructuredTypeTrl structured = value as StructuredTypeTrl;
				
				if (builtin == null && distinct == null && structured == null)
					return;
				
				if (builtin != null)
				{
					rdbBuiltIn.Checked = true;
					builtinListControl.SelectedType = value.Name;
				}
				else if (distinct != null)
				{
					rdbUDDistinct.Checked = true;
				}
				else
				{
					rdbUDStructured.Checked = true;
				}
			}
		}

		public IConnection CurrentConnection
		{
			get
			{
				return m_connection;
			}
			set
			{
				m_connection = value;
				selectUDDD.Connection = m_connection;
				selectUDSD.Connection = m_connection;
				init();
			}
		}

		public string CurrentSchema
		{
			get
			{
				return m_scheme;
			}
			set
			{
				m_scheme = value;	
				init();
			}
		}

		public string SelectedType
		{
			get
			{
				if (rdbBuiltIn.Checked)
					return builtinListControl.SelectedType;
				if (rdbUDStructured.Checked)
					return selectUDSD.TypeName;

				return selectUDDD.TypeName;
			}
			set
			{
				// Without a connection no type list can be retrieved, so the assignment is
				// dropped.
				if (m_connection == null)
					return;

				// A temporary list with the same empty-type and exclusion settings as the visible
				// one is used for lookup, so a name counts as built-in only if the visible list
				// could show it.
				UDSDListControl type = new UDSDListControl();
				type.IsContainEmptyType = builtinListControl.IsContainEmptyType;
				type.ExcludedTypesList = builtinListControl.ExcludedTypesList;
				type.RetrieveTypes(m_connection, string.Empty, UDSDListControl.TypeTypes.BuiltIn);

				int index = getTypeIndexByName(type, value);

				if (index > -1)
				{
					// The handlers are detached while the radio and index are set, so that
					// getTypeProperties, checkEnabled and the change event run once, through the
					// explicit call below, and not once per intermediate change.
					rdbBuiltIn.CheckedChanged -= new EventHandler(rdbBuiltIn_CheckedChanged);
					builtinListControl.SelectedTypeChanged -= new UDSDListControl.SelectedTypeChangedEventHandler(builtinListControl_SelectedTypeChanged);
					
					rdbBuiltIn.Checked = true;

					builtinListControl.CmbTypes.SelectedIndex = index;
					
					rdbBuiltIn.CheckedChanged += new EventHandler(rdbBuiltIn_CheckedChanged);
					builtinListControl.SelectedTypeChanged += new UDSDListControl.SelectedTypeChangedEventHandler(builtinListControl_SelectedTypeChanged);

					builtinListControl_SelectedTypeChanged(null);
					return;
				}

				// A user-defined type can only be looked up inside a schema. The schema comes from
				// m_selectedTypeOptions, which the SelectedTypeOptions setter fills (through
				// SelectedTypeSchema) before it assigns this property.
				if (m_selectedTypeOptions == null || m_selectedTypeOptions.TypeSchema == null || m_selectedTypeOptions.TypeSchema.Length == 0)
					return;

				string typeSchema = m_selectedTypeOptions.TypeSchema;
				string typeName = value;

				// Structured types are searched before distinct ones, so a name that exists as
				// both in the schema resolves to the structured type.
				type.RetrieveTypes(m_connection, typeSchema, UDSDListControl.TypeTypes.UDStructured);
				index = getTypeIndexByName(type, typeName);

				if (index > -1)
				{
					rdbUDStructured.CheckedChanged -= new EventHandler(rdbBuiltIn_CheckedChanged);
					selectUDSD.OnTypeChanged -= new SelectSchemaTypeControl.OnChangeTypeEventHandler(selectUDDD_OnTypeChanged);

					rdbUDStructured.Checked = true;
					// Setting the index on the temporary list makes its SelectedTypeTrl the
					// matched type, which is then handed to the picker together with its schema
					// and name.
					type.SelectedIndexType = index;
					selectUDSD.SelectedTypeTrl = type.SelectedTypeTrl;
					selectUDSD.TypeSchema = typeSchema;
					selectUDSD.TypeName = typeName;

					rdbUDStructured.CheckedChanged += new EventHandler(rdbBuiltIn_CheckedChanged);
					selectUDSD.OnTypeChanged += new SelectSchemaTypeControl.OnChangeTypeEventHandler(selectUDDD_OnTypeChanged);

					checkEnabled();
					return;
				}

				type.RetrieveTypes(m_connection, typeSchema, UDSDListControl.TypeTypes.UDDistinct);
				index = getTypeIndexByName(type, typeName);

				if (index > -1)
				{
					rdbUDDistinct.CheckedChanged -= new EventHandler(rdbBuiltIn_CheckedChanged);
					selectUDDD.OnTypeChanged -= new SelectSchemaTypeControl.OnChangeTypeEventHandler(selectUDDD_OnTypeChanged);

					rdbUDDistinct.Checked = true;
					type.SelectedIndexType = index;
					selectUDDD.SelectedTypeTrl = type.SelectedTypeTrl;
					selectUDDD.TypeSchema = typeSchema;
					selectUDDD.TypeName = typeName;

					rdbUDDistinct.CheckedChanged += new EventHandler(rdbBuiltIn_CheckedChanged);
					selectUDDD.OnTypeChanged += new SelectSchemaTypeControl.OnChangeTypeEventHandler(selectUDDD_OnTypeChanged);

					// This branch reloads the type properties as well as enabling, because a
					// distinct type's source type decides the length, the LOB flags and the flags
					// for FOR BIT DATA and DATALINK.
					getTypeProperties();
					checkEnabled();
				}
			}
		}

		public DBTypeOptions SelectedTypeOptions
		{
			get
			{
				// The getter writes its result into m_selectedTypeOptions, so each read replaces
				// the cached object that the SelectedType setter later looks in.
				string typeSchema;
				string typeName;

				if (rdbBuiltIn.Checked)
				{
					typeSchema = string.Empty;
					typeName = builtinListControl.SelectedType;
				}
				else if (rdbUDDistinct.Checked)
				{
					typeSchema = selectUDDD.TypeSchema;
					typeName = selectUDDD.TypeName;
				}
				else
				{
					typeSchema = selectUDSD.TypeSchema;
					typeName = selectUDSD.TypeName;
				}

				m_selectedTypeOptions = new DBTypeOptions(typeSchema, typeName);
				m_selectedTypeOptions.SourceTypeName = m_sourceTypeName;
				m_selectedTypeOptions.IsCompact = IsCompact;
				m_selectedTypeOptions.IsForBitData = IsForBitData;
				m_selectedTypeOptions.IsLogged = IsLogged;
				m_selectedTypeOptions.IsReference = chkReferenced.Checked;
				m_selectedTypeOptions.Precision = (int)spinPrecision.Value;
				m_selectedTypeOptions.Scale = (int)spinScale.Value;
				
				// TypeLength converts the text with Convert.ToInt64, which throws on text that is
				// not a number or is out of range; in that case Length keeps whatever value
				// DBTypeOptions gave it.
				try
				{
					m_selectedTypeOptions.Length = TypeLength;
				}
				catch
				{
				}

				m_selectedTypeOptions.IsFileLinkControl = IsFileLinkControl;
				m_selectedTypeOptions.ReadPermission = m_datalinkOptions.ReadPermission;
				m_selectedTypeOptions.WritePermission = m_datalinkOptions.WritePermission;
				m_selectedTypeOptions.UnlinkAction = m_datalinkOptions.UnlinkAction;
				m_selectedTypeOptions.IsSupportPointInTimeRecovery = m_datalinkOptions.IsSupportPointInTimeRecovery;
				m_selectedTypeOptions.IsRequiresWriteToken = m_datalinkOptions.IsRequiresWriteToken;
				
				return m_selectedTypeOptions;
			}
			set
			{
				m_selectedTypeOptions = value;
				
				if (value == null)
					return;

				// The order matters. Assigning SelectedType runs getTypeProperties, which resets
				// the flags to Unknown and the length to "1", so the flags and length are applied
				// after it. The final checkEnabled may still force IsForBitData and
				// IsFileLinkControl for a non-built-in type.
				SelectedTypeSchema = value.TypeSchema;
				SelectedType = value.TypeName;
				IsCompact = value.IsCompact;
				IsForBitData = value.IsForBitData;
				IsLogged = value.IsLogged;
				chkReferenced.Checked = value.IsReference;
				IsFileLinkControl = value.IsFileLinkControl;
				txtLength.Text = value.Length.ToString();
				spinPrecision.Value = value.Precision;
				spinScale.Value = value.Scale;

				m_datalinkOptions.ReadPermission = value.ReadPermission;
				m_datalinkOptions.WritePermission = value.WritePermission;
				m_datalinkOptions.UnlinkAction = value.UnlinkAction;
				m_datalinkOptions.IsSupportPointInTimeRecovery = value.IsSupportPointInTimeRecovery;
				m_datalinkOptions.IsRequiresWriteToken = value.IsRequiresWriteToken;
				
				checkEnabled();
			}
		}

		public string SelectedTypeSchema
		{
			get
			{
				// Both accessors go through the SelectedTypeOptions getter. The setter therefore
				// rebuilds the cached options from the current controls and then overwrites the
				// TypeSchema of that cached object.
				return SelectedTypeOptions.TypeSchema;
			}
			set
			{
				SelectedTypeOptions.TypeSchema = value;
			}
		}

		/// <summary>
		/// Length conversed in bytes
		/// </summary>
		public long TypeLength
		{
			// Example: KBytes is selected with text "2", so getLengthInBytes gives "2048" and the
			// result is 2048. Empty text gives -1. When a LOB length equals the type maximum from
			// DBUtil, one is subtracted, so the maximum itself is never returned.
			get
			{
				string val = getLengthInBytes(txtLength.Text);

				long l = val.Length > 0 ? Convert.ToInt64(val) : -1;

				if (isLobType() && l == DBUtil.GetMaxLengthForBuiltInType(builtinListControl.SelectedType))
					l--;

				return l;
			}
			set
			{
				// The byte count is shown in the selected unit using integer division, so it is
				// rounded down. For example, 1500 bytes in KBytes shows "1". Any negative value
				// clears the box.
				switch (LOBUnit)
				{
					case LOBUnits.Bytes:
						txtLength.Text = value < 0 ? string.Empty : value.ToString();
						break;
					case LOBUnits.KBytes:
						txtLength.Text = value < 0 ? string.Empty : (value / 1024).ToString();
						break;
					case LOBUnits.MBytes:
						txtLength.Text = value < 0 ? string.Empty : (value / 1048576).ToString();
						break;
					default:
						txtLength.Text = value < 0 ? string.Empty : (value / 1073741824).ToString();
						break;
				}
			}
		}

		/// <summary>
		/// Length raw conversed
		/// </summary>
		public long TypeRawLength
		{
			get
			{
				// Unlike TypeLength, this reads the text as typed and applies no unit conversion;
				// text that is not a number makes Convert.ToInt64 throw.
				if (txtLength.Text.Length == 0)
					return -1;

				return Convert.ToInt64(txtLength.Text);
			}
			set
			{
				txtLength.Text = value.ToString();
			}
		}

		public int TypePrecision
		{
			get
			{
				return (int)spinPrecision.Value;
			}
			set
			{
				spinPrecision.Value = value;
			}
		}

		public int TypeScale
		{
			get
			{
				return (int)spinScale.Value;
			}
			set
			{
				spinScale.Value = value;
			}
		}

		public BoolOptionValues IsReferenced
		{
			get
			{
				// A disabled check box is reported as Unknown whatever its checked state.
				return !chkReferenced.Enabled ? BoolOptionValues.Unknown : (chkReferenced.Checked ? BoolOptionValues.Yes : BoolOptionValues.No);
			}
			set
			{
				// The box is usable only for a structured type while the control is enabled and
				// the value is not Unknown.
				chkReferenced.Enabled = value != BoolOptionValues.Unknown && Enabled && rdbUDStructured.Checked;
				chkReferenced.Checked = value == BoolOptionValues.Yes;
			}
		}

		public BoolOptionValues IsForBitData
		{
			get
			{
				return m_ForBitData;
			}
			set
			{
				m_ForBitData = value;
				setChkBokz(chkForBitData, value);
			}
		}

		public BoolOptionValues IsLogged
		{
			get
			{
				return m_Logged;
			}
			set
			{
				m_Logged = value;
				setChkBokz(chkLogged, value);
			}
		}

		public BoolOptionValues IsCompact
		{
			get
			{
				return m_Compact;
			}
			set
			{
				m_Compact = value;
				setChkBokz(chkCompact, value);
			}
		}

		public BoolOptionValues IsFileLinkControl
		{
			get
			{
				return m_FileLinkControl;
			}
			set
			{
				m_FileLinkControl = value;
				setChkBokz(chkFileLinkControl, value);
			}
		}

		public BoolOptionValues IsAsLocator
		{
			get
			{
				return m_AsLocator;
			}
			set
			{
				m_AsLocator = value;
				setChkBokz(chkAsLocator, value);
			}
		}

		public LOBUnits LOBUnit
		{
			get
			{
				// Indexes 0 to 2 map to Bytes, KBytes and MBytes; any other index, including -1
				// when nothing is selected, counts as GBytes.
				if (comboSize.SelectedIndex == 0)
					return LOBUnits.Bytes;
				if (comboSize.SelectedIndex == 1)
					return LOBUnits.KBytes;
				if (comboSize.SelectedIndex == 2)
					return LOBUnits.MBytes;

				return LOBUnits.GBytes;
			}
			set
			{
				// The indexes follow the declaration order of LOBUnits, so comboSize items must
				// stay in that order.
				comboSize.SelectedIndex = value == LOBUnits.Bytes ? 0 : (value == LOBUnits.KBytes ? 1 : (value == LOBUnits.MBytes ? 2 : 3));
			}
		}

		public bool IsHideAdvancedOptions
		{
			get
			{
				return panel1.Visible;
			}
			set
			{
				// BringToFront puts the panel on top of the other child controls in z-order, so
				// where their areas overlap it covers them.
				panel1.Visible = value;
				panel1.BringToFront();
			}
		}

		public TypeOptions VisibleOptions
		{
			get
			{
				return m_visibleOptions;
			}
			set
			{
				// Only the AsLocator bit is read. The initial value Default lacks that bit, but
				// the check box is only hidden once this setter runs.
				m_visibleOptions = value;
				initOptions();
			}
		}

		public bool IsLengthEnabled
		{
			get
			{
				return m_isLengthEnabled;
			}
			set
			{
				m_isLengthEnabled = value;
				checkEnabled();
			}
		}

		public bool IsControlsEnabled
		{
			get
			{
				return m_isControlsEnabled;
			}
			set
			{
				m_isControlsEnabled = value;
				checkEnabled();
			}
		}

		/// <summary>
		/// Returns source type schema if element is distinct type else returns null
		/// </summary>
		public string SourceTypeSchema
		{
			get
			{
				// Each read builds a new DistinctTypePropertyTrl at the selected type's Location
				// plus "/PROPERTIES" and reads SOURCESCHEMA from its first row. Trailing blanks
				// are trimmed unless the value is blank throughout, in which case it is returned
				// as read. If there are no rows, the result is null.
				if (!(SelectedTypeTrl is DistinctTypeTrl))
					return null;

				DistinctTypePropertyTrl trl = new DistinctTypePropertyTrl(SelectedTypeTrl.Location + "/PROPERTIES", m_connection);
				FastData.FastTable ft = trl.FastTable;

				if (ft.Rows.Count > 0)
				{
					FastData.FastRow fr = ft.Rows[0];
					string source = fr["SOURCESCHEMA"].ToString();

					if (source.TrimEnd().Length > 0)
						source = source.TrimEnd();
					
					return source;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns source type name if element is distinct type else returns null
		/// </summary>
		public string SourceTypeName
		{
			get
			{
				// Works the same way as SourceTypeSchema, but reads the SOURCENAME column.
				if (!(SelectedTypeTrl is DistinctTypeTrl))
					return null;

				DistinctTypePropertyTrl trl = new DistinctTypePropertyTrl(SelectedTypeTrl.Location + "/PROPERTIES", m_connection);
				FastData.FastTable ft = trl.FastTable;

				if (ft.Rows.Count > 0)
				{
					FastData.FastRow fr = ft.Rows[0];
					string source = fr["SOURCENAME"].ToString();

					if (source.TrimEnd().Length > 0)
						source = source.TrimEnd();
					
					return source;
				}
				return null;
			}
		}

		public string[] ExcludedBuildInTypes
		{
			get
			{
				return builtinListControl.ExcludedTypesList;
			}
			set
			{
				// init reloads the built-in list so the new exclusions take effect at once.
				builtinListControl.ExcludedTypesList = value;
				init();
			}
		}
		#endregion Properties
		#region Methods
		/// <summary>
		/// The search moves the given control's combo through each index and compares its
		/// SelectedType, so the combo is left at the matched index, or at the last index when
		/// nothing matches. The result is -1 for a null control or an unknown name.
		/// </summary>
		private int getTypeIndexByName(UDSDListControl control, string typeName)
		{
			int index = -1;

			if (control == null)
				return index;

			for (int i = 0; i < control.CmbTypes.Properties.Items.Count; i++)
			{
				control.CmbTypes.SelectedIndex = i;

				if (control.SelectedType == typeName)
					return i;
			}

			return index;
		}

		private void initOptions()
		{
			// chkAsLocator is the only control whose visibility depends on these flags.
			chkAsLocator.Visible = (m_visibleOptions & TypeOptions.AsLocator) != 0;
		}

		/// <summary>
		/// init is called whenever the connection, schema or exclusion list changes. The handler is
		/// detached during the reload so that filling the list raises nothing; the explicit call
		/// afterwards then runs the refresh and raises OnSelectedTypeChanged once.
		/// </summary>
		private void init()
		{
			builtinListControl.SelectedTypeChanged -= new UDSDListControl.SelectedTypeChangedEventHandler(builtinListControl_SelectedTypeChanged);
			builtinListControl.RetrieveTypes(m_connection, string.Empty, UDSDListControl.TypeTypes.BuiltIn);
			builtinListControl.SelectedTypeChanged += new UDSDListControl.SelectedTypeChangedEventHandler(builtinListControl_SelectedTypeChanged);

			builtinListControl_SelectedTypeChanged(null);
			getTypeProperties();
			checkEnabled();
		}

		/// <summary>
		/// Everything is first reset to a neutral state: the flags go to Unknown, which disables
		/// their boxes through setChkBokz, and the distinct flags go to false. If no type is
		/// selected, the method returns before the validation handler is detached, so the detach
		/// and the reattach at the end stay paired.
		/// </summary>
		private void getTypeProperties()
		{
			m_isBlobDistinct = false;
			m_isDatalinkDistinct = false;
			m_isForBitDataDistinct = false;
			IsLogged = BoolOptionValues.Unknown;
			IsCompact = BoolOptionValues.Unknown;
			IsForBitData = BoolOptionValues.Unknown;
			IsFileLinkControl = BoolOptionValues.Unknown;
			IsAsLocator = BoolOptionValues.Unknown;
			m_sourceTypeName = string.Empty;

			if (SelectedTypeTrl == null)
				return;

			// The validation handler is detached so that the default and loaded length values
			// written below are not checked against the type's limits or rejected.
			txtLength.Properties.EditValueChanging -= new ChangingEventHandler(txtPrecision_Properties_EditValueChanging);

			spinPrecision.Value = 1;
			spinScale.Value = 1;
			
			comboSize.SelectedIndex = 0;
			
			txtLength.Text = "1";
			txtLength.Properties.Enabled = false;
			lblLength.Enabled = txtLength.Enabled;

			if (SelectedTypeTrl is BuiltinTypeTrl)
			{
				// Only DECIMAL enables both precision and scale. DECFLOAT enables precision alone,
				// and its value is then snapped by spinPrecision_EditValueChanged.
				spinPrecision.Properties.Enabled = SelectedTypeTrl.Name == "DECIMAL";
				spinScale.Properties.Enabled = spinPrecision.Properties.Enabled;
				lblScale.Enabled = spinPrecision.Properties.Enabled;
				lblPrecision.Enabled = spinPrecision.Properties.Enabled;
				if (SelectedTypeTrl.Name == "DECFLOAT")
				{
					spinPrecision.Properties.Enabled = true;
					lblPrecision.Enabled = true;
				}

				// For fixed-length types the LENGTH from the properties row is shown. The box is
				// editable only when that length is 0 and the type is neither DECIMAL nor
				// REFERENCE.
				if (DBUtil.IsFixedLength(builtinListControl.SelectedType, m_connection))
				{
					BuiltinTypePropertyTrl trl = new BuiltinTypePropertyTrl(SelectedTypeTrl.Location + "/PROPERTIES", m_connection);
					FastData.FastTable ft = trl.FastTable;

					if (ft.Rows.Count > 0)
					{
						FastData.FastRow fr = ft.Rows[0];
						int length = Convert.ToInt32(fr["LENGTH"].ToString());
						txtLength.Properties.Enabled = length == 0 && SelectedTypeTrl.Name != "DECIMAL" && SelectedTypeTrl.Name != "REFERENCE";
						lblLength.Enabled = txtLength.Enabled;
						txtLength.Text = length.ToString();
					}
				}

				// Setting No instead of Unknown makes the Logged and Compact boxes usable,
				// unchecked, for BLOB, CLOB and DBCLOB.
				if (isLobType())
				{
					IsLogged = BoolOptionValues.No;
					IsCompact = BoolOptionValues.No;
				}
			}
			else if (SelectedTypeTrl is DistinctTypeTrl)
			{
				DistinctTypePropertyTrl trl = new DistinctTypePropertyTrl(SelectedTypeTrl.Location + "/PROPERTIES", m_connection);
				FastData.FastTable ft = trl.FastTable;

				if (ft.Rows.Count > 0)
				{
					FastData.FastRow fr = ft.Rows[0];
					// int.Parse throws when LENGTH is not a whole number. The schema test for the
					// BLOB flag ignores case, while the DATALINK and FOR BIT DATA tests compare
					// exactly.
					int length = int.Parse(fr["LENGTH"].ToString());
					txtLength.Properties.Enabled = m_isLengthEnabled;
					lblLength.Enabled = m_isLengthEnabled;
					m_isBlobDistinct = string.Compare(fr["SOURCESCHEMA"].ToString().TrimEnd(), "SYSIBM", true) == 0 &&
						(string.Compare(fr["SOURCENAME"].ToString().TrimEnd(), "BLOB") == 0 ||
							string.Compare(fr["SOURCENAME"].ToString().TrimEnd(), "CLOB") == 0 ||
							string.Compare(fr["SOURCENAME"].ToString().TrimEnd(), "DBCLOB") == 0);

					m_isDatalinkDistinct = fr["SOURCESCHEMA"].ToString().TrimEnd() == "SYSIBM" && fr["SOURCENAME"].ToString().TrimEnd() == "DATALINK";
					// A distinct type counts as FOR BIT DATA when its SYSIBM source name contains
					// "CHAR" and its CODEPAGE column reads "0".
					m_isForBitDataDistinct = fr["SOURCESCHEMA"].ToString().TrimEnd() == "SYSIBM" && fr["SOURCENAME"].ToString().IndexOf("CHAR") >= 0 && fr["CODEPAGE"].ToString() == "0";
					m_sourceTypeName = fr["SOURCENAME"].ToString();

					if (m_sourceTypeName.TrimEnd().Length > 0)
					{
						m_sourceTypeName = m_sourceTypeName.TrimEnd();
					}
					
					txtLength.Text = length.ToString();
				}
			}

			txtLength.Properties.EditValueChanging += new ChangingEventHandler(txtPrecision_Properties_EditValueChanging);
		}

		private void checkEnabled()
		{
			// Three cases follow: everything off, a user-defined type, or a built-in type. In
			// every case the length box follows m_isLengthEnabled except in the built-in case,
			// where it depends on the type name.
			if (!Enabled || !m_isControlsEnabled)
			{
                rdbBuiltIn.Enabled = false;
				rdbUDDistinct.Enabled = false;
				rdbUDStructured.Enabled = false;
				builtinListControl.Enabled = false;
				selectUDSD.Enabled = false;
				selectUDDD.Enabled = false;
				chkLogged.Properties.Enabled = false;
				chkCompact.Properties.Enabled = false;
				chkForBitData.Properties.Enabled = false;
				chkFileLinkControl.Properties.Enabled = false;
				chkAsLocator.Enabled = false;
				comboSize.Enabled = false;
				lblSize.Enabled = false;
				txtLength.Properties.Enabled = m_isLengthEnabled;
				lblLength.Enabled = m_isLengthEnabled;
				spinPrecision.Properties.Enabled = false;
				spinScale.Properties.Enabled = false;
				lblPrecision.Enabled = false;
				lblScale.Enabled = false;
				chkReferenced.Enabled = false;
			}
			else if (builtinListControl.SelectedTypeTrl == null || !rdbBuiltIn.Checked)
			{
				// For a distinct type, Logged and Compact stay usable only when its source is a
				// LOB. FOR BIT DATA and FILE LINK CONTROL are shown as Yes when they come from the
				// source type, and otherwise as Unknown, which leaves them read-only.
				chkLogged.Properties.Enabled = m_isBlobDistinct;
				chkCompact.Properties.Enabled = m_isBlobDistinct;
				IsForBitData = m_isForBitDataDistinct ? BoolOptionValues.Yes : BoolOptionValues.Unknown;
				chkForBitData.Properties.Enabled = false;
				IsFileLinkControl = m_isDatalinkDistinct ? BoolOptionValues.Yes : BoolOptionValues.Unknown;
				chkFileLinkControl.Properties.Enabled = false;
				chkAsLocator.Enabled = false;
				comboSize.Enabled = false;
				lblSize.Enabled = false;
				txtLength.Properties.Enabled = m_isLengthEnabled;
				lblLength.Enabled = m_isLengthEnabled;
				spinPrecision.Properties.Enabled = false;
				spinScale.Properties.Enabled = false;
				lblPrecision.Enabled = false;
				lblScale.Enabled = false;
				chkReferenced.Enabled = rdbUDStructured.Checked && Enabled && SelectedTypeTrl != null;
			}
			else
			{
				ITrl selType = builtinListControl.SelectedTypeTrl;
				// Each editor is enabled by exact type-name matches. For example, VARCHAR enables
				// FOR BIT DATA and length; CLOB enables size unit, length, Logged, Compact and AS
				// LOCATOR; DATALINK enables FILE LINK CONTROL.
				chkForBitData.Properties.Enabled = selType.Name == "LONG VARCHAR" || selType.Name == "CHARACTER" || selType.Name == "VARCHAR";
				comboSize.Properties.Enabled = selType.Name == "BLOB" || selType.Name == "CLOB" || selType.Name == "DBCLOB";
				lblSize.Enabled = comboSize.Enabled;
				chkLogged.Properties.Enabled = comboSize.Enabled;
				chkCompact.Properties.Enabled = comboSize.Enabled;
				chkAsLocator.Properties.Enabled = comboSize.Enabled;
				txtLength.Properties.Enabled = selType.Name == "BLOB" || selType.Name == "CLOB" || selType.Name == "DBCLOB" || selType.Name == "CHARACTER" || selType.Name == "VARCHAR" || selType.Name == "VARGRAPHIC" || selType.Name == "GRAPHIC";
				lblLength.Enabled = txtLength.Enabled;
				chkFileLinkControl.Properties.Enabled = selType.Name == "DATALINK";
				spinPrecision.Properties.Enabled = selType.Name == "DECIMAL";
				lblPrecision.Enabled = spinPrecision.Properties.Enabled;
				spinScale.Properties.Enabled = spinPrecision.Properties.Enabled;
				lblScale.Enabled = spinPrecision.Properties.Enabled;
				if (selType.Name == "DECFLOAT")
				{
					spinPrecision.Properties.Enabled = true;
					lblPrecision.Enabled = true;
				}
			}
		}

		private string getLengthInBytes(string val)
		{
			if (val.Length == 0)
				return string.Empty;

			// Conversion happens only when the unit box is enabled and a unit larger than bytes is
			// chosen. For example, "3" with MBytes gives "3145728". When Convert.ToInt64 throws,
			// the text is returned unchanged.
			if (comboSize.Enabled && comboSize.SelectedIndex > 0)
			{
				long l;
				string res;

				try
				{
					l = LOBUnit == LOBUnits.Bytes ? Convert.ToInt64(val) : LOBUnit == LOBUnits.KBytes ? (Convert.ToInt64(val) * 1024) : LOBUnit == LOBUnits.MBytes ? (Convert.ToInt64(val) * 1048576) : Convert.ToInt64(val) * 1073741824;
					res = l.ToString();
				}
				catch
				{
					res = val;
				}

				return res;
			}
			else
				return val;
		}

		private bool isLobType()
		{
			string t = builtinListControl.SelectedType;
			// True for names of at least three characters ending in "LOB", such as BLOB, CLOB and
			// DBCLOB, but only while the built-in list is enabled. This is false when another
			// radio is checked or the control is disabled.
			return t != null && t.Length > 2 && builtinListControl.Enabled && t.Substring(t.Length - 3, 3) == "LOB";
		}

		private void setChkBokz(CheckEdit chkBokz, BoolOptionValues velooe)
		{
			// Unknown disables and unchecks the box. Yes enables and checks it. No enables and
			// unchecks it.
			chkBokz.Properties.Enabled = velooe != BoolOptionValues.Unknown;
			chkBokz.Checked = velooe == BoolOptionValues.Yes;
		}

		/// <summary>
		/// Text that does not parse counts as 0. A size above 1073741824 bytes (1 GiB) forces
		/// Logged to No, and an Unknown value also becomes No, which enables the box. Otherwise a
		/// Yes or No already chosen is kept. For example, "2147483648" forces No.
		/// </summary>
		private void checkIsLogged(string size)
		{
			long siz = 0;
			try
			{
				siz = Convert.ToInt64(size);
			}
			catch {}
			if (siz > 1073741824)
				IsLogged = BoolOptionValues.No;
			else if (IsLogged == BoolOptionValues.Unknown)
				IsLogged = BoolOptionValues.No;
		}
		#endregion Methods
		#region Private events

		/// <summary>
		/// Keys into the component's Events list; each key is static, so one instance of it is
		/// shared across all instances of the control.
		/// </summary>
		private static readonly object onSelectedTypeChangedEvent = new object();
		private static readonly object onReferencedStateChangedEvent = new object();

		/// <summary>
		/// Delegate to event handler which should be used for event OnSelectedTypeChanged
		/// </summary>
		public delegate void OnSelectedTypeChangedEventHandler(object sender, EventArgs e);

		public event OnSelectedTypeChangedEventHandler OnSelectedTypeChanged
		{
			add
			{
				Events.AddHandler(onSelectedTypeChangedEvent, value);
			}
			remove
			{
				Events.RemoveHandler(onSelectedTypeChangedEvent, value);
			}
		}

		/// <summary>
		/// Reuses the same delegate type as OnSelectedTypeChanged and is raised only by
		/// chkReferenced_CheckedChanged.
		/// </summary>
		public event OnSelectedTypeChangedEventHandler OnReferencedStateChanged
		{
			add
			{
				Events.AddHandler(onReferencedStateChangedEvent, value);
			}
			remove
			{
				Events.RemoveHandler(onReferencedStateChangedEvent, value);
			}
		}
			
		#endregion Private events
		#region Private event handlers
		
		/// <summary>
		/// All three radios share this handler, so switching modes may run it for the radio being
		/// unchecked as well as the one being checked. It activates only the picker that belongs to
		/// the checked radio before refreshing.
		/// </summary>
		private void rdbBuiltIn_CheckedChanged(object sender, EventArgs e)
		{
			builtinListControl.Enabled = rdbBuiltIn.Checked && m_isControlsEnabled;
			selectUDSD.Enabled = rdbUDStructured.Checked && m_isControlsEnabled;
			selectUDDD.Enabled = rdbUDDistinct.Checked && m_isControlsEnabled;
			chkReferenced.Enabled = rdbUDStructured.Checked && Enabled && SelectedTypeTrl != null;
			
			builtinListControl_SelectedTypeChanged(null);
		}

		/// <summary>
		/// Used both as the list's event handler and as a direct call with a null sender whenever
		/// properties must be reloaded and listeners notified.
		/// </summary>
		private void builtinListControl_SelectedTypeChanged(object sender)
		{
			getTypeProperties();
			checkEnabled();
			
			OnSelectedTypeChangedEventHandler onSelectedTypeChanged = (OnSelectedTypeChangedEventHandler)Events[onSelectedTypeChangedEvent];
			if (onSelectedTypeChanged != null)
				onSelectedTypeChanged(this, EventArgs.Empty);
		}

		private void SelectTypeControl_EnabledChanged(object sender, EventArgs e)
		{
			// These broad assignments are refined immediately by checkEnabled, which applies the
			// per-type rules. The Refresh calls repaint the affected controls.
			rdbBuiltIn.Enabled = Enabled;
			rdbUDDistinct.Enabled = Enabled;
			rdbUDStructured.Enabled = Enabled;
			lblScale.Enabled = Enabled;
			lblPrecision.Enabled = Enabled;
			lblLength.Enabled = Enabled;
			chkReferenced.Enabled = Enabled && rdbUDStructured.Checked && SelectedTypeTrl != null;
			spinScale.Properties.Enabled = Enabled;
			spinPrecision.Properties.Enabled = Enabled;
			txtLength.Properties.Enabled = Enabled && m_isLengthEnabled;
			
			checkEnabled();

			rdbBuiltIn.Refresh();
			rdbUDDistinct.Refresh();
			rdbUDStructured.Refresh();
			lblScale.Refresh();
			lblPrecision.Refresh();
			lblLength.Refresh();
			chkReferenced.Refresh();
			spinPrecision.Refresh();
			spinScale.Refresh();
			txtLength.Refresh();
		}

		private void chkFileLinkControl_CheckedChanged(object sender, EventArgs e)
		{
			// The DATALINK options button works only while FILE LINK CONTROL is checked and the
			// controls are enabled.
			btnOptions.Enabled = chkFileLinkControl.Checked && m_isControlsEnabled;
		}

		/// <summary>
		/// Shared by the distinct and structured pickers; it follows the same reload, enable and
		/// notify sequence as the built-in list handler.
		/// </summary>
		private void selectUDDD_OnTypeChanged(object sender)
		{
			getTypeProperties();
			checkEnabled();

			OnSelectedTypeChangedEventHandler onSelectedTypeChanged = (OnSelectedTypeChangedEventHandler)Events[onSelectedTypeChangedEvent];
			if (onSelectedTypeChanged != null)
				onSelectedTypeChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Attached to txtLength only. Edits are checked only for built-in types, and an empty
		/// value is always allowed. A non-numeric value or zero cancels the edit. For a LOB in
		/// bytes, values at or above the type maximum are rejected; otherwise DBUtil decides.
		/// Logged is then re-evaluated using whichever value remains.
		/// </summary>
		private void txtPrecision_Properties_EditValueChanging(object sender, ChangingEventArgs e)
		{
			if (e.NewValue.ToString().Length == 0 || !rdbBuiltIn.Checked)
				return;

			try
			{
				long lVal = Convert.ToInt64(e.NewValue);

				if (lVal == 0)
					throw new Exception();
			}
			catch
			{
				e.Cancel = true;
				return;
			}

			string val = sender == txtLength ? getLengthInBytes(e.NewValue.ToString()) : e.NewValue.ToString();
			
			if (isLobType() && comboSize.SelectedIndex == 0)
				e.Cancel = Convert.ToInt64(val) >= DBUtil.GetMaxLengthForBuiltInType(builtinListControl.SelectedType);
			else
				e.Cancel = !DBUtil.IsValidValueForBuiltinType(val, builtinListControl.SelectedType);

			if (e.Cancel)
				checkIsLogged(getLengthInBytes(e.OldValue.ToString()));
			else
				checkIsLogged(getLengthInBytes(e.NewValue.ToString()));
		}

		private void btnOptions_Click(object sender, EventArgs e)
		{
			// The dialog receives the shared m_datalinkOptions instance, and the
			// SelectedTypeOptions getter copies its values, so changes the form makes to that
			// object carry into the result. The dialog result is not examined.
			DataLinkOptionsForm f = new DataLinkOptionsForm(m_datalinkOptions);
			f.ShowDialog();
		}

		private void comboSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the unit re-reads the same text in the new unit. For example, "4" switched
			// to GBytes becomes 4294967296 bytes. If DBUtil rejects that value, the type maximum
			// is written back, expressed in the new unit by the TypeLength setter.
			if (!DBUtil.IsValidValueForBuiltinType(TypeLength.ToString(), builtinListControl.SelectedType))
				TypeLength = DBUtil.GetMaxLengthForBuiltInType(builtinListControl.SelectedType);

			checkIsLogged(TypeLength.ToString());
		}

		private void spinPrecision_EditValueChanged(object sender, EventArgs e)
		{
			// Scale may range from 0 up to the current precision. The designer starts its maximum
			// at 1 until this handler first runs.
			spinScale.Properties.MaxValue = spinPrecision.Value;
			spinScale.Properties.MinValue = 0;

			// DECFLOAT allows only two precisions. Above 16 the value snaps to 34 with length
			// "16"; otherwise it snaps to 16 with length "8". For example, 20 becomes 34 and 10
			// becomes 16. The nested change event this causes finds the value already snapped and
			// leaves it as is.
			if (SelectedType == "DECFLOAT")
			{
				if (spinPrecision.Value > 16)
				{
					spinPrecision.Value = 34;
					txtLength.Text = "16";
				}
				else
				{
					spinPrecision.Value = 16;
					txtLength.Text = "8";
				}
			}
		}

		private void chkReferenced_CheckedChanged(object sender, EventArgs e)
		{
			OnSelectedTypeChangedEventHandler onChanged = (OnSelectedTypeChangedEventHandler)Events[onReferencedStateChangedEvent];
			if (onChanged != null)
				onChanged(this, EventArgs.Empty);	
		}

		private void txtLength_Properties_EditValueChanged(object sender, EventArgs e)
		{
			OnSelectedTypeChangedEventHandler onSelectedTypeChanged = (OnSelectedTypeChangedEventHandler)Events[onSelectedTypeChangedEvent];
			if (onSelectedTypeChanged != null)
				onSelectedTypeChanged(this, EventArgs.Empty);
		}

		private void chkForBitData_Properties_CheckedChanged(object sender, EventArgs e)
		{
			// Changes are ignored while the control or its parent is hidden, and also while a box
			// is disabled. This keeps the Unknown values that setChkBokz stores for disabled boxes
			// from being overwritten by their unchecked state.
			if (!Visible || (Parent != null && !Parent.Visible))
				return;

			CheckEdit chk = sender as CheckEdit;

			if (!chk.Properties.Enabled)
				return;

			if (chk == chkForBitData)
				m_ForBitData = chk.Checked ? BoolOptionValues.Yes : BoolOptionValues.No;
			if (chk == chkFileLinkControl)
				m_FileLinkControl = chk.Checked ? BoolOptionValues.Yes : BoolOptionValues.No;
			if (chk == chkAsLocator)
				m_AsLocator = chk.Checked ? BoolOptionValues.Yes : BoolOptionValues.No;
			if (chk == chkCompact)
				m_Compact = chk.Checked ? BoolOptionValues.Yes : BoolOptionValues.No;
			if (chk == chkLogged)
				m_Logged = chk.Checked ? BoolOptionValues.Yes : BoolOptionValues.No;
		}

		#endregion Private event handlers

		/// <summary>
		/// The numeric values match the comboSize item indexes used by the LOBUnit accessors.
		/// </summary>
		public enum LOBUnits
		{
			Bytes = 0,
			KBytes,
			MBytes,
			GBytes
		}

		/// <summary>
		/// All sets the low eleven bits (0x07FF); Default is All without the AsLocator bit.
		/// </summary>
		[Flags]
		public enum TypeOptions
		{
			None = 0x0000,
			AsLocator = 0x0001,
			All = 0x07FF,
			Default = 0x07FE
		}

		private void chkLogged_CheckedChanged(object sender, EventArgs e)
		{
			// Re-applies the rule that lengths over 1 GiB cannot be logged, so checking Logged for
			// such a length sets it back to No.
			checkIsLogged(TypeLength.ToString());
		}
	}
}
