/*
 * Modal dialog for choosing the referenced schema, table and columns of a foreign key through a
 * TreeViewConstrColumnControl. The constructor hands the shared EditorDataForForeignKey to the
 * control. Pressing OK copies the control's schema, table and column choices back into that data's
 * ConstraintAttribute, so the caller sees them through the object it passed in. The OK button is
 * shown only for a new constraint, and the buttons' designer DialogResult values decide what
 * ShowDialog returns.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
  using System;

  using System.Drawing;
  using System.Windows.Forms;

  [CLSCompliant( false )]
  public sealed class ConstraintColumnForm : Gui.BaseDialogForm
  {
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private Oracle.Doe.Table.Common.Editors.TreeViewConstrColumnControl treeViewConstrColumnControl;

    /// <summary>
    /// Shared with the caller; OK writes the chosen reference into its ConstraintAttribute rather
    /// than returning it.
    /// </summary>
    private EditorDataForForeignKey _editData;
    private bool   _isNew;

    public ConstraintColumnForm()
    {
      InitializeComponent();
    }

    public ConstraintColumnForm( EditorDataForForeignKey editData, bool isNew )
    {
      InitializeComponent();
      this._editData = editData;
      this._isNew = isNew;
      this.treeViewConstrColumnControl.ActivateControl( editData, isNew );
    }

    public string ForeignKeyParams
    {
      get { return this.treeViewConstrColumnControl.ForeignReferenceColumnList; }
    }

    /// <summary>
    /// Nothing is written back here; ShowDialog returns Cancel because of the button's
    /// DialogResult, which is set in InitializeComponent.
    /// </summary>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void btnOk_Click(object sender, System.EventArgs e)
    {
      // The three values are written in place on the shared constraint, and ShowDialog reports OK
      // through the button's DialogResult property.
      this._editData.ConstraintAttribute.ForeignReferencedSchemaName = this.treeViewConstrColumnControl.ForeignReferenceSchemaName;
      this._editData.ConstraintAttribute.ForeignReferencedTableName = this.treeViewConstrColumnControl.ForeignReferenceTableName;
      this._editData.ConstraintAttribute.DestinationForeignColumnsList = this.treeViewConstrColumnControl.ForeignReferenceColumnList;
      this.Close();
    }

    private void ConstraintColumnForm_Load(object sender, System.EventArgs e)
    {
      // With the parameterless constructor _isNew stays false, so OK is hidden and only Cancel can
      // close the form, without writing anything.
      this.btnOK.Visible = this._isNew;
    }


    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing )
      {
        if( this.components != null )
        {
          this.components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Oracle.Doe.Table.Common.Editors.ConstraintColumnForm));
      this.btnOK = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.treeViewConstrColumnControl = new Oracle.Doe.Table.Common.Editors.TreeViewConstrColumnControl();
      this.SuspendLayout();
      // 
      // btnOK
      // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            helpTopicProvider.SetHelpFile(btnOK, "");
            helpTopicProvider.SetHelpTopic(btnOK, "");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            helpTopicProvider.SetHelpFile(btnCancel, "");
            helpTopicProvider.SetHelpTopic(btnCancel, "");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // treeViewConstrColumnControl
            // 
            resources.ApplyResources(this.treeViewConstrColumnControl, "treeViewConstrColumnControl");
            helpTopicProvider.SetHelpFile(treeViewConstrColumnControl, "");
            helpTopicProvider.SetHelpTopic(treeViewConstrColumnControl, "");
            this.treeViewConstrColumnControl.Name = "treeViewConstrColumnControl";
            // 
            // ConstraintColumnForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.treeViewConstrColumnControl);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ConstraintColumnForm";
            this.Load += new System.EventHandler(this.ConstraintColumnForm_Load);
            this.ResumeLayout(false);
    }
    #endregion
  }
}
