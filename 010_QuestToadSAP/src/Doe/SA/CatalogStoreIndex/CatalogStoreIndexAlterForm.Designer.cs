namespace Quest.Toad.SAP.Doe.SA.CatalogStoreIndex
{
  partial class CatalogStoreIndexAlterForm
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
        if (disposing && ( components != null ))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
            this.indexAlterControl = new Quest.Toad.SAP.Doe.SA.CatalogStoreIndex.CatalogStoreIndexAlterControl();
            this.doePageControl_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl_general
            // 
            this.doePageControl_general.Controls.Add(this.indexAlterControl);
            this.doePageControl_general.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
            this.doePageControl_general.ImageIndex = 44;
            this.doePageControl_general.Location = new System.Drawing.Point(123, 31);
            this.doePageControl_general.Name = "doePageControl_general";
            this.doePageControl_general.ShowLabel = false;
            this.doePageControl_general.ShowPage = true;
            this.doePageControl_general.Size = new System.Drawing.Size(501, 367);
            this.doePageControl_general.TabIndex = 7;
            this.doePageControl_general.Text = "General";
            // 
            // indexAlterControl
            // 
            this.indexAlterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.indexAlterControl, "");
            this.helpTopicProvider.SetHelpTopic(this.indexAlterControl, "");
            this.indexAlterControl.IndexOwner = "";
            this.indexAlterControl.Location = new System.Drawing.Point(0, 0);
            this.indexAlterControl.Name = "indexAlterControl";
            this.indexAlterControl.OriginalDBSpaceName = "";
            this.indexAlterControl.OriginalIndexName = "";
            this.indexAlterControl.Size = new System.Drawing.Size(501, 367);
            this.indexAlterControl.TabIndex = 0;
            this.indexAlterControl.Trl = null;
            // 
            // CatalogStoreIndexAlterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageControl_general);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "CatalogStoreIndexAlterForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
            this.ShowSqlPage = true;
            this.Text = "Index alter form";
            this.Controls.SetChildIndex(this.doePageControl_general, 0);
            this.doePageControl_general.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

    }

    #endregion

    private Toad.Doe.Base.DoePageControl doePageControl_general;
    private CatalogStoreIndexAlterControl indexAlterControl;
  }
}
