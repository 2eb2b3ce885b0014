using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.DimensionalBrowser
{
    public partial class ToadDimensionalBrowser
    {
        /// <summary>
        /// Lays out the viewer: the column tree on the left, the filter groups on the right, the grids in the
        /// middle, and the column tree's context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.filterPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.toadTreeList1 = new Quest.Toad.TreeList.ToadTreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.xtraScrollableControl2 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.filterSummaryControl = new DevExpress.XtraEditors.PanelControl();
            this.filterLabel = new Quest.Toad.Controls.ToadLabel();
            this.summaryClose = new DevExpress.XtraEditors.SimpleButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.quickFilterButton = new DevExpress.XtraBars.BarButtonItem();
            this.barAdvancedFilterButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.displayItem = new DevExpress.XtraBars.BarButtonItem();
            this.barAggregateTypeGroupItem = new DevExpress.XtraBars.BarSubItem();
            this.barHeaderItem1 = new DevExpress.XtraBars.BarHeaderItem();
            this.calcFieldButton = new DevExpress.XtraBars.BarButtonItem();
            this.editCalcButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteCalcButton = new DevExpress.XtraBars.BarButtonItem();
            this.rollupButton = new DevExpress.XtraBars.BarButtonItem();
            this.editRollupButton = new DevExpress.XtraBars.BarButtonItem();
            this.columnAliasButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshButton = new DevExpress.XtraBars.BarButtonItem();
            this.SuspendLayout();
            //
            // barManager1
            //
            this.barManager1.Form = this;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barAggregateTypeGroupItem.Manager = this.barManager1;
            //
            // menu items
            //
            this.quickFilterButton.Caption = Global.GetString("Add to Filters");
            this.quickFilterButton.ItemClick += this.barButtonItem1_ItemClick;
            this.barAdvancedFilterButtonItem.Caption = Global.GetString("Display Properties");
            this.barAdvancedFilterButtonItem.ItemClick += this.barButtonItem1_ItemClick_1;
            this.displayItem.Caption = Global.GetString("Display");
            this.barAggregateTypeGroupItem.Caption = Global.GetString("Aggregate Type");
            this.barHeaderItem1.Caption = Global.GetString("Calculations");
            this.calcFieldButton.Caption = Global.GetString("Add Calculated Field");
            this.calcFieldButton.ItemClick += this.calcFieldButton_ItemClick;
            this.editCalcButton.Caption = Global.GetString("Edit Calculated Field");
            this.editCalcButton.ItemClick += this.editCalcButton_ItemClick;
            this.deleteCalcButton.Caption = Global.GetString("Delete Calculated Field");
            this.deleteCalcButton.ItemClick += this.deleteCalcButton_ItemClick;
            this.rollupButton.Caption = Global.GetString("Create Rollup");
            this.rollupButton.ItemClick += this.rollupButton_ItemClick;
            this.editRollupButton.Caption = Global.GetString("Edit Rollup");
            this.editRollupButton.ItemClick += this.editRollupButton_ItemClick;
            this.columnAliasButton.Caption = Global.GetString("Column Alias");
            this.columnAliasButton.ItemClick += this.ColumnAlias_Click;
            this.refreshButton.Caption = Global.GetString("Refresh");
            this.refreshButton.ItemClick += this.Refresh_Click;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                this.quickFilterButton, this.barAdvancedFilterButtonItem, this.displayItem, this.barAggregateTypeGroupItem,
                this.barHeaderItem1, this.calcFieldButton, this.editCalcButton, this.deleteCalcButton, this.rollupButton,
                this.editRollupButton, this.columnAliasButton, this.refreshButton });
            //
            // popupMenu1
            //
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.AddItems(new DevExpress.XtraBars.BarItem[] {
                this.quickFilterButton, this.barAdvancedFilterButtonItem, this.barAggregateTypeGroupItem, this.barHeaderItem1,
                this.calcFieldButton, this.editCalcButton, this.deleteCalcButton, this.rollupButton, this.editRollupButton,
                this.columnAliasButton, this.refreshButton });
            //
            // toadTreeList1
            //
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.FieldName = "Name";
            this.toadTreeList1.Columns.Add(this.treeListColumn1);
            this.toadTreeList1.Dock = DockStyle.Fill;
            this.toadTreeList1.Name = "toadTreeList1";
            this.toadTreeList1.AllowDrop = true;
            this.toadTreeList1.OptionsView.ShowColumns = false;
            this.toadTreeList1.AfterCheckNode += this.TreeList_AfterCheckNode;
            this.toadTreeList1.MouseUp += (sender, e) =>
            {
                if (e.Button != MouseButtons.Right) return;
                var args = new CancelEventArgs();
                this.popupMenu1_BeforePopup(this.popupMenu1, args);
                if (!args.Cancel) this.popupMenu1.ShowPopup(Control.MousePosition);
            };
            //
            // dockManager1 / dockPanel1 (columns) / filterPanel (filters)
            //
            this.dockPanel1.Text = Global.GetString("Columns");
            this.dockPanel1.Dock = DockStyle.Left;
            this.dockPanel1.Width = 220;
            this.dockPanel1_Container = this.dockPanel1.ControlContainer;
            this.dockPanel1_Container.Controls.Add(this.toadTreeList1);
            this.dockManager1.AddPanel(this.dockPanel1);
            this.navBarControl1.Dock = DockStyle.Fill;
            this.navBarControl1.Name = "navBarControl1";
            this.filterPanel.Text = Global.GetString("Filters");
            this.filterPanel.Dock = DockStyle.Right;
            this.filterPanel.Width = 220;
            this.filterPanel.ClosingPanel += this.filterPanel_ClosingPanel;
            this.dockPanel2_Container = this.filterPanel.ControlContainer;
            this.dockPanel2_Container.Controls.Add(this.navBarControl1);
            this.dockManager1.AddPanel(this.filterPanel);
            //
            // filter summary line above the grids
            //
            this.filterLabel.Dock = DockStyle.Fill;
            this.summaryClose.Dock = DockStyle.Right;
            this.summaryClose.Width = 24;
            this.summaryClose.Text = "x";
            this.summaryClose.Click += this.summaryClose_Click;
            this.filterSummaryControl.Dock = DockStyle.Top;
            this.filterSummaryControl.Height = 24;
            this.filterSummaryControl.Visible = false;
            this.filterSummaryControl.Controls.Add(this.filterLabel);
            this.filterSummaryControl.Controls.Add(this.summaryClose);
            //
            // xtraScrollableControl1: the grids' canvas (the grids find the viewer as their parent's parent)
            //
            this.xtraScrollableControl1.Dock = DockStyle.Fill;
            this.xtraScrollableControl1.AllowDrop = true;
            this.xtraScrollableControl1.AutoScroll = true;
            this.xtraScrollableControl2.Dock = DockStyle.Fill;
            this.panelControl2.Dock = DockStyle.Top;
            this.panelControl2.Height = 0;
            this.panelControl2.Controls.Add(this.xtraScrollableControl2);
            //
            // panelControl1: the filter drop area shown while there are no filters
            //
            this.panelControl1.Dock = DockStyle.Right;
            this.panelControl1.Width = 160;
            this.panelControl1.AllowDrop = true;
            this.panelControl1.DragEnter += this.toadGridControl1_DragEnter;
            this.panelControl1.DragOver += this.panelControl1_DragOver;
            this.panelControl1.DragLeave += this.panelControl1_DragLeave;
            this.panelControl1.DragDrop += this.filterPanel_DragDrop;
            //
            // ToadDimensionalBrowser
            //
            this.ClientSize = new Size(1000, 600);
            this.Controls.Add(this.xtraScrollableControl1);
            this.Controls.Add(this.filterSummaryControl);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.filterPanel);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Name = "ToadDimensionalBrowser";
            this.Text = Global.GetString("Dimensional Viewer");
            this.ResumeLayout(false);
        }
    }
}
