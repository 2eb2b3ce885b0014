// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>A row of a vertical grid: a caption, an editor, a value and child rows.</summary>
    public abstract partial class BaseRow
    {
        protected BaseRow() { Properties = new RowProperties(); ChildRows = new VGridRowsCollection(); Visible = true; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; }
        public RowProperties Properties { get; private set; }
        public VGridRowsCollection ChildRows { get; private set; }
    }

    public partial class VGridRowsCollection : List<BaseRow>
    {
        public void AddRange(BaseRow[] rows) { base.AddRange(rows); }
    }
}
