namespace Quest.Toad.Oracle.Doe.Synonyms
{
   partial class SynonymsEditForm
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      private Quest.Toad.Doe.Base.DoePageControl doePageSynonym;
      private DevExpress.XtraEditors.SimpleButton btnFind;
      private DevExpress.XtraEditors.SimpleButton btnPublicAll;
      private DevExpress.XtraEditors.SimpleButton btnPrivateAll;
      private SynonymAddEditControl synonymAddEditControl;
      private Toad.GlobalizedProperties.LivePropertyGrid propertyGridObjectSearch;
      private DevExpress.XtraEditors.PanelControl pnlPropGrid;
      private DevExpress.XtraEditors.PanelControl pnlSynAddEditControl;
      private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter;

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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynonymsEditForm));
         this.doePageSynonym = new Quest.Toad.Doe.Base.DoePageControl();
         this.pnlSynAddEditControl = new DevExpress.XtraEditors.PanelControl();
         this.synonymAddEditControl = new SynonymAddEditControl();
         this.collapsibleSplitter = new NJFLib.Controls.CollapsibleSplitter();
         this.pnlPropGrid = new DevExpress.XtraEditors.PanelControl();
         this.propertyGridObjectSearch = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
         this.btnFind = new DevExpress.XtraEditors.SimpleButton();
         this.btnPrivateAll = new DevExpress.XtraEditors.SimpleButton();
         this.btnPublicAll = new DevExpress.XtraEditors.SimpleButton();
         this.doePageSynonym.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pnlSynAddEditControl)).BeginInit();
         this.pnlSynAddEditControl.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pnlPropGrid)).BeginInit();
         this.pnlPropGrid.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // doePageSynonym
         // 
         resources.ApplyResources(this.doePageSynonym, "doePageSynonym");
         this.doePageSynonym.Controls.Add(this.pnlSynAddEditControl);
         this.doePageSynonym.Controls.Add(this.collapsibleSplitter);
         this.doePageSynonym.Controls.Add(this.pnlPropGrid);
         this.doePageSynonym.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageSynonym, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageSynonym, "");
         this.doePageSynonym.ImageIndex = 44;
         this.doePageSynonym.Name = "doePageSynonym";
         this.doePageSynonym.ShowLabel = false;
         this.doePageSynonym.ShowPage = true;
         // 
         // pnlSynAddEditControl
         // 
         this.pnlSynAddEditControl.Controls.Add(this.synonymAddEditControl);
         resources.ApplyResources(this.pnlSynAddEditControl, "pnlSynAddEditControl");
         this.helpTopicProvider.SetHelpFile(this.pnlSynAddEditControl, "");
         this.helpTopicProvider.SetHelpTopic(this.pnlSynAddEditControl, "");
         this.pnlSynAddEditControl.Name = "pnlSynAddEditControl";
         this.pnlSynAddEditControl.TabStop = true;
         // 
         // synonymAddEditControl
         // 
         resources.ApplyResources(this.synonymAddEditControl, "synonymAddEditControl");
         this.helpTopicProvider.SetHelpFile(this.synonymAddEditControl, "");
         this.helpTopicProvider.SetHelpTopic(this.synonymAddEditControl, "");
         this.synonymAddEditControl.Name = "synonymAddEditControl";
         this.synonymAddEditControl.SplitterBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
         // 
         // collapsibleSplitter
         // 
         this.collapsibleSplitter.AnimationDelay = 20;
         this.collapsibleSplitter.AnimationStep = 20;
         this.collapsibleSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
         this.collapsibleSplitter.ControlToHide = this.pnlPropGrid;
         resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
         this.collapsibleSplitter.ExpandParentForm = false;
         this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
         this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
         this.collapsibleSplitter.HotColor = System.Drawing.Color.Lavender;
         this.collapsibleSplitter.Name = "collapsibleSplitter1";
         this.collapsibleSplitter.UseAnimations = false;
         this.collapsibleSplitter.VisualStyle = NJFLib.Controls.VisualStyles.XP;
         // 
         // pnlPropGrid
         // 
         this.pnlPropGrid.Controls.Add(this.propertyGridObjectSearch);
         this.pnlPropGrid.Controls.Add(this.btnFind);
         this.pnlPropGrid.Controls.Add(this.btnPrivateAll);
         this.pnlPropGrid.Controls.Add(this.btnPublicAll);
         resources.ApplyResources(this.pnlPropGrid, "pnlPropGrid");
         this.helpTopicProvider.SetHelpFile(this.pnlPropGrid, "");
         this.helpTopicProvider.SetHelpTopic(this.pnlPropGrid, "");
         this.pnlPropGrid.Name = "pnlPropGrid";
         this.pnlPropGrid.TabStop = true;
         // 
         // propertyGridObjectSearch
         // 
         resources.ApplyResources(this.propertyGridObjectSearch, "propertyGridObjectSearch");
         this.helpTopicProvider.SetHelpFile(this.propertyGridObjectSearch, "");
         this.helpTopicProvider.SetHelpTopic(this.propertyGridObjectSearch, "");
         this.propertyGridObjectSearch.Name = "propertyGridObjectSearch";
         this.propertyGridObjectSearch.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.propertyGridObjectSearch.ToolbarVisible = false;
         // 
         // btnFind
         // 
         resources.ApplyResources(this.btnFind, "btnFind");
         this.helpTopicProvider.SetHelpFile(this.btnFind, "");
         this.helpTopicProvider.SetHelpTopic(this.btnFind, "");
         this.btnFind.Name = "btnFind";
         this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
         // 
         // btnPrivateAll
         // 
         resources.ApplyResources(this.btnPrivateAll, "btnPrivateAll");
         this.helpTopicProvider.SetHelpFile(this.btnPrivateAll, "");
         this.helpTopicProvider.SetHelpTopic(this.btnPrivateAll, "");
         this.btnPrivateAll.Name = "btnPrivateAll";
         // 
         // btnPublicAll
         // 
         resources.ApplyResources(this.btnPublicAll, "btnPublicAll");
         this.helpTopicProvider.SetHelpFile(this.btnPublicAll, "");
         this.helpTopicProvider.SetHelpTopic(this.btnPublicAll, "");
         this.btnPublicAll.Name = "btnPublicAll";
         // 
         // SynonymsEditForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.doePageSynonym);
         this.helpTopicProvider.SetHelpFile(this, "toad.chm");
         this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
         this.Name = "SynonymsEditForm";
         this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageSynonym});
         this.ShowSqlPage = true;
         this.Controls.SetChildIndex(this.doePageSynonym, 0);
         this.doePageSynonym.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pnlSynAddEditControl)).EndInit();
         this.pnlSynAddEditControl.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pnlPropGrid)).EndInit();
         this.pnlPropGrid.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion
   }
}
