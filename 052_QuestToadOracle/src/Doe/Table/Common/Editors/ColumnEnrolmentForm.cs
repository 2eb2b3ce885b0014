/*
 * Wraps a ColumnEnrolmentControl in a modal dialog with OK and Cancel buttons, so a caller can
 * move columns from a source list into a destination list. A constructor seeds the control either
 * from two strings or from two ArrayLists. The title properties pass straight through to the
 * control. After ShowDialog returns, the caller reads the chosen columns as a list through
 * ResultArray or as one comma-separated string through ResultString.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
  using System;

  using System.Collections;
  using System.Drawing;
  using System.Windows.Forms;

  [CLSCompliant(false)]
  public sealed class ColumnEnrolmentForm : Gui.BaseDialogForm
  {
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private Oracle.Doe.Table.Common.Editors.ColumnEnrolmentControl columnEnrolmentControl;

    public ColumnEnrolmentForm()
    {
      InitializeComponent();
    }

    public ColumnEnrolmentForm(string sourceStr, string destinationStr)
    {
      InitializeComponent();
      // InitializeComponent must run first because it creates columnEnrolmentControl; calling
      // ActivateControl before it would hit a null field.
      this.columnEnrolmentControl.ActivateControl(sourceStr, destinationStr);
    }

    public ColumnEnrolmentForm(ArrayList arrSource, ArrayList arrDestination)
    {
      InitializeComponent();
      this.columnEnrolmentControl.ActivateControl(arrSource, arrDestination);
    }

    public string CommonTitle
    {
      get { return this.Text; }
      set { this.Text = value; }
    }

    public string Title1
    {
      get { return this.columnEnrolmentControl.Title1; }
      set { this.columnEnrolmentControl.Title1 = value; }
    }

    public string Title2
    {
      get { return this.columnEnrolmentControl.Title2; }
      set { this.columnEnrolmentControl.Title2 = value; }
    }

    /// <summary>
    /// Read this after the dialog closes; it gives the control's ColumnListSelected as it stands at
    /// that moment.
    /// </summary>
    public ArrayList ResultArray
    {
      get { return this.columnEnrolmentControl.ColumnListSelected; }
    }

    public string ResultString
    {
      get
      {
        ArrayList alSelected = this.columnEnrolmentControl.ColumnListSelected;
        System.Text.StringBuilder sb = new System.Text.StringBuilder(string.Empty, 40);
        // Joins each item's ToString with ", " and leaves no trailing separator, so items A, B, C
        // give "A, B, C" and an empty list gives an empty string. The 40 is only the builder's
        // starting capacity and grows as needed.
        for(int i = 0; i < alSelected.Count; i++)
        {
          if (i == 0)
            sb.Append(alSelected[i].ToString());
          else
            sb = sb.Append(", ").Append(alSelected[i].ToString());
        }
        return sb.ToString();
      }
    }
    #region Edition logic
    private void btnOK_Click(object sender, System.EventArgs e)
    {
      // DialogResult is set before Close so that ShowDialog returns OK, which tells the caller to
      // read the results.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
        {
          this.components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Oracle.Doe.Table.Common.Editors.ColumnEnrolmentForm));
      this.btnOK = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.columnEnrolmentControl = new Oracle.Doe.Table.Common.Editors.ColumnEnrolmentControl();
      this.SuspendLayout();
      // 
      // btnOK
      // 
            resources.ApplyResources(this.btnOK, "btnOK");
            helpTopicProvider.SetHelpFile(btnOK, "");
            helpTopicProvider.SetHelpTopic(btnOK, "");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            helpTopicProvider.SetHelpFile(btnCancel, "");
            helpTopicProvider.SetHelpTopic(btnCancel, "");
            
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // columnEnrolmentControl
            // 
            resources.ApplyResources(this.columnEnrolmentControl, "columnEnrolmentControl");
            helpTopicProvider.SetHelpFile(columnEnrolmentControl, "");
            helpTopicProvider.SetHelpTopic(columnEnrolmentControl, "");
            this.columnEnrolmentControl.Name = "columnEnrolmentControl";
            this.columnEnrolmentControl.Title1 = "Source columns:";
            this.columnEnrolmentControl.Title2 = "Destination columns:";
            // 
            // ColumnEnrolmentForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.columnEnrolmentControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ColumnEnrolmentForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
    }
    #endregion

   
  }
}
