// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        /// <summary>How cell values are formatted.</summary>
        public FormatInfo Format { get; } = new FormatInfo();
        /// <summary>Look of the column's cells.</summary>
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
    }
}
