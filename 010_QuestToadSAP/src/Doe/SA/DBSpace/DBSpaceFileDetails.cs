/*
 * A modal dialog that collects one dbspace file's specification: its logical name, its path, a
 * raw-device flag, and a size and a reserve size, each with a unit. The constructor picks default
 * units and checks the raw box. The checkbox handler hides the file size entry for raw devices,
 * and the browse button fills in the path. After the dialog closes, callers read the values
 * through the properties or as one array from GetFileSpec.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Gui;
using Quest.Toad.Globalization;
using Quest.Toad.Controls;
using Quest.ToadCommunication;

using Quest.FastData;
using Quest.Toad.GlobalizedProperties;


namespace Quest.Toad.SAP.Doe.SA.DBSpace
{
  public class DBSpaceFileDetails : BaseDialogForm
  {
    private IContainer components;
    private TextEdit teFileName;
    private LabelControl labelControl1;
    private LabelControl labelControl2;
    private CheckEdit ceRawDevice;
    private ToadSpinEdit seFileSize;
    private LabelControl lbFile;
    private LabelControl labelControl3;
    private ToadSpinEdit seReserveSize;
    private LabelControl lbReserve;
    private ButtonEdit beFilePath;
    private ButtonPanelControl buttonPanelControl1;
    private ComboBoxEdit cbeFileUnit;
    private ComboBoxEdit cbeReserveUnit;

    public DBSpaceFileDetails()
    {
      InitializeComponent();
      // Index 1 is the second of the four unit items loaded from resources; FileUnit and
      // ReserveUnit depend on a selection existing, because a null SelectedItem would throw in
      // their getters.
      cbeFileUnit.SelectedIndex = cbeReserveUnit.SelectedIndex = 1;
      // This runs after the handler is wired in InitializeComponent, so if Checked actually
      // changes, ceRawDevice_CheckedChanged hides the file size controls from the start.
      ceRawDevice.Checked = true;
    }

    public object[] GetFileSpec()
    {
      // The positions are fixed, and callers read them by index: name, raw flag, path, size, size
      // unit, reserve size, reserve unit; every entry except the raw flag is a string.
      object[] obs = new object[] { FileName, IsRaw, FilePath, FileSize, FileUnit, ReserveSize, ReserveUnit };
      return obs;
    }

    public string FileName
    {
      get { return teFileName.Text; }
    }

    public string FilePath
    {
      get { return beFilePath.Text; }
    }

    public bool IsRaw
    {
      get { return ceRawDevice.Checked; }
    }
    public string FileSize
    {
      get { return seFileSize.Value.ToString(); }
    }

    public string FileUnit
    {
      get { return cbeFileUnit.SelectedItem.ToString(); }
    }

    public string ReserveSize
    {
      get { return seReserveSize.Value.ToString(); }
    }

    public string ReserveUnit
    {
      get { return cbeReserveUnit.SelectedItem.ToString(); }
    }

    private void ceRawDevice_CheckedChanged(object sender, EventArgs e)
    {
      // Only the file size editor, its unit and its label depend on the raw flag; the reserve
      // controls stay visible either way.
      seFileSize.Visible = cbeFileUnit.Visible = lbFile.Visible = !ceRawDevice.Checked;
    }

    private void beFilePath_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();

      saveFileDialog.Title = @"Browser for a file";
      saveFileDialog.ValidateNames = true;
      saveFileDialog.AddExtension = true;
      saveFileDialog.CheckPathExists = true;
      saveFileDialog.DefaultExt = ".iq";
      saveFileDialog.Filter = "IQ (*.iq)|*.iq";

      // The path box changes only on OK, so cancelling keeps whatever text was already there.
      if (saveFileDialog.ShowDialog() == DialogResult.OK)
      {
        beFilePath.Text = saveFileDialog.FileName;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(DBSpaceFileDetails));
      this.teFileName = new TextEdit();
      this.labelControl1 = new LabelControl();
      this.labelControl2 = new LabelControl();
      this.ceRawDevice = new CheckEdit();
      this.seFileSize = new ToadSpinEdit();
      this.lbFile = new LabelControl();
      this.labelControl3 = new LabelControl();
      this.seReserveSize = new ToadSpinEdit();
      this.lbReserve = new LabelControl();
      this.beFilePath = new ButtonEdit();
      this.buttonPanelControl1 = new ButtonPanelControl();
      this.cbeFileUnit = new ComboBoxEdit();
      this.cbeReserveUnit = new ComboBoxEdit();
      ((ISupportInitialize)(this.teFileName.Properties)).BeginInit();
      ((ISupportInitialize)(this.ceRawDevice.Properties)).BeginInit();
      ((ISupportInitialize)(this.seFileSize.Properties)).BeginInit();
      ((ISupportInitialize)(this.seReserveSize.Properties)).BeginInit();
      ((ISupportInitialize)(this.beFilePath.Properties)).BeginInit();
      ((ISupportInitialize)(this.cbeFileUnit.Properties)).BeginInit();
      ((ISupportInitialize)(this.cbeReserveUnit.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // toolTip
      // 
      this.globalImageListManager.SetGlobalImages(this.toolTip, null);
      // 
      // teFileName
      // 
      resources.ApplyResources(this.teFileName, "teFileName");
      this.helpTopicProvider.SetHelpFile(this.teFileName, "");
      this.helpTopicProvider.SetHelpTopic(this.teFileName, "");
      this.teFileName.Name = "teFileName";
      // 
      // labelControl1
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
      resources.ApplyResources(this.labelControl1, "labelControl1");
      this.labelControl1.Name = "labelControl1";
      // 
      // labelControl2
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
      resources.ApplyResources(this.labelControl2, "labelControl2");
      this.labelControl2.Name = "labelControl2";
      // 
      // ceRawDevice
      // 
      this.helpTopicProvider.SetHelpFile(this.ceRawDevice, "");
      this.helpTopicProvider.SetHelpTopic(this.ceRawDevice, "");
      resources.ApplyResources(this.ceRawDevice, "ceRawDevice");
      this.ceRawDevice.Name = "ceRawDevice";
      this.ceRawDevice.Properties.Caption = resources.GetString("ceRawDevice.Properties.Caption");
      this.ceRawDevice.CheckedChanged += new EventHandler(this.ceRawDevice_CheckedChanged);
      // 
      // seFileSize
      // 
      resources.ApplyResources(this.seFileSize, "seFileSize");
      this.helpTopicProvider.SetHelpFile(this.seFileSize, "");
      this.helpTopicProvider.SetHelpTopic(this.seFileSize, "");
      this.seFileSize.Name = "seFileSize";
      this.seFileSize.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton()});
      this.seFileSize.Properties.IsFloatValue = false;
      this.seFileSize.Properties.Mask.EditMask = resources.GetString("seFileSize.Properties.Mask.EditMask");
      this.seFileSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seFileSize.Properties.Mask.MaskType")));
      // 
      // lbFile
      // 
      this.helpTopicProvider.SetHelpFile(this.lbFile, "");
      this.helpTopicProvider.SetHelpTopic(this.lbFile, "");
      resources.ApplyResources(this.lbFile, "lbFile");
      this.lbFile.Name = "lbFile";
      // 
      // labelControl3
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
      resources.ApplyResources(this.labelControl3, "labelControl3");
      this.labelControl3.Name = "labelControl3";
      // 
      // seReserveSize
      // 
      resources.ApplyResources(this.seReserveSize, "seReserveSize");
      this.helpTopicProvider.SetHelpFile(this.seReserveSize, "");
      this.helpTopicProvider.SetHelpTopic(this.seReserveSize, "");
      this.seReserveSize.Name = "seReserveSize";
      this.seReserveSize.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton()});
      this.seReserveSize.Properties.IsFloatValue = false;
      this.seReserveSize.Properties.Mask.EditMask = resources.GetString("seReserveSize.Properties.Mask.EditMask");
      this.seReserveSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seReserveSize.Properties.Mask.MaskType")));
      // 
      // lbReserve
      // 
      this.helpTopicProvider.SetHelpFile(this.lbReserve, "");
      this.helpTopicProvider.SetHelpTopic(this.lbReserve, "");
      resources.ApplyResources(this.lbReserve, "lbReserve");
      this.lbReserve.Name = "lbReserve";
      // 
      // beFilePath
      // 
      resources.ApplyResources(this.beFilePath, "beFilePath");
      this.helpTopicProvider.SetHelpFile(this.beFilePath, "");
      this.helpTopicProvider.SetHelpTopic(this.beFilePath, "");
      this.beFilePath.Name = "beFilePath";
      this.beFilePath.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton()});
      this.beFilePath.ButtonClick += new ButtonPressedEventHandler(this.beFilePath_ButtonClick);
      // 
      // buttonPanelControl1
      // 
      this.buttonPanelControl1.ButtonDistance = 8;
      this.buttonPanelControl1.ButtonMargin = 4;
      this.buttonPanelControl1.ButtonOkExtendedSizeOn = false;
      this.buttonPanelControl1.ButtonType = ButtonPanelType.OkCancel;
      this.buttonPanelControl1.DefaultResult = DialogResult.OK;
      resources.ApplyResources(this.buttonPanelControl1, "buttonPanelControl1");
      this.buttonPanelControl1.DrawSeparator = true;
      this.buttonPanelControl1.Expanded = false;
      this.helpTopicProvider.SetHelpFile(this.buttonPanelControl1, "");
      this.helpTopicProvider.SetHelpTopic(this.buttonPanelControl1, "");
      this.buttonPanelControl1.Name = "buttonPanelControl1";
      // 
      // cbeFileUnit
      // 
      resources.ApplyResources(this.cbeFileUnit, "cbeFileUnit");
      this.helpTopicProvider.SetHelpFile(this.cbeFileUnit, "");
      this.helpTopicProvider.SetHelpTopic(this.cbeFileUnit, "");
      this.cbeFileUnit.Name = "cbeFileUnit";
      this.cbeFileUnit.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(((ButtonPredefines)(resources.GetObject("cbeFileUnit.Properties.Buttons"))))});
      this.cbeFileUnit.Properties.Items.AddRange(new object[] {
        resources.GetString("cbeFileUnit.Properties.Items"),
        resources.GetString("cbeFileUnit.Properties.Items1"),
        resources.GetString("cbeFileUnit.Properties.Items2"),
        resources.GetString("cbeFileUnit.Properties.Items3")});
      this.cbeFileUnit.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
      // 
      // cbeReserveUnit
      // 
      resources.ApplyResources(this.cbeReserveUnit, "cbeReserveUnit");
      this.helpTopicProvider.SetHelpFile(this.cbeReserveUnit, "");
      this.helpTopicProvider.SetHelpTopic(this.cbeReserveUnit, "");
      this.cbeReserveUnit.Name = "cbeReserveUnit";
      this.cbeReserveUnit.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(((ButtonPredefines)(resources.GetObject("cbeReserveUnit.Properties.Buttons"))))});
      this.cbeReserveUnit.Properties.Items.AddRange(new object[] {
        resources.GetString("cbeReserveUnit.Properties.Items"),
        resources.GetString("cbeReserveUnit.Properties.Items1"),
        resources.GetString("cbeReserveUnit.Properties.Items2"),
        resources.GetString("cbeReserveUnit.Properties.Items3")});
      this.cbeReserveUnit.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
      // 
      // DBSpaceFileDetails
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.cbeReserveUnit);
      this.Controls.Add(this.cbeFileUnit);
      this.Controls.Add(this.buttonPanelControl1);
      this.Controls.Add(this.beFilePath);
      this.Controls.Add(this.seReserveSize);
      this.Controls.Add(this.lbReserve);
      this.Controls.Add(this.labelControl3);
      this.Controls.Add(this.seFileSize);
      this.Controls.Add(this.lbFile);
      this.Controls.Add(this.ceRawDevice);
      this.Controls.Add(this.labelControl2);
      this.Controls.Add(this.teFileName);
      this.Controls.Add(this.labelControl1);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "DBSpaceFileDetails";
      ((ISupportInitialize)(this.teFileName.Properties)).EndInit();
      ((ISupportInitialize)(this.ceRawDevice.Properties)).EndInit();
      ((ISupportInitialize)(this.seFileSize.Properties)).EndInit();
      ((ISupportInitialize)(this.seReserveSize.Properties)).EndInit();
      ((ISupportInitialize)(this.beFilePath.Properties)).EndInit();
      ((ISupportInitialize)(this.cbeFileUnit.Properties)).EndInit();
      ((ISupportInitialize)(this.cbeReserveUnit.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

  }
}
