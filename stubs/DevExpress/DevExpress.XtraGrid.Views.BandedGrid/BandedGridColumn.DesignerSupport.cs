// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public partial class BandedGridColumn
    {
        /// <summary>A column made in a designer, before it is added to a view.</summary>
        public BandedGridColumn() { Visible = true; }
    }

    public partial class BandedGridColumnCollection
    {
        private readonly System.Collections.Generic.List<BandedGridColumn> added = new System.Collections.Generic.List<BandedGridColumn>();
        /// <summary>
        /// Adds designer-made columns to the view (as plain columns of its grid): the columns themselves, so the field names,
        /// captions and editors the designer sets after this are the ones the grid shows.
        /// </summary>
        public void AddRange(BandedGridColumn[] columns)
        {
            foreach (var c in columns)
            {
                added.Add(c);
                view.BaseColumns.Add(c);
            }
        }
    }

    public partial class GridBand
    {
        /// <summary>The columns shown under the band.</summary>
        public System.Collections.Generic.List<BandedGridColumn> Columns { get; } = new System.Collections.Generic.List<BandedGridColumn>();
    }
}
