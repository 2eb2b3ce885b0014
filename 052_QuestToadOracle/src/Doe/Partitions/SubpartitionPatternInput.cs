/*
 * A modal dialog that turns a base name, a count and optional tablespace naming settings into a
 * list of records with generated subpartition and tablespace names. A caller uses
 * ShowDialogCustom, which builds the form, may seed the base name, shows it modally and returns it
 * so DialogResult and Records can be read after it closes. Each name is made either by appending
 * the sequence number or by replacing "%n" with it. Checking one naming mode unchecks its partner,
 * and every change re-runs the matching validation, which sets the preview label and enables or
 * disables OK.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Quest.Toad.Gui;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Util;
using System.Collections;
using DevExpress.XtraEditors;


namespace Quest.Toad.Oracle.Doe.Partitions
{
    public sealed class SubpartitionPatternInput : BaseDialogForm
    {
        /// <summary>
        /// Replaced by a new list on every CreateRecordsList call, so it only ever holds the most
        /// recent build.
        /// </summary>
        private List<AutoAddRecord> _recordsList = null;
        /// <summary>
        /// Known tablespace names, used only when the "only valid" box is checked;
        /// ArrayList.Contains compares strings with Equals, so a generated name must match an entry
        /// exactly, including case.
        /// </summary>
        private ArrayList _tablespaces;
        private System.ComponentModel.IContainer components;
        private Label labelMainNote;
        private GroupControl groupBoxSubPartNaming;
        private GroupControl groupBoxTablespaceNaming;
        private Label labelSampleRecName;
        private Label label3;
        private Label labelSubPartitionName;
        private Label labelTableSpaceBaseName;
        private SimpleButton buttonOK;
        private SimpleButton buttonCancel;
        private TextEdit textBoxSubpartitionBaseName;
        private Quest.Toad.Controls.ToadSpinEdit numericUpDownSubpartitionsNum;
        private CheckEdit chkBoxAppendToEnd;
        private CheckEdit chkEditLookForPattern;
        private CheckEdit checkBoxTablespaceNaming;
        private CheckEdit chkBoxOnlyAddValidTablespace;
        private TextEdit textBoxTablespaceBaseName;
        private CheckEdit chkEditTablespace;
        private CheckEdit chkEditAddToTableSpaceEnd;
        private Label labelTbsName;

        public SubpartitionPatternInput(ArrayList tablespaces)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The list is copied, so later changes to the caller's list do not affect the filter;
            // a null argument makes the ArrayList constructor throw.
            _tablespaces = new ArrayList(tablespaces);
        }

        public SubpartitionPatternInput(string caption, ArrayList tablespaces)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Text = caption;
            _tablespaces = new ArrayList(tablespaces);
        }

        /// <summary>
        /// The base name is seeded only for a non-empty parent name, e.g. "SALES" with tail "_SP"
        /// gives "SALES_SP". ShowDialog blocks until the user closes the form, and the still-open
        /// instance is returned for reading.
        /// </summary>
        public static SubpartitionPatternInput ShowDialogCustom(ArrayList tableSpaces, string parentObjectName, string tail)
        {
            SubpartitionPatternInput dialog = new SubpartitionPatternInput(tableSpaces);
            if (!string.IsNullOrEmpty(parentObjectName))
            {
                dialog.textBoxSubpartitionBaseName.Text = parentObjectName + tail;
            }
            dialog.ShowDialog();
            return dialog;
        }

        /// <summary>
        /// Same flow as the overload above, but the form title is set to the given caption.
        /// </summary>
        public static SubpartitionPatternInput ShowDialogCustom(string caption, ArrayList tableSpaces, string parentObjectName, string tail)
        {
            SubpartitionPatternInput dialog = new SubpartitionPatternInput(caption, tableSpaces);
            if (!string.IsNullOrEmpty(parentObjectName))
            {
                dialog.textBoxSubpartitionBaseName.Text = parentObjectName + tail;
            }
            dialog.ShowDialog();
            return dialog;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Each read rebuilds the list from the current control values, and the read-only wrapper
        /// stops callers from changing the returned list.
        /// </summary>
        public IList<AutoAddRecord> Records
        {
            get
            {
                return CreateRecordsList().AsReadOnly();
            }
        }

        private List<AutoAddRecord> CreateRecordsList()
        {
            // The spinner is limited to 1..1000 in the designer, but it accepts null input. A
            // count of 0 makes the loop below do nothing, which leaves the list empty.
            int count = DoeUtils.ConvertToInt(numericUpDownSubpartitionsNum.Text, 0);
            _recordsList = new List<AutoAddRecord>(count);

            CreateObjectNameDelegate nameDelegate = null;

            // Append mode is used only when its box is checked. Otherwise replace mode is used
            // even if the pattern box is also unchecked, and then a base name without "%n" repeats
            // unchanged for every record.
            if (chkBoxAppendToEnd.CheckState == CheckState.Checked)
            {
                nameDelegate = new CreateObjectNameDelegate(CreateDbObjectWithNumberAtTheEnd);
            }
            else
            {
                nameDelegate = new CreateObjectNameDelegate(CreateDbObjectsReplacedWith);
            }

            // Stays null when tablespace naming is off or neither tablespace mode is checked, and
            // every record then gets an empty tablespace.
            CreateObjectNameDelegate tableSpDelegate = null;
            if (checkBoxTablespaceNaming.CheckState == CheckState.Checked && chkEditAddToTableSpaceEnd.CheckState == CheckState.Checked)
            {
                tableSpDelegate = new CreateObjectNameDelegate(CreateDbObjectWithNumberAtTheEnd);
            }
            else if (checkBoxTablespaceNaming.CheckState == CheckState.Checked && chkEditTablespace.CheckState == CheckState.Checked)
            {
                tableSpDelegate = new CreateObjectNameDelegate(CreateDbObjectsReplacedWith);
            }

            // Numbering starts at 1 and includes the count: base "P_%n" with count 3 gives P_1,
            // P_2, P_3.
            for (int i = 1; i <= count; i++)
            {
                AutoAddRecord rec = new AutoAddRecord();
                rec.Name = nameDelegate(textBoxSubpartitionBaseName.Text, i);
                string tablespace = String.Empty;
                if (tableSpDelegate != null)
                {
                    tablespace = tableSpDelegate(textBoxTablespaceBaseName.Text, i);
                    // A generated tablespace name that is not in the known list is blanked rather
                    // than dropped, so the record is still added.
                    if (chkBoxOnlyAddValidTablespace.CheckState == CheckState.Checked && !_tablespaces.Contains(tablespace))
                    {
                        tablespace = String.Empty;
                    }
                }
                rec.TablespaceName = tablespace;
                _recordsList.Add(rec);
            }
            return _recordsList;
        }

        /// <summary>
        /// No separator is inserted, so "SP" and 12 give "SP12".
        /// </summary>
        private string CreateDbObjectWithNumberAtTheEnd(string objName, int number)
        {
            return string.Format("{0}{1}", objName, number);
        }

        private string CreateDbObjectsReplacedWith(string objName, int number)
        {
            // Every occurrence is replaced, so "A%n_%n" with 2 gives "A2_2". Text without "%n"
            // comes back unchanged.
            return objName.Replace("%n", number.ToString());
        }

        private void textBoxSubpartitionBaseName_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = CheckRecordName();
        }

        /// <summary>
        /// Valid only when pattern mode is checked and "%n" is present, or append mode is checked
        /// and "%n" is absent. A mismatch shows a red message. When neither mode is checked the
        /// method returns false and leaves the label colour as it was.
        /// </summary>
        private bool CheckRecordName()
        {
            bool recordNameCorrect = false;
            // The preview shows the raw base name, not a substituted example, unless an error
            // message replaces it below.
            labelSampleRecName.Text = textBoxSubpartitionBaseName.Text;
            if (!textBoxSubpartitionBaseName.Text.Contains("%n") && chkEditLookForPattern.CheckState == CheckState.Checked)
            {
                labelSampleRecName.ForeColor = System.Drawing.Color.Red;
                labelSampleRecName.Text = Global.GetString("%n not found in Base Name");
            }
            else if (textBoxSubpartitionBaseName.Text.Contains("%n") && chkBoxAppendToEnd.CheckState == CheckState.Checked)
            {
                labelSampleRecName.ForeColor = System.Drawing.Color.Red;
                labelSampleRecName.Text = Global.GetString("%n exists in Base Name but %n option not chosen");
            }
            else if (textBoxSubpartitionBaseName.Text.Contains("%n") && chkEditLookForPattern.CheckState == CheckState.Checked)
            {
                labelSampleRecName.ForeColor = System.Drawing.Color.Black;
                recordNameCorrect = true;
            }
            else if (chkBoxAppendToEnd.CheckState == CheckState.Checked && !textBoxSubpartitionBaseName.Text.Contains("%n"))
            {
                labelSampleRecName.ForeColor = System.Drawing.Color.Black;
                recordNameCorrect = true;
            }
            return recordNameCorrect;
        }

        private void textBoxTablespaceBaseName_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = CheckTablespaceName();
        }

        /// <summary>
        /// Same four-case rule as CheckRecordName, applied to the tablespace base name and its two
        /// mode boxes. OK reflects whichever of the two checks ran last, not both of them combined.
        /// </summary>
        private bool CheckTablespaceName()
        {
            bool recordNameCorrect = false;
            labelTbsName.Text = textBoxTablespaceBaseName.Text;
            if (!textBoxTablespaceBaseName.Text.Contains("%n") && chkEditTablespace.CheckState == CheckState.Checked)
            {
                labelTbsName.ForeColor = System.Drawing.Color.Red;
                labelTbsName.Text = Global.GetString("%n not found in Base Name");
            }
            else if (textBoxTablespaceBaseName.Text.Contains("%n") && chkEditAddToTableSpaceEnd.CheckState == CheckState.Checked)
            {
                labelTbsName.ForeColor = System.Drawing.Color.Red;
                labelTbsName.Text = Global.GetString("%n exists in Base Name but %n option not chosen");
            }
            else if (textBoxTablespaceBaseName.Text.Contains("%n") && chkEditTablespace.CheckState == CheckState.Checked)
            {
                labelTbsName.ForeColor = System.Drawing.Color.Black;
                recordNameCorrect = true;
            }
            else if (chkEditAddToTableSpaceEnd.CheckState == CheckState.Checked && !textBoxTablespaceBaseName.Text.Contains("%n"))
            {
                labelTbsName.ForeColor = System.Drawing.Color.Black;
                recordNameCorrect = true;
            }
            return recordNameCorrect;
        }

        /// <summary>
        /// An indeterminate state matches neither branch, so the group's enabled state is left as
        /// it was.
        /// </summary>
        private void checkBoxTablespaceNaming_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTablespaceNaming.CheckState == CheckState.Checked)
            {
                groupBoxTablespaceNaming.Enabled = true;
            }
            else if (checkBoxTablespaceNaming.CheckState == CheckState.Unchecked)
            {
                groupBoxTablespaceNaming.Enabled = false;
            }
        }

        /// <summary>
        /// Clearing the partner keeps at most one tablespace mode checked. The check runs after
        /// that, so it sees the final pair of states.
        /// </summary>
        private void chkEditTablespace_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEditTablespace.CheckState == CheckState.Checked &&
                chkEditAddToTableSpaceEnd.CheckState == CheckState.Checked)
            {
                chkEditAddToTableSpaceEnd.CheckState = CheckState.Unchecked;
            }
            buttonOK.Enabled = CheckTablespaceName();
        }

        private void chkEditAddToTableSpaceEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEditAddToTableSpaceEnd.CheckState == CheckState.Checked &&
                chkEditTablespace.CheckState == CheckState.Checked)
            {
                chkEditTablespace.CheckState = CheckState.Unchecked;
            }
            buttonOK.Enabled = CheckTablespaceName();
        }

        /// <summary>
        /// Mirror of the tablespace pair for the subpartition name modes. Here pattern mode and
        /// append mode exclude each other.
        /// </summary>
        private void chkEditLookForPattern_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEditLookForPattern.CheckState == CheckState.Checked &&
                chkBoxAppendToEnd.CheckState == CheckState.Checked)
            {
                chkBoxAppendToEnd.CheckState = CheckState.Unchecked;
            }
            buttonOK.Enabled = CheckRecordName();
        }

        private void chkBoxAppendToEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxAppendToEnd.CheckState == CheckState.Checked &&
                chkEditLookForPattern.CheckState == CheckState.Checked)
            {
                chkEditLookForPattern.CheckState = CheckState.Unchecked;
            }
            buttonOK.Enabled = CheckRecordName();
        }

        /// <summary>
        /// The tablespace group starts disabled until its naming box is checked. OK is enabled
        /// without validation, and the preview shows the append-mode result for number 1, e.g.
        /// "EMP_SP" gives "EMP_SP1".
        /// </summary>
        private void SubpartitionPatternInput_Load(object sender, EventArgs e)
        {
            groupBoxTablespaceNaming.Enabled = false;
            buttonOK.Enabled = true;
            labelSampleRecName.Text = CreateDbObjectWithNumberAtTheEnd(textBoxSubpartitionBaseName.Text, 1);
        }

        /// <summary>
        /// Releases the designer-created components before the base form disposes its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text and layout come from the form's resources. The count spinner is limited to whole
        /// numbers 1..1000 with its text editor disabled, so it changes only through its buttons.
        /// The event handlers that drive validation are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubpartitionPatternInput));
            this.labelMainNote = new System.Windows.Forms.Label();
            this.groupBoxSubPartNaming = new DevExpress.XtraEditors.GroupControl();
            this.chkBoxAppendToEnd = new DevExpress.XtraEditors.CheckEdit();
            this.chkEditLookForPattern = new DevExpress.XtraEditors.CheckEdit();
            this.numericUpDownSubpartitionsNum = new Quest.Toad.Controls.ToadSpinEdit();
            this.textBoxSubpartitionBaseName = new DevExpress.XtraEditors.TextEdit();
            this.labelSampleRecName = new System.Windows.Forms.Label();
            this.labelSubPartitionName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxTablespaceNaming = new DevExpress.XtraEditors.GroupControl();
            this.labelTbsName = new System.Windows.Forms.Label();
            this.chkEditAddToTableSpaceEnd = new DevExpress.XtraEditors.CheckEdit();
            this.chkEditTablespace = new DevExpress.XtraEditors.CheckEdit();
            this.textBoxTablespaceBaseName = new DevExpress.XtraEditors.TextEdit();
            this.chkBoxOnlyAddValidTablespace = new DevExpress.XtraEditors.CheckEdit();
            this.labelTableSpaceBaseName = new System.Windows.Forms.Label();
            this.checkBoxTablespaceNaming = new DevExpress.XtraEditors.CheckEdit();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSubPartNaming)).BeginInit();
            this.groupBoxSubPartNaming.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkBoxAppendToEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditLookForPattern.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSubpartitionsNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSubpartitionBaseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxTablespaceNaming)).BeginInit();
            this.groupBoxTablespaceNaming.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditAddToTableSpaceEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditTablespace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTablespaceBaseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBoxOnlyAddValidTablespace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxTablespaceNaming.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelMainNote
            // 
            resources.ApplyResources(this.labelMainNote, "labelMainNote");
            this.helpTopicProvider.SetHelpFile(this.labelMainNote, "");
            this.helpTopicProvider.SetHelpTopic(this.labelMainNote, "");
            this.labelMainNote.Name = "labelMainNote";
            // 
            // groupBoxSubPartNaming
            // 
            resources.ApplyResources(this.groupBoxSubPartNaming, "groupBoxSubPartNaming");
            this.groupBoxSubPartNaming.Controls.Add(this.chkBoxAppendToEnd);
            this.groupBoxSubPartNaming.Controls.Add(this.chkEditLookForPattern);
            this.groupBoxSubPartNaming.Controls.Add(this.numericUpDownSubpartitionsNum);
            this.groupBoxSubPartNaming.Controls.Add(this.textBoxSubpartitionBaseName);
            this.groupBoxSubPartNaming.Controls.Add(this.labelSampleRecName);
            this.groupBoxSubPartNaming.Controls.Add(this.labelSubPartitionName);
            this.groupBoxSubPartNaming.Controls.Add(this.label3);
            this.helpTopicProvider.SetHelpFile(this.groupBoxSubPartNaming, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBoxSubPartNaming, "");
            this.groupBoxSubPartNaming.Name = "groupBoxSubPartNaming";
            // 
            // chkBoxAppendToEnd
            // 
            resources.ApplyResources(this.chkBoxAppendToEnd, "chkBoxAppendToEnd");
            this.helpTopicProvider.SetHelpFile(this.chkBoxAppendToEnd, "");
            this.helpTopicProvider.SetHelpTopic(this.chkBoxAppendToEnd, "");
            this.chkBoxAppendToEnd.Name = "chkBoxAppendToEnd";
            this.chkBoxAppendToEnd.Properties.Caption = resources.GetString("chkBoxAppendToEnd.Properties.Caption");
            this.chkBoxAppendToEnd.CheckedChanged += new System.EventHandler(this.chkBoxAppendToEnd_CheckedChanged);
            // 
            // chkEditLookForPattern
            // 
            this.helpTopicProvider.SetHelpFile(this.chkEditLookForPattern, "");
            this.helpTopicProvider.SetHelpTopic(this.chkEditLookForPattern, "");
            resources.ApplyResources(this.chkEditLookForPattern, "chkEditLookForPattern");
            this.chkEditLookForPattern.Name = "chkEditLookForPattern";
            this.chkEditLookForPattern.Properties.Caption = resources.GetString("chkEditLookForPattern.Properties.Caption");
            this.chkEditLookForPattern.CheckedChanged += new System.EventHandler(this.chkEditLookForPattern_CheckedChanged);
            // 
            // numericUpDownSubpartitionsNum
            // 
            resources.ApplyResources(this.numericUpDownSubpartitionsNum, "numericUpDownSubpartitionsNum");
            this.helpTopicProvider.SetHelpFile(this.numericUpDownSubpartitionsNum, "");
            this.helpTopicProvider.SetHelpTopic(this.numericUpDownSubpartitionsNum, "");
            this.numericUpDownSubpartitionsNum.Name = "numericUpDownSubpartitionsNum";
            this.numericUpDownSubpartitionsNum.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.numericUpDownSubpartitionsNum.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericUpDownSubpartitionsNum.Properties.IsFloatValue = false;
            this.numericUpDownSubpartitionsNum.Properties.Mask.EditMask = resources.GetString("numericUpDownSubpartitionsNum.Properties.Mask.EditMask");
            this.numericUpDownSubpartitionsNum.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numericUpDownSubpartitionsNum.Properties.Mask.MaskType")));
            this.numericUpDownSubpartitionsNum.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownSubpartitionsNum.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSubpartitionsNum.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // textBoxSubpartitionBaseName
            // 
            resources.ApplyResources(this.textBoxSubpartitionBaseName, "textBoxSubpartitionBaseName");
            this.helpTopicProvider.SetHelpFile(this.textBoxSubpartitionBaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.textBoxSubpartitionBaseName, "");
            this.textBoxSubpartitionBaseName.Name = "textBoxSubpartitionBaseName";
            this.textBoxSubpartitionBaseName.TextChanged += new System.EventHandler(this.textBoxSubpartitionBaseName_TextChanged);
            // 
            // labelSampleRecName
            // 
            this.helpTopicProvider.SetHelpFile(this.labelSampleRecName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelSampleRecName, "");
            resources.ApplyResources(this.labelSampleRecName, "labelSampleRecName");
            this.labelSampleRecName.Name = "labelSampleRecName";
            // 
            // labelSubPartitionName
            // 
            this.helpTopicProvider.SetHelpFile(this.labelSubPartitionName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelSubPartitionName, "");
            resources.ApplyResources(this.labelSubPartitionName, "labelSubPartitionName");
            this.labelSubPartitionName.Name = "labelSubPartitionName";
            // 
            // label3
            // 
            this.helpTopicProvider.SetHelpFile(this.label3, "");
            this.helpTopicProvider.SetHelpTopic(this.label3, "");
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBoxTablespaceNaming
            // 
            resources.ApplyResources(this.groupBoxTablespaceNaming, "groupBoxTablespaceNaming");
            this.groupBoxTablespaceNaming.Controls.Add(this.labelTbsName);
            this.groupBoxTablespaceNaming.Controls.Add(this.chkEditAddToTableSpaceEnd);
            this.groupBoxTablespaceNaming.Controls.Add(this.chkEditTablespace);
            this.groupBoxTablespaceNaming.Controls.Add(this.textBoxTablespaceBaseName);
            this.groupBoxTablespaceNaming.Controls.Add(this.chkBoxOnlyAddValidTablespace);
            this.groupBoxTablespaceNaming.Controls.Add(this.labelTableSpaceBaseName);
            this.helpTopicProvider.SetHelpFile(this.groupBoxTablespaceNaming, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBoxTablespaceNaming, "");
            this.groupBoxTablespaceNaming.Name = "groupBoxTablespaceNaming";
            // 
            // labelTbsName
            // 
            this.helpTopicProvider.SetHelpFile(this.labelTbsName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTbsName, "");
            resources.ApplyResources(this.labelTbsName, "labelTbsName");
            this.labelTbsName.Name = "labelTbsName";
            // 
            // chkEditAddToTableSpaceEnd
            // 
            resources.ApplyResources(this.chkEditAddToTableSpaceEnd, "chkEditAddToTableSpaceEnd");
            this.helpTopicProvider.SetHelpFile(this.chkEditAddToTableSpaceEnd, "");
            this.helpTopicProvider.SetHelpTopic(this.chkEditAddToTableSpaceEnd, "");
            this.chkEditAddToTableSpaceEnd.Name = "chkEditAddToTableSpaceEnd";
            this.chkEditAddToTableSpaceEnd.Properties.Caption = resources.GetString("chkEditAddToTableSpaceEnd.Properties.Caption");
            this.chkEditAddToTableSpaceEnd.CheckedChanged += new System.EventHandler(this.chkEditAddToTableSpaceEnd_CheckedChanged);
            // 
            // chkEditTablespace
            // 
            this.helpTopicProvider.SetHelpFile(this.chkEditTablespace, "");
            this.helpTopicProvider.SetHelpTopic(this.chkEditTablespace, "");
            resources.ApplyResources(this.chkEditTablespace, "chkEditTablespace");
            this.chkEditTablespace.Name = "chkEditTablespace";
            this.chkEditTablespace.Properties.Caption = resources.GetString("chkEditTablespace.Properties.Caption");
            this.chkEditTablespace.CheckedChanged += new System.EventHandler(this.chkEditTablespace_CheckedChanged);
            // 
            // textBoxTablespaceBaseName
            // 
            this.helpTopicProvider.SetHelpFile(this.textBoxTablespaceBaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.textBoxTablespaceBaseName, "");
            resources.ApplyResources(this.textBoxTablespaceBaseName, "textBoxTablespaceBaseName");
            this.textBoxTablespaceBaseName.Name = "textBoxTablespaceBaseName";
            this.textBoxTablespaceBaseName.TextChanged += new System.EventHandler(this.textBoxTablespaceBaseName_TextChanged);
            // 
            // chkBoxOnlyAddValidTablespace
            // 
            this.helpTopicProvider.SetHelpFile(this.chkBoxOnlyAddValidTablespace, "");
            this.helpTopicProvider.SetHelpTopic(this.chkBoxOnlyAddValidTablespace, "");
            resources.ApplyResources(this.chkBoxOnlyAddValidTablespace, "chkBoxOnlyAddValidTablespace");
            this.chkBoxOnlyAddValidTablespace.Name = "chkBoxOnlyAddValidTablespace";
            this.chkBoxOnlyAddValidTablespace.Properties.Caption = resources.GetString("chkBoxOnlyAddValidTablespace.Properties.Caption");
            // 
            // labelTableSpaceBaseName
            // 
            this.helpTopicProvider.SetHelpFile(this.labelTableSpaceBaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTableSpaceBaseName, "");
            resources.ApplyResources(this.labelTableSpaceBaseName, "labelTableSpaceBaseName");
            this.labelTableSpaceBaseName.Name = "labelTableSpaceBaseName";
            // 
            // checkBoxTablespaceNaming
            // 
            this.helpTopicProvider.SetHelpFile(this.checkBoxTablespaceNaming, "");
            this.helpTopicProvider.SetHelpTopic(this.checkBoxTablespaceNaming, "");
            resources.ApplyResources(this.checkBoxTablespaceNaming, "checkBoxTablespaceNaming");
            this.checkBoxTablespaceNaming.Name = "checkBoxTablespaceNaming";
            this.checkBoxTablespaceNaming.Properties.Caption = resources.GetString("checkBoxTablespaceNaming.Properties.Caption");
            this.checkBoxTablespaceNaming.CheckedChanged += new System.EventHandler(this.checkBoxTablespaceNaming_CheckedChanged);
            // 
            // buttonOK
            // 
            this.helpTopicProvider.SetHelpFile(this.buttonOK, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonOK, "");
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.helpTopicProvider.SetHelpFile(this.buttonCancel, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonCancel, "");
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxSubPartNaming);
            this.Controls.Add(this.labelMainNote);
            this.Controls.Add(this.groupBoxTablespaceNaming);
            this.Controls.Add(this.checkBoxTablespaceNaming);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SubpartitionPatternInput";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SubpartitionPatternInput_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSubPartNaming)).EndInit();
            this.groupBoxSubPartNaming.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkBoxAppendToEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditLookForPattern.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSubpartitionsNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSubpartitionBaseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxTablespaceNaming)).EndInit();
            this.groupBoxTablespaceNaming.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEditAddToTableSpaceEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditTablespace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTablespaceBaseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBoxOnlyAddValidTablespace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxTablespaceNaming.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
