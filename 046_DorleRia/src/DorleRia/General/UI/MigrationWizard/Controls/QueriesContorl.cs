/*
 * Shows queries in a grid and hands loading, checking and the exposed lists to a QuerieHolder
 * built over that grid. The constructor must run InitializeComponent before MyInit, because the
 * holder receives gridControl1, which exists only after the designer code runs. Grid handlers
 * shade rows that a hidden Gray column flags and add select-all and deselect-all items to the
 * Active column's header menu.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DorleRia.General.UI.Properties;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.MigrationWizard.Controls
{
    public class QueriesContorl : UserControl
    {
        private QuerieHolder t_tempQueryHolder;
        
        public QueriesContorl()
        {
            InitializeComponent();
            MyInit();
        }

        private void MyInit()
        {
            t_tempQueryHolder = new QuerieHolder(gridControl1);
        }

        public void InsertQuirieList(IList UDB, IList ZOS)
        {
            t_tempQueryHolder.InsertQuirieList(UDB, ZOS);
        }

        public void SetChecks(IList UDB, IList ZOS)
        {
            t_tempQueryHolder.SetChecks(UDB, ZOS);
        }        

        /// <summary>
        /// These properties forward to the holder, so their values are read and stored there rather
        /// than in this control.
        /// </summary>
        public IList UDB { get { return t_tempQueryHolder.UDB; } }
        public IList ZOS { get { return t_tempQueryHolder.ZOS; } }
        public DBInd DataBase { get { return t_tempQueryHolder.DataBaseIndex; } set { t_tempQueryHolder.DataBaseIndex = value; } }
        public ICNSVersion VersionServer { get { return t_tempQueryHolder.VersionServer; } set { t_tempQueryHolder.VersionServer = value; } }

        /// <summary>
        /// Runs for every painted cell. On the focused row only the focused column passes this
        /// check; on other rows every column does. Name, Version and Active cells turn silver when
        /// Gray holds true, and a non-bool Gray value leaves the default colour.
        /// </summary>
        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.RowHandle != gridView1.FocusedRowHandle
                || e.Column.AbsoluteIndex == gridView1.FocusedColumn.AbsoluteIndex)
            {
                if (e.Column.FieldName == "Version" || e.Column.FieldName == "Name" || e.Column.FieldName == "Active")
                {
                    if (gridView1.GetRowCellValue( e.RowHandle, gridColumn7) is bool )
                        if ((bool)gridView1.GetRowCellValue(e.RowHandle, gridColumn7))
                        {
                            e.Appearance.BackColor = Color.Silver;
                        }
                }
            }        
        }

        /// <summary>
        /// Only for the Active column header, the existing first item is marked to start a group.
        /// The two new items go to positions 0 and 1, so they sit above it with a separator, and
        /// each carries the column caption as its Tag.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.HitInfo.InColumn)
                if (e.HitInfo.Column == gridColumn3)
                {
                    ((DXSubMenuItem)e.Menu).Items[0].BeginGroup = true;

                    DXMenuItem itemSa = new DXMenuItem(Resources.sSelectAll, new EventHandler(gvContextMenuClick),
                                                       Resources.chek.ToBitmap());
                    DXMenuItem itemDSA = new DXMenuItem(Resources.sDeselectAll, new EventHandler(gvContextMenuClick),
                                                        Resources.unchek.ToBitmap());
                    DXMenuItem t = itemSa;
                    string field = e.HitInfo.Column.Caption;
                    itemDSA.Tag = field;
                    t.Tag = field;
                    ((DXSubMenuItem)e.Menu).Items.Insert(0, itemSa);
                    ((DXSubMenuItem)e.Menu).Items.Insert(1, itemDSA);
                }
        }

        /// <summary>
        /// A caption equal to the select-all text sets true; any other caption sets false. Indexes
        /// 0 to DataRowCount-1 serve as row handles. Only a Tag of "Active" writes, to index 2 of
        /// each underlying DataRow and only where the value differs, and the refresh shows the
        /// change.
        /// </summary>
        private void gvContextMenuClick(object sender, EventArgs e)
        {
            bool checkState = ((DXMenuItem) sender).Caption == Resources.sSelectAll;
            for (int i = 0; i < gridView1.DataRowCount; i++)
            {
                DataRowView rw = (DataRowView) gridView1.GetRow(i);
                if (rw != null && gridView1.IsDataRow(i))
                {
                    string s = (string) ((DXMenuItem) sender).Tag;
                    if (s == "Active")
                        if ((bool) rw.Row[2] != checkState)
                            rw.Row[2] = checkState;
                }
            }
            gridControl1.RefreshDataSource();
        }

        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.Details = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Details)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(563, 452);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.bandedGridView1,
            this.Details});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn7,
            this.gridColumn8});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsDetail.AllowZoomDetail = false;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsView.ShowGroupedColumns = true;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Query";
            this.gridColumn1.FieldName = "Name";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 300;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn2.Caption = "Version";
            this.gridColumn2.FieldName = "Version";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 2;
            this.gridColumn2.Width = 72;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Active";
            this.gridColumn3.FieldName = "Active";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 3;
            this.gridColumn3.Width = 77;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "gridColumn7";
            this.gridColumn7.FieldName = "Gray";
            this.gridColumn7.Name = "gridColumn7";
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "Level";
            this.gridColumn8.FieldName = "Level";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 1;
            this.gridColumn8.Width = 93;
            // 
            // bandedGridView1
            // 
            this.bandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.bandedGridView1.GridControl = this.gridControl1;
            this.bandedGridView1.Name = "bandedGridView1";
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            // 
            // Details
            // 
            this.Details.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6});
            gridLevelNode1.LevelTemplate = this.Details;
            gridLevelNode1.RelationName = "Details";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
            this.Details.GridControl = this.gridControl1;
            this.Details.Name = "Details";
            this.Details.OptionsBehavior.Editable = false;
            this.Details.OptionsCustomization.AllowColumnMoving = false;
            this.Details.OptionsCustomization.AllowColumnResizing = false;
            this.Details.OptionsDetail.ShowDetailTabs = false;
            this.Details.OptionsView.ColumnAutoWidth = false;
            this.Details.OptionsView.ShowColumnHeaders = false;
            this.Details.OptionsView.ShowDetailButtons = false;
            this.Details.OptionsView.ShowGroupPanel = false;
            this.Details.OptionsView.ShowIndicator = false;
            this.Details.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "Objects";
            this.gridColumn4.FieldName = "Objects";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowSize = false;
            this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 0;
            this.gridColumn4.Width = 200;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "ID";
            this.gridColumn5.FieldName = "IDS";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.AllowSize = false;
            this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "PID";
            this.gridColumn6.FieldName = "PIDS";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.AllowSize = false;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // QueriesContorl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gridControl1);
            this.Name = "QueriesContorl";
            this.Size = new System.Drawing.Size(563, 452);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Details)).EndInit();
            this.ResumeLayout(false);

        }

        #region GridControl

        private GridView gridView1;
        private GridControl gridControl1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn1;
        private GridColumn gridColumn3;
        /// <summary>
        /// Bound to Gray and never made visible; only gridView1_RowCellStyle reads it.
        /// </summary>
        private GridColumn gridColumn7;
        private BandedGridView bandedGridView1;
        private GridBand gridBand1;
        private GridView Details;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        private GridColumn gridColumn8;

        #endregion
    }
}
