/*
 * Shows the detail rows of a set of fact columns in a small dialog. The constructor builds a
 * resizable grid tied to the browser, pins it in place, and loads copies of the given columns with
 * aggregation switched off, so the grid shows raw rows instead of totals. Callers then reach the
 * grid and its workbook through properties.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Toad.Gui;

namespace Quest.Toad.DimensionalBrowser.UserControls {
    /// <summary>
    /// Window that shows the detail rows of the given columns in a grid.
    /// </summary>
    public partial class DetailGrid : BaseForm {
        public DetailGrid(IList<FactColumn> factColumns, ToadDimensionalBrowser toadDimensionalBrowser) {
            // The grid must exist before InitializeComponent, which adds gridControl1 to Controls;
            // if it were created afterwards, it would never be placed on the form.
            this.gridControl1 = new ResizeableToadGridControl(toadDimensionalBrowser);
            this.InitializeComponent();
            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.Location = new Point(0, 0);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new Size(590, 261);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.CanMove = false;
            this.gridControl1.IsDetailGrid = true;
            this.gridControl1.Grid.ColumnAutoWidth = false;
            // The as cast means quick-hide is disabled only when the grid's view is a GridView;
            // other view types keep their defaults.
            GridView gridView = this.gridControl1.Grid.GridView as GridView;
            if (gridView != null) {
                gridView.OptionsCustomization.AllowQuickHideColumns = false;
            }
            this.FactColumns = factColumns;
        }

        /// <summary>
        /// Replaces the grid columns with copies of the given columns without aggregation.
        /// </summary>
        private IList<FactColumn> FactColumns {
            set {
                this.gridControl1.DisplayColumns.Clear();
                foreach (FactColumn column in value) {
                    // Working on clones leaves the caller's columns and their Aggregate setting
                    // untouched, and clearing first means a repeated assignment replaces the
                    // columns instead of adding to them.
                    FactColumn detailColumn = (FactColumn)column.Clone();
                    detailColumn.Aggregate = AggregateType.None;
                    this.gridControl1.AddColumn(detailColumn, true);
                }
            }
        }

        public ResizeableToadGridControl Grid {
            get {
                return this.gridControl1;
            }
            set {
                this.gridControl1 = value;
            }
        }

        public Workbook WorkBook {
            get {
                return this.gridControl1.Workbook;
            }
            set {
                this.gridControl1.Workbook = value;
            }
        }
    }
}
