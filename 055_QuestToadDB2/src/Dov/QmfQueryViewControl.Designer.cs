namespace Quest.Toad.DB2.Dov
{
  partial class QmfQueryViewControl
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
        this.radioQMFQueryProgramsBaseView1.CellValueDelegate = null;
        this.radioQMFQueryProgramsBaseView1.AllowOpenInTableBrowser = false;
        this.radioQMFQueryProgramsBaseView1.InvalidateOnFilter = true;
        this.radioQMFQueryProgramsBaseView1.InvalidateOnHeaderClick = true;
        this.radioQMFQueryProgramsBaseView1.InvalidateOnSort = true;
        this.radioQMFQueryProgramsBaseView1.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
        // 
        // traceRefreshButton
        // 
        this.traceRefreshButton.ContainerLocation = new System.Drawing.Point(0, 0);
        this.traceRefreshButton.ContainerSize = new System.Drawing.Size(0, 0);
        // 
        // trlRefresher1
        // 
        this.trlRefresher1.Trl = null;
        // 
        // BaseViewControlStatusBar1
        // 
        this.BaseViewControlStatusBar1.ContainerLocation = new System.Drawing.Point(0, 0);
        this.BaseViewControlStatusBar1.ContainerSize = new System.Drawing.Size(0, 0);
        this.BaseViewControlStatusBar1.Text = "BaseViewControlStatusBar1";
        // 
        // QmfQueryViewControl
        // 
        this.DovType = default(Quest.Toad.Dov.ViewControlDovType);
        this.GridView = this.radioQMFQueryProgramsBaseView1;
        this.Name = "QmfQueryViewControl";
        this.radioQMFQueryProgramsBaseView1.ResumeLayout(false);
        this.radioQMFQueryProgramsBaseView1.PerformLayout();
        this.ResumeLayout(false);


    }

    #endregion
  }
}
