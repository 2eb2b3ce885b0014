using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
  partial class LeftRightListBoxPickerControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.sqlFetchListBoxControl_left = new SqlFetchListBoxControl();
            this.simpleButton_ltr = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_rtl = new DevExpress.XtraEditors.SimpleButton();
            this.sqlFetchListBoxControl_right = new SqlFetchListBoxControl();
            this.SuspendLayout();
            // 
            // sqlFetchListBoxControl_left
            // 
            this.helpTopicProvider.SetHelpFile(this.sqlFetchListBoxControl_left, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchListBoxControl_left, "");
            this.sqlFetchListBoxControl_left.Location = new System.Drawing.Point(3, 3);
            this.sqlFetchListBoxControl_left.Name = "sqlFetchListBoxControl_left";
            this.sqlFetchListBoxControl_left.Parameters = null;
            this.sqlFetchListBoxControl_left.Size = new System.Drawing.Size(110, 201);
            this.sqlFetchListBoxControl_left.Sql = null;
            this.sqlFetchListBoxControl_left.TabIndex = 0;
            this.sqlFetchListBoxControl_left.Trl = null;
            // 
            // simpleButton_ltr
            // 
            this.helpTopicProvider.SetHelpFile(this.simpleButton_ltr, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButton_ltr, "");
            this.simpleButton_ltr.Location = new System.Drawing.Point(119, 56);
            this.simpleButton_ltr.Name = "simpleButton_ltr";
            this.simpleButton_ltr.Size = new System.Drawing.Size(75, 23);
            this.simpleButton_ltr.TabIndex = 1;
            this.simpleButton_ltr.Text = ">>";
            this.simpleButton_ltr.Click += new System.EventHandler(this.simpleButton_ltr_Click);
            // 
            // simpleButton_rtl
            // 
            this.helpTopicProvider.SetHelpFile(this.simpleButton_rtl, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButton_rtl, "");
            this.simpleButton_rtl.Location = new System.Drawing.Point(119, 95);
            this.simpleButton_rtl.Name = "simpleButton_rtl";
            this.simpleButton_rtl.Size = new System.Drawing.Size(75, 23);
            this.simpleButton_rtl.TabIndex = 2;
            this.simpleButton_rtl.Text = "<<";
            this.simpleButton_rtl.Click += new System.EventHandler(this.simpleButton_rtl_Click);
            // 
            // sqlFetchListBoxControl_right
            // 
            this.helpTopicProvider.SetHelpFile(this.sqlFetchListBoxControl_right, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchListBoxControl_right, "");
            this.sqlFetchListBoxControl_right.Location = new System.Drawing.Point(200, 3);
            this.sqlFetchListBoxControl_right.Name = "sqlFetchListBoxControl_right";
            this.sqlFetchListBoxControl_right.Parameters = null;
            this.sqlFetchListBoxControl_right.Size = new System.Drawing.Size(110, 201);
            this.sqlFetchListBoxControl_right.Sql = null;
            this.sqlFetchListBoxControl_right.TabIndex = 3;
            this.sqlFetchListBoxControl_right.Trl = null;
            // 
            // LeftRightListBoxPickerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sqlFetchListBoxControl_right);
            this.Controls.Add(this.simpleButton_rtl);
            this.Controls.Add(this.simpleButton_ltr);
            this.Controls.Add(this.sqlFetchListBoxControl_left);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "LeftRightListBoxPickerControl";
            this.Size = new System.Drawing.Size(314, 208);
            this.ResumeLayout(false);

    }

    #endregion

    private SqlFetchListBoxControl sqlFetchListBoxControl_left;
    private DevExpress.XtraEditors.SimpleButton simpleButton_ltr;
    private DevExpress.XtraEditors.SimpleButton simpleButton_rtl;
    private SqlFetchListBoxControl sqlFetchListBoxControl_right;
  }
}
