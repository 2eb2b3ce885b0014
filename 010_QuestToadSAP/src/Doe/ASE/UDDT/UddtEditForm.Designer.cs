namespace Quest.Toad.SAP.Doe.ASE.UDDT
{
	partial class UddtEditForm
	{
		private System.ComponentModel.IContainer components;
		private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
		private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox ownerCombo;
		private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox dbCombo;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.TextEdit teName;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox typeCombo;
		private DevExpress.XtraEditors.RadioGroup rgNullable;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl lPrecision;
		private Quest.Toad.Controls.ToadSpinEdit seSize;
		private DevExpress.XtraEditors.LabelControl lSize;
		private Quest.Toad.Controls.ToadSpinEdit seScale;
		private Quest.Toad.Controls.ToadSpinEdit sePrecision;
		private DevExpress.XtraEditors.LabelControl lScale;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UddtEditForm));
			this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			this.seScale = new Quest.Toad.Controls.ToadSpinEdit();
			this.sePrecision = new Quest.Toad.Controls.ToadSpinEdit();
			this.lScale = new DevExpress.XtraEditors.LabelControl();
			this.lPrecision = new DevExpress.XtraEditors.LabelControl();
			this.seSize = new Quest.Toad.Controls.ToadSpinEdit();
			this.lSize = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.rgNullable = new DevExpress.XtraEditors.RadioGroup();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.typeCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.ownerCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.teName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.doeGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.seScale.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sePrecision.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgNullable.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.typeCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// globalImageListManager
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// doeGeneral
			// 
			this.doeGeneral.Controls.Add(this.seScale);
			this.doeGeneral.Controls.Add(this.sePrecision);
			this.doeGeneral.Controls.Add(this.lScale);
			this.doeGeneral.Controls.Add(this.lPrecision);
			this.doeGeneral.Controls.Add(this.seSize);
			this.doeGeneral.Controls.Add(this.lSize);
			this.doeGeneral.Controls.Add(this.labelControl5);
			this.doeGeneral.Controls.Add(this.rgNullable);
			this.doeGeneral.Controls.Add(this.labelControl4);
			this.doeGeneral.Controls.Add(this.typeCombo);
			this.doeGeneral.Controls.Add(this.ownerCombo);
			this.doeGeneral.Controls.Add(this.dbCombo);
			this.doeGeneral.Controls.Add(this.labelControl3);
			this.doeGeneral.Controls.Add(this.labelControl2);
			this.doeGeneral.Controls.Add(this.teName);
			this.doeGeneral.Controls.Add(this.labelControl1);
			this.doeGeneral.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
			this.doeGeneral.ImageIndex = 44;
			resources.ApplyResources(this.doeGeneral, "doeGeneral");
			this.doeGeneral.Name = "doeGeneral";
			this.doeGeneral.ShowLabel = false;
			this.doeGeneral.ShowPage = true;
			// 
			// seScale
			// 
			resources.ApplyResources(this.seScale, "seScale");
			this.helpTopicProvider.SetHelpFile(this.seScale, "");
			this.helpTopicProvider.SetHelpTopic(this.seScale, "");
			this.seScale.Name = "seScale";
			this.seScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seScale.Properties.IsFloatValue = false;
			this.seScale.Properties.Mask.EditMask = resources.GetString("seScale.Properties.Mask.EditMask");
			this.seScale.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seScale.Properties.Mask.MaskType")));
			// 
			// sePrecision
			// 
			resources.ApplyResources(this.sePrecision, "sePrecision");
			this.helpTopicProvider.SetHelpFile(this.sePrecision, "");
			this.helpTopicProvider.SetHelpTopic(this.sePrecision, "");
			this.sePrecision.Name = "sePrecision";
			this.sePrecision.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.sePrecision.Properties.IsFloatValue = false;
			this.sePrecision.Properties.Mask.EditMask = resources.GetString("sePrecision.Properties.Mask.EditMask");
			this.sePrecision.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("sePrecision.Properties.Mask.MaskType")));
			// 
			// lScale
			// 
			this.helpTopicProvider.SetHelpFile(this.lScale, "");
			this.helpTopicProvider.SetHelpTopic(this.lScale, "");
			resources.ApplyResources(this.lScale, "lScale");
			this.lScale.Name = "lScale";
			// 
			// lPrecision
			// 
			this.helpTopicProvider.SetHelpFile(this.lPrecision, "");
			this.helpTopicProvider.SetHelpTopic(this.lPrecision, "");
			resources.ApplyResources(this.lPrecision, "lPrecision");
			this.lPrecision.Name = "lPrecision";
			// 
			// seSize
			// 
			resources.ApplyResources(this.seSize, "seSize");
			this.helpTopicProvider.SetHelpFile(this.seSize, "");
			this.helpTopicProvider.SetHelpTopic(this.seSize, "");
			this.seSize.Name = "seSize";
			this.seSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seSize.Properties.IsFloatValue = false;
			this.seSize.Properties.Mask.EditMask = resources.GetString("seSize.Properties.Mask.EditMask");
			this.seSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seSize.Properties.Mask.MaskType")));
			// 
			// lSize
			// 
			this.helpTopicProvider.SetHelpFile(this.lSize, "");
			this.helpTopicProvider.SetHelpTopic(this.lSize, "");
			resources.ApplyResources(this.lSize, "lSize");
			this.lSize.Name = "lSize";
			// 
			// labelControl5
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// rgNullable
			// 
			resources.ApplyResources(this.rgNullable, "rgNullable");
			this.helpTopicProvider.SetHelpFile(this.rgNullable, "");
			this.helpTopicProvider.SetHelpTopic(this.rgNullable, "");
			this.rgNullable.Name = "rgNullable";
			this.rgNullable.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgNullable.Properties.Items"), resources.GetString("rgNullable.Properties.Items1")),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgNullable.Properties.Items2"), resources.GetString("rgNullable.Properties.Items3")),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgNullable.Properties.Items4"), resources.GetString("rgNullable.Properties.Items5"))});
			// 
			// labelControl4
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
			resources.ApplyResources(this.labelControl4, "labelControl4");
			this.labelControl4.Name = "labelControl4";
			// 
			// typeCombo
			// 
			resources.ApplyResources(this.typeCombo, "typeCombo");
			this.helpTopicProvider.SetHelpFile(this.typeCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.typeCombo, "");
			this.typeCombo.Name = "typeCombo";
			this.typeCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("typeCombo.Properties.Buttons"))))});
			this.typeCombo.Trl = null;
			this.typeCombo.SelectedIndexChanged += new System.EventHandler(this.typeCombo_SelectedIndexChanged);
			// 
			// ownerCombo
			// 
			resources.ApplyResources(this.ownerCombo, "ownerCombo");
			this.helpTopicProvider.SetHelpFile(this.ownerCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.ownerCombo, "");
			this.ownerCombo.Name = "ownerCombo";
			this.ownerCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ownerCombo.Properties.Buttons"))))});
			this.ownerCombo.Trl = null;
			// 
			// dbCombo
			// 
			resources.ApplyResources(this.dbCombo, "dbCombo");
			this.helpTopicProvider.SetHelpFile(this.dbCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.dbCombo, "");
			this.dbCombo.Name = "dbCombo";
			this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dbCombo.Properties.Buttons"))))});
			this.dbCombo.Trl = null;
			this.dbCombo.SelectedIndexChanged += new System.EventHandler(this.dbCombo_SelectedIndexChanged);
			// 
			// labelControl3
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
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
			// UddtEditForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doeGeneral);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "UddtEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
				this.doeGeneral});
			this.ShowSqlPage = true;
			this.Controls.SetChildIndex(this.doeGeneral, 0);
			this.doeGeneral.ResumeLayout(false);
			this.doeGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.seScale.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sePrecision.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgNullable.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.typeCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
