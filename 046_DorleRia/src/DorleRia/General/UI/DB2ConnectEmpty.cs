/*
 * A placeholder user control that needs no connection input and only shows a read-only description
 * of what the option does. Its schema and refresh panels hold no controls, and their visibility
 * follows HideSchemas. IsFilled always reports true.
 */
using DorleRia.General.UI.Base;

namespace DorleRia.General.UI
{
  public class DB2ConnectEmpty : UCBaseDC
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.MemoEdit meInfo;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel pnlSchema;
    private System.Windows.Forms.Panel pnlRefresh;
    private DevExpress.XtraEditors.GroupControl gbInfo;

    /// <summary>
    /// Backing value for HideSchemas; it starts false, so both panels are visible until the
    /// property is set.
    /// </summary>
    private bool m_HideSchemas;

    public DB2ConnectEmpty()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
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
      this.meInfo = new DevExpress.XtraEditors.MemoEdit();
      this.gbInfo = new DevExpress.XtraEditors.GroupControl();
      this.panel1 = new System.Windows.Forms.Panel();
      this.pnlSchema = new System.Windows.Forms.Panel();
      this.pnlRefresh = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.meInfo.Properties)).BeginInit();
      this.gbInfo.SuspendLayout();
      this.SuspendLayout();
      // 
      // meInfo
      // 
      this.meInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.meInfo.EditValue = "This option generates the DDL script for each source object you selected";
      this.meInfo.Location = new System.Drawing.Point(3, 16);
      this.meInfo.Name = "meInfo";
      this.meInfo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.meInfo.Properties.ReadOnly = true;
      this.meInfo.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.meInfo.Size = new System.Drawing.Size(241, 118);
      this.meInfo.TabIndex = 9;
      // 
      // gbInfo
      // 
      this.gbInfo.Controls.Add(this.meInfo);
      this.gbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbInfo.Location = new System.Drawing.Point(0, 96);
      this.gbInfo.Name = "gbInfo";
      this.gbInfo.Size = new System.Drawing.Size(247, 137);
      this.gbInfo.TabIndex = 12;
      this.gbInfo.TabStop = false;
      this.gbInfo.Text = "Description &Information";
      // 
      // panel1
      // 
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(247, 72);
      this.panel1.TabIndex = 13;
      // 
      // pnlSchema
      // 
      this.pnlSchema.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlSchema.Location = new System.Drawing.Point(0, 72);
      this.pnlSchema.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
      this.pnlSchema.Name = "pnlSchema";
      this.pnlSchema.Size = new System.Drawing.Size(247, 24);
      this.pnlSchema.TabIndex = 16;
      // 
      // pnlRefresh
      // 
      this.pnlRefresh.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlRefresh.Location = new System.Drawing.Point(0, 233);
      this.pnlRefresh.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
      this.pnlRefresh.Name = "pnlRefresh";
      this.pnlRefresh.Size = new System.Drawing.Size(247, 30);
      this.pnlRefresh.TabIndex = 17;
      // 
      // DB2ConnectEmpty
      // 
      this.Controls.Add(this.gbInfo);
      this.Controls.Add(this.pnlSchema);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pnlRefresh);
      this.Name = "DB2ConnectEmpty";
      this.Size = new System.Drawing.Size(247, 263);
      ((System.ComponentModel.ISupportInitialize)(this.meInfo.Properties)).EndInit();
      this.gbInfo.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Both panels are hidden or shown together, and the group box docked to fill takes over
    /// whatever space they free.
    /// </summary>
    private void ApplyNewStyle(bool hide)
    {
      this.pnlSchema.Visible = !hide;
      this.pnlRefresh.Visible = !hide;
    }

		#region Properties
		public bool HideSchemas
		{
			get
			{
				return m_HideSchemas;
			}
			set
			{
				// Stored before the panels change, so the getter matches what is on screen.
				m_HideSchemas = value;
				ApplyNewStyle(value);
			}
		}

		/// <summary>
		/// Constant true, because there is no editor here whose content could be missing.
		/// </summary>
		public bool IsFilled
		{
			get
			{
				return true;
			}
		}
    #endregion

  }
}
