namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
    partial class TreeViewConstrColumnControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnMoveSrcCol;
        private DevExpress.XtraEditors.SimpleButton btnReturnSrcCol;
        private Quest.Toad.Controls.GlobalImageListManager globalImageListManager;
        private Quest.Toad.TreeList.ToadTreeList _srcColumnListTree;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColSrc;
        private Quest.Toad.TreeList.ToadTreeList _destCoumnlListTree;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDest;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewConstrColumnControl));
            this.btnMoveSrcCol = new DevExpress.XtraEditors.SimpleButton();
            this.btnReturnSrcCol = new DevExpress.XtraEditors.SimpleButton();
            this.globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager(this.components);
            this._srcColumnListTree = new Quest.Toad.TreeList.ToadTreeList();
            this.treeListColSrc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this._destCoumnlListTree = new Quest.Toad.TreeList.ToadTreeList();
            this.treeListColumnDest = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this._srcColumnListTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._destCoumnlListTree)).BeginInit();
            this.SuspendLayout();
            // 
            // btnMoveSrcCol
            // 
            resources.ApplyResources(this.btnMoveSrcCol, "btnMoveSrcCol");
            this.globalImageListManager.SetGlobalImageList(this.btnMoveSrcCol, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnMoveSrcCol.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnMoveSrcCol, "");
            this.helpTopicProvider.SetHelpTopic(this.btnMoveSrcCol, "");
            this.btnMoveSrcCol.ImageIndex = 24;
            this.btnMoveSrcCol.Name = "btnMoveSrcCol";
            this.btnMoveSrcCol.Click += new System.EventHandler(this.btnMoveFromSrcToDestCol_Click);
            // 
            // btnReturnSrcCol
            // 
            resources.ApplyResources(this.btnReturnSrcCol, "btnReturnSrcCol");
            this.globalImageListManager.SetGlobalImageList(this.btnReturnSrcCol, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnReturnSrcCol.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnReturnSrcCol, "");
            this.helpTopicProvider.SetHelpTopic(this.btnReturnSrcCol, "");
            this.btnReturnSrcCol.ImageIndex = 23;
            this.btnReturnSrcCol.Name = "btnReturnSrcCol";
            this.btnReturnSrcCol.Click += new System.EventHandler(this.btnFromDestToSrcCol_Click);
            // 
            // _srcColumnListTree
            // 
            resources.ApplyResources(this._srcColumnListTree, "_srcColumnListTree");
            this._srcColumnListTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColSrc});
            this.helpTopicProvider.SetHelpFile(this._srcColumnListTree, "");
            this.helpTopicProvider.SetHelpTopic(this._srcColumnListTree, "");
            this._srcColumnListTree.Name = "_srcColumnListTree";
            this._srcColumnListTree.OptionsBehavior.Editable = false;
            this._srcColumnListTree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._srcColumnListTree.OptionsView.ShowHorzLines = false;
            this._srcColumnListTree.OptionsView.ShowIndicator = false;
            this._srcColumnListTree.OptionsView.ShowVertLines = false;
            this._srcColumnListTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._srcColumnListTree_MouseDoubleClick);
            this._srcColumnListTree.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this._srcColumnListTree_AfterExpand);
            this._srcColumnListTree.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this._srcColumnListTree_AfterFocusNode);
            // 
            // treeListColSrc
            // 
            resources.ApplyResources(this.treeListColSrc, "treeListColSrc");
            this.treeListColSrc.Name = "treeListColSrc";
            this.treeListColSrc.OptionsColumn.AllowMove = false;
            this.treeListColSrc.OptionsColumn.AllowSize = false;
            // 
            // _destCoumnlListTree
            // 
            resources.ApplyResources(this._destCoumnlListTree, "_destCoumnlListTree");
            this._destCoumnlListTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnDest});
            this.helpTopicProvider.SetHelpFile(this._destCoumnlListTree, "");
            this.helpTopicProvider.SetHelpTopic(this._destCoumnlListTree, "");
            this._destCoumnlListTree.Name = "_destCoumnlListTree";
            this._destCoumnlListTree.OptionsBehavior.Editable = false;
            this._destCoumnlListTree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._destCoumnlListTree.OptionsView.ShowHorzLines = false;
            this._destCoumnlListTree.OptionsView.ShowIndicator = false;
            this._destCoumnlListTree.OptionsView.ShowVertLines = false;
            this._destCoumnlListTree.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this._destCoumnlListTree_AfterFocusNode);
            // 
            // treeListColumnDest
            // 
            resources.ApplyResources(this.treeListColumnDest, "treeListColumnDest");
            this.treeListColumnDest.Name = "treeListColumnDest";
            this.treeListColumnDest.OptionsColumn.AllowMove = false;
            this.treeListColumnDest.OptionsColumn.AllowSize = false;
            // 
            // TreeViewConstrColumnControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._destCoumnlListTree);
            this.Controls.Add(this._srcColumnListTree);
            this.Controls.Add(this.btnReturnSrcCol);
            this.Controls.Add(this.btnMoveSrcCol);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TreeViewConstrColumnControl";
            ((System.ComponentModel.ISupportInitialize)(this._srcColumnListTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._destCoumnlListTree)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
