/*
 * A modal dialog asking which tablespace action to apply: clear names, fill blanks with the
 * selected tablespace, assign to selected subpartitions, or assign to all. The four check boxes
 * are kept mutually exclusive by their CheckedChanged handlers, each of which unchecks the other
 * checked box when its own box becomes checked. DoSelectAction shows the form, blocks until it
 * closes, then reads the choice that the OK or Cancel handler stored in tAction just before
 * closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Gui;
using DevExpress.XtraEditors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;

namespace Quest.Toad.Oracle.Doe.Partitions
{
	public sealed class TablespaceActionsChoice : BaseDialogForm
	{
    /// <summary>
    /// If the form is closed without either button, this keeps its initial value, the enum's zero
    /// value.
    /// </summary>
    private EnumTablespaceActionsChoice tAction;

    private System.ComponentModel.IContainer components;
    private Label label1;
    private SimpleButton buttonOK;
    private SimpleButton buttonCancel;
    private CheckEdit chkEditClear;
    private CheckEdit chkEditFillBlank;
    private CheckEdit chkEditAssignToSelected;
    private CheckEdit chkEditAssignToAll;

		public TablespaceActionsChoice()
		{
			InitializeComponent();
		}

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // The handlers keep at most one box checked, so this chain normally picks the single checked
      // box; with none checked the result is None.
      if (chkEditClear.Checked)
      {
        tAction = EnumTablespaceActionsChoice.ClearTablespaceNames;
      }
      else if (chkEditFillBlank.Checked)
      {
        tAction = EnumTablespaceActionsChoice.FillBlankTablespacesWithSelected;
      }
      else if (chkEditAssignToSelected.Checked)
      {
        tAction = EnumTablespaceActionsChoice.AssignTablespaceToSelectedSubpartitions;
      }
      else if (chkEditAssignToAll.Checked)
      {
        tAction = EnumTablespaceActionsChoice.AssignTablespaceToAllSubpartitions;
      }
      else
      {
        tAction = EnumTablespaceActionsChoice.None;
      }

      // tAction is set before Close so that Result, called after ShowDialog returns, sees the
      // choice.
      Close();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // Cancel always reports None, whatever boxes are checked.
      tAction = EnumTablespaceActionsChoice.None;
      Close();
    }

    public EnumTablespaceActionsChoice Result()
    {
      return tAction;
    }

    public static EnumTablespaceActionsChoice DoSelectAction()
    {
      TablespaceActionsChoice oSize = new TablespaceActionsChoice();
      // ShowDialog blocks until one of the button handlers or the window itself closes the form.
      oSize.ShowDialog();
      return oSize.Result();
    }

    /// <summary>
    /// Reacts only when Clear becomes checked. Since the handlers allow at most one other checked
    /// box, the first one found is the only one, so returning after unchecking it is enough.
    /// Unchecking raises that box's own CheckedChanged, but its handler does nothing because its
    /// box is now unchecked, so no loop starts.
    /// </summary>
    private void ClearTableSpacesCheckedChanged(object sender, EventArgs e)
    {
      // Unchecking Clear changes no other box, so the user can end with nothing checked, which OK
      // turns into None.
      if (chkEditClear.CheckState == CheckState.Checked)
      {
        if (chkEditFillBlank.CheckState == CheckState.Checked)
        {
          chkEditFillBlank.CheckState = CheckState.Unchecked;
          return;
        }
        else if (chkEditAssignToAll.CheckState == CheckState.Checked)
        {
          chkEditAssignToAll.CheckState = CheckState.Unchecked;
          return;
        }
        else if (chkEditAssignToSelected.CheckState == CheckState.Checked)
        {
          chkEditAssignToSelected.CheckState = CheckState.Unchecked;
          return;
        }
      }
    }

    /// <summary>
    /// Same pattern for the fill-blank box, unchecking whichever of the other three is checked.
    /// </summary>
    private void FillBlankCheckedChanged(object sender, EventArgs e)
    {
      if (chkEditFillBlank.CheckState == CheckState.Checked)
      {
        if (chkEditClear.CheckState == CheckState.Checked)
        {
          chkEditClear.CheckState = CheckState.Unchecked;
          return;
        }
        else if (chkEditAssignToAll.CheckState == CheckState.Checked)
        {
          chkEditAssignToAll.CheckState = CheckState.Unchecked;
          return;
        }
        else if (chkEditAssignToSelected.CheckState == CheckState.Checked)
        {
          chkEditAssignToSelected.CheckState = CheckState.Unchecked;
          return;
        }
      }
    }

    /// <summary>
    /// Same pattern for the assign-to-selected box.
    /// </summary>
    private void AssignToSelectedCheckedChanged(object sender, EventArgs e)
    {
      if (chkEditAssignToSelected.CheckState == CheckState.Checked)
      {
        if (chkEditClear.CheckState == CheckState.Checked)
        {
          chkEditClear.CheckState = CheckState.Unchecked;
          return;
        }
        else if (chkEditFillBlank.CheckState == CheckState.Checked)
        {
          chkEditFillBlank.CheckState = CheckState.Unchecked;
          return;
        }
        else if (chkEditAssignToAll.CheckState == CheckState.Checked)
        {
          chkEditAssignToAll.CheckState = CheckState.Unchecked;
          return;
        }
      }
    }

    /// <summary>
    /// Same pattern for the assign-to-all box.
    /// </summary>
    private void AssignToTableSpaceCheckedChanged(object sender, EventArgs e)
    {
      if (chkEditAssignToAll.CheckState == CheckState.Checked)
      {
        if (chkEditClear.CheckState == CheckState.Checked)
        {
          chkEditClear.CheckState = CheckState.Unchecked;
          return;
        }
        else if (chkEditFillBlank.CheckState == CheckState.Checked)
        {
          chkEditFillBlank.CheckState = CheckState.Unchecked;
          return;
        }
        else if (chkEditAssignToSelected.CheckState == CheckState.Checked)
        {
          chkEditAssignToSelected.CheckState = CheckState.Unchecked;
          return;
        }
      }
    }

		/// <summary>
		/// Disposes the designer's component container, when one exists, before the base form's own
		/// cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
      if (disposing && (components != null))
      {
        components.Dispose();
      } base.Dispose(disposing);
		}

    #region Windows Form Component Generated Code
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TablespaceActionsChoice));
      this.label1 = new System.Windows.Forms.Label();
      this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
      this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
      this.chkEditClear = new DevExpress.XtraEditors.CheckEdit();
      this.chkEditFillBlank = new DevExpress.XtraEditors.CheckEdit();
      this.chkEditAssignToSelected = new DevExpress.XtraEditors.CheckEdit();
      this.chkEditAssignToAll = new DevExpress.XtraEditors.CheckEdit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEditClear.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEditFillBlank.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEditAssignToSelected.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEditAssignToAll.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.helpTopicProvider.SetHelpFile(this.label1, "");
      this.helpTopicProvider.SetHelpTopic(this.label1, "");
      this.label1.Name = "label1";
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.helpTopicProvider.SetHelpFile(this.buttonOK, "");
      this.helpTopicProvider.SetHelpTopic(this.buttonOK, "");
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.helpTopicProvider.SetHelpFile(this.buttonCancel, "");
      this.helpTopicProvider.SetHelpTopic(this.buttonCancel, "");
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // chkEditClear
      // 
      this.helpTopicProvider.SetHelpFile(this.chkEditClear, "");
      this.helpTopicProvider.SetHelpTopic(this.chkEditClear, "");
      resources.ApplyResources(this.chkEditClear, "chkEditClear");
      this.chkEditClear.Name = "chkEditClear";
      this.chkEditClear.Properties.Caption = resources.GetString("chkEditClear.Properties.Caption");
      this.chkEditClear.CheckedChanged += new System.EventHandler(this.ClearTableSpacesCheckedChanged);
      // 
      // chkEditFillBlank
      // 
      this.helpTopicProvider.SetHelpFile(this.chkEditFillBlank, "");
      this.helpTopicProvider.SetHelpTopic(this.chkEditFillBlank, "");
      resources.ApplyResources(this.chkEditFillBlank, "chkEditFillBlank");
      this.chkEditFillBlank.Name = "chkEditFillBlank";
      this.chkEditFillBlank.Properties.Caption = resources.GetString("chkEditFillBlank.Properties.Caption");
      this.chkEditFillBlank.CheckedChanged += new System.EventHandler(this.FillBlankCheckedChanged);
      // 
      // chkEditAssignToSelected
      // 
      this.helpTopicProvider.SetHelpFile(this.chkEditAssignToSelected, "");
      this.helpTopicProvider.SetHelpTopic(this.chkEditAssignToSelected, "");
      resources.ApplyResources(this.chkEditAssignToSelected, "chkEditAssignToSelected");
      this.chkEditAssignToSelected.Name = "chkEditAssignToSelected";
      this.chkEditAssignToSelected.Properties.Caption = resources.GetString("chkEditAssignToSelected.Properties.Caption");
      this.chkEditAssignToSelected.CheckedChanged += new System.EventHandler(this.AssignToSelectedCheckedChanged);
      // 
      // chkEditAssignToAll
      // 
      this.helpTopicProvider.SetHelpFile(this.chkEditAssignToAll, "");
      this.helpTopicProvider.SetHelpTopic(this.chkEditAssignToAll, "");
      resources.ApplyResources(this.chkEditAssignToAll, "chkEditAssignToAll");
      this.chkEditAssignToAll.Name = "chkEditAssignToAll";
      this.chkEditAssignToAll.Properties.Caption = resources.GetString("chkEditAssignToAll.Properties.Caption");
      this.chkEditAssignToAll.CheckedChanged += new System.EventHandler(this.AssignToTableSpaceCheckedChanged);
      // 
      // TablespaceActionsChoice
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.chkEditAssignToAll);
      this.Controls.Add(this.chkEditAssignToSelected);
      this.Controls.Add(this.chkEditFillBlank);
      this.Controls.Add(this.chkEditClear);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.label1);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "TablespaceActionsChoice";
      this.ShowIcon = false;
      ((System.ComponentModel.ISupportInitialize)(this.chkEditClear.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEditFillBlank.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEditAssignToSelected.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEditAssignToAll.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

	}
}
