/*
 * A user control that collects a DDL script file path and a default schema, and hands them out as
 * a ConnectParams object marked as a DDL-file connection. The button on the path editor opens a
 * file dialog filtered for script extensions and copies the chosen file name into that editor. The
 * ConnectParameters getter reads both editors only at the moment it is called and trims their
 * text, so nothing is stored while the user types.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.UI.Base;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
  public class DB2ConnectDDL : UCBaseDC
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private DevExpress.XtraEditors.LabelControl labFilePath;
    private DevExpress.XtraEditors.LabelControl labDefaultSchema;
    private DevExpress.XtraEditors.ButtonEdit bedFilePath;
    private DevExpress.XtraEditors.TextEdit tedDefaultSchema;

    /// <summary>
    /// A single instance is reused: each read of ConnectParameters overwrites its fields and
    /// returns the same object, so callers holding an earlier result see later edits.
    /// </summary>
    private readonly ConnectParams connectParams = new ConnectParams();

    public DB2ConnectDDL()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    #region Implementation

    private void bedFilePath_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
      OpenFileDialog dlg = new OpenFileDialog ();
      dlg.Filter = "DB2 Script Files (*.db2;*.sql;*.ddl)|*.db2;*.sql;*.ddl|All Files (*.*)|*.*";
      dlg.RestoreDirectory = true;
      
      // If the dialog is cancelled, the editor keeps its previous text.
      if(dlg.ShowDialog () == DialogResult.OK)
      {
        this.bedFilePath.Text = dlg.FileName;
      }
    }

    #endregion Implementation

    #region Preperties

    /// <summary>
    /// Hidden from the designer's property grid, since the value is rebuilt from the editors on
    /// each get.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public ConnectParams ConnectParameters
    {
      get
      {
        // Trimmed, so " C:\x.ddl " is stored as "C:\x.ddl"; an editor holding only spaces yields
        // an empty string.
        connectParams.Path = this.bedFilePath.Text.Trim();
        connectParams.CurrentSchema = this.tedDefaultSchema.Text.Trim();
        // Set on every read, so the object always reports DDLFile whatever it held before.
        connectParams.ConnectionType = ConnectionTypeInd.DDLFile;
        return connectParams;
      }
    }
    #endregion Preperties

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Designer components are released only on explicit disposal, not during finalization.
      if( disposing )
      {
        if(components != null)
	{
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.labFilePath = new DevExpress.XtraEditors.LabelControl();
      this.labDefaultSchema = new DevExpress.XtraEditors.LabelControl();
      this.bedFilePath = new DevExpress.XtraEditors.ButtonEdit();
      this.tedDefaultSchema = new DevExpress.XtraEditors.TextEdit();
      ((System.ComponentModel.ISupportInitialize)(this.bedFilePath.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tedDefaultSchema.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // labFilePath
      // 
      this.labFilePath.Location = new System.Drawing.Point(3, 3);
      this.labFilePath.Name = "labFilePath";
      this.labFilePath.Size = new System.Drawing.Size(65, 13);
      this.labFilePath.TabIndex = 0;
      this.labFilePath.Text = "DDL file &path:";
      // 
      // labDefaultSchema
      // 
      this.labDefaultSchema.Location = new System.Drawing.Point(3, 29);
      this.labDefaultSchema.Name = "labDefaultSchema";
      this.labDefaultSchema.Size = new System.Drawing.Size(78, 13);
      this.labDefaultSchema.TabIndex = 1;
      this.labDefaultSchema.Text = "Default &schema:";
      // 
      // bedFilePath
      // 
      this.bedFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right));
      this.bedFilePath.Location = new System.Drawing.Point(96, 0);
      this.bedFilePath.Name = "bedFilePath";
      this.bedFilePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                          new DevExpress.XtraEditors.Controls.EditorButton()});
      this.bedFilePath.Size = new System.Drawing.Size(153, 20);
      this.bedFilePath.TabIndex = 0;
      this.bedFilePath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bedFilePath_ButtonClick);
      // 
      // tedDefaultSchema
      // 
      this.tedDefaultSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right));
      this.tedDefaultSchema.Location = new System.Drawing.Point(96, 26);
      this.tedDefaultSchema.Name = "tedDefaultSchema";
      this.tedDefaultSchema.Size = new System.Drawing.Size(153, 20);
      this.tedDefaultSchema.TabIndex = 2;
      // 
      // DB2ConnectDDL
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tedDefaultSchema);
      this.Controls.Add(this.bedFilePath);
      this.Controls.Add(this.labDefaultSchema);
      this.Controls.Add(this.labFilePath);
      this.Name = "DB2ConnectDDL";
      this.Size = new System.Drawing.Size(249, 254);
      ((System.ComponentModel.ISupportInitialize)(this.bedFilePath.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tedDefaultSchema.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
