namespace Quest.Toad.DB2.Dov.Plan
{
  partial class DB2PlanDBRMsViewControl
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
        this.components = new System.ComponentModel.Container();
        this.radioDBRMsBaseView1.AllowOpenInTableBrowser = false;
        this.radioDBRMsBaseView1.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
        // 
        // stackedListBoxDialog1
        // 
        this.stackedListBoxDialog1.ContainerLocation = new System.Drawing.Point(0, 0);
        this.stackedListBoxDialog1.ContainerSize = new System.Drawing.Size(0, 0);
        // 
        // DB2PlanDBRMsViewControl
        // 
        this.DovType = default(Quest.Toad.Dov.ViewControlDovType);
        this.Name = "DB2PlanDBRMsViewControl";
        this.radioDBRMsBaseView1.ResumeLayout(false);
        this.radioDBRMsBaseView1.PerformLayout();
        this.ResumeLayout(false);


    }

    #endregion

  }
}
