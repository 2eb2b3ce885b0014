/*
 * A WinForms user control built on UserControlStyled that shows a logo, a message label, a Cancel
 * button and one of two progress indicators. The indeterminate indicator is a picture box with a
 * stretched image from resources, and the determinate one is a DevExpress ProgressBarControl.
 * After the designer layout is built, MyInitialize moves the bar onto the picture box's spot, so
 * switching modes only changes which one is visible. IsDetermined drives that switch.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
  /// <summary>
  /// UserControl which represents progress quest
  /// </summary>
  public class ProgressControl : UserControlStyled
  {
    #region Embedded visual controls

    public System.Windows.Forms.PictureBox pictureBox_logo;
    public System.Windows.Forms.Label label_message;
    public System.Windows.Forms.Button btn_cancel;
    public System.Windows.Forms.PictureBox ProgressNotDeterm;
    public DevExpress.XtraEditors.ProgressBarControl ProgressDeterm;

    /// <summary>
    /// Container of components
    /// </summary>
    private System.ComponentModel.IContainer components;
    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor
    /// </summary>
    public ProgressControl() : base()
    {
      // InitializeComponent must run first, because MyInitialize reads ProgressNotDeterm's
      // location and size, and that control is created there.
      InitializeComponent();
      MyInitialize();
    }

    /// <summary>
    /// Component dispose
    /// </summary>
    /// <param name="disposing">If true - dispose, else - unchanged</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion


    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressControl));
      this.pictureBox_logo = new System.Windows.Forms.PictureBox();
      this.ProgressNotDeterm = new System.Windows.Forms.PictureBox();
      this.label_message = new System.Windows.Forms.Label();
      this.btn_cancel = new System.Windows.Forms.Button();
      this.ProgressDeterm = new DevExpress.XtraEditors.ProgressBarControl();
      ((System.ComponentModel.ISupportInitialize)(this.ProgressDeterm.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox_logo
      // 
      this.pictureBox_logo.Location = new System.Drawing.Point(11, 18);
      this.pictureBox_logo.Name = "pictureBox_logo";
      this.pictureBox_logo.Size = new System.Drawing.Size(16, 16);
      this.pictureBox_logo.TabIndex = 0;
      this.pictureBox_logo.TabStop = false;
      // 
      // ProgressNotDeterm
      // 
      this.ProgressNotDeterm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ProgressNotDeterm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.ProgressNotDeterm.Image = ((System.Drawing.Image)(resources.GetObject("ProgressNotDeterm.Image")));
      this.ProgressNotDeterm.Location = new System.Drawing.Point(11, 39);
      this.ProgressNotDeterm.Name = "ProgressNotDeterm";
      this.ProgressNotDeterm.Size = new System.Drawing.Size(351, 14);
      this.ProgressNotDeterm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.ProgressNotDeterm.TabIndex = 1;
      this.ProgressNotDeterm.TabStop = false;
      // 
      // label_message
      // 
      this.label_message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label_message.Location = new System.Drawing.Point(30, 20);
      this.label_message.Name = "label_message";
      this.label_message.Size = new System.Drawing.Size(330, 13);
      this.label_message.TabIndex = 2;
      // 
      // btn_cancel
      // 
      this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btn_cancel.Location = new System.Drawing.Point(284, 59);
      this.btn_cancel.Name = "btn_cancel";
      this.btn_cancel.Size = new System.Drawing.Size(78, 22);
      this.btn_cancel.TabIndex = 3;
      this.btn_cancel.Text = "Cancel";
      // 
      // ProgressDeterm
      // 
      this.ProgressDeterm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ProgressDeterm.Location = new System.Drawing.Point(45, 66);
      this.ProgressDeterm.Name = "ProgressDeterm";
      this.ProgressDeterm.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
      this.ProgressDeterm.Size = new System.Drawing.Size(221, 10);
      this.ProgressDeterm.TabIndex = 4;
      this.ProgressDeterm.TabStop = false;
      // 
      // ProgressControl
      // 
      this.Controls.Add(this.ProgressDeterm);
      this.Controls.Add(this.btn_cancel);
      this.Controls.Add(this.label_message);
      this.Controls.Add(this.ProgressNotDeterm);
      this.Controls.Add(this.pictureBox_logo);
      this.Name = "ProgressControl";
      this.Size = new System.Drawing.Size(369, 89);
      ((System.ComponentModel.ISupportInitialize)(this.ProgressDeterm.Properties)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    #region Fields

    private bool isDetermined;

    #endregion

    #region Implement private routine

    private void MyInitialize()
    {
      //
      // setup locations
      ProgressDeterm.Location = ProgressNotDeterm.Location;
      // Copying both location and size makes the bar cover exactly the strip at (11, 39), 351 by
      // 14, in place of its designer spot at (45, 66).
      ProgressDeterm.Size = ProgressNotDeterm.Size;
      // isDetermined is still false here, so a new control starts with the indeterminate picture
      // shown and the bar hidden.
      ProgressDeterm.Visible = isDetermined;
      ProgressNotDeterm.Visible = !isDetermined;
    }
    #endregion

    #region Public properties

    public bool IsDetermined
    {
      get{ return isDetermined; }
      set
      {
        isDetermined = value;
        
        // The two assignments keep exactly one indicator visible, and setting the same value again
        // just reapplies them.
        ProgressDeterm.Visible = isDetermined;
        ProgressNotDeterm.Visible = !isDetermined;
      }
    }
    #endregion
  }
}
