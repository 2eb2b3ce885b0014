// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A table view whose column headers are grouped under bands (the bands are kept; columns show as in a grid).</summary>
    public partial class BandedGridView : GridView, ISupportInitialize
    {
        private readonly Dictionary<string, GridBand> owners = new Dictionary<string, GridBand>();

        public BandedGridView() { Bands = new GridBandCollection(); Columns = new BandedGridColumnCollection(this); }

        public GridBandCollection Bands { get; private set; }

        public new BandedGridColumnCollection Columns { get; private set; }

        internal GridBand GetOwnerBand(string fieldName) { GridBand b; return owners.TryGetValue(fieldName, out b) ? b : null; }
        internal void SetOwnerBand(string fieldName, GridBand band) { owners[fieldName] = band; }
        internal GridColumnCollection BaseColumns { get { return base.Columns; } }

        void ISupportInitialize.BeginInit() { }

        /// <summary>The designer's columns are set up (their field names, captions and editors): the grid shows them.</summary>
        void ISupportInitialize.EndInit() { if (GridControl != null) GridControl.ApplyColumns(); }
    }

    /// <summary>The view's columns by field name, with the band each belongs to.</summary>
    public partial class BandedGridColumnCollection
    {
        private readonly BandedGridView view;
        internal BandedGridColumnCollection(BandedGridView view) { this.view = view; }

        public BandedGridColumn this[string fieldName] { get { return new BandedGridColumn(view, fieldName); } }
        public int Count { get { return view.BaseColumns.Count; } }
    }

    public partial class BandedGridColumn
    {
        private readonly BandedGridView view;
        internal BandedGridColumn(BandedGridView view, string fieldName) { this.view = view; FieldName = fieldName; }
        public GridBand OwnerBand { get { return view.GetOwnerBand(FieldName); } set { view.SetOwnerBand(FieldName, value); } }
    }
}
