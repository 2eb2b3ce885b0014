// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Columns
{
    public static class TreeListColumnListExtensions
    {
        /// <summary>Adds a new column to a tree's columns and returns it.</summary>
        public static TreeListColumn Add(this List<TreeListColumn> columns)
        {
            var c = new TreeListColumn { VisibleIndex = columns.Count, AbsoluteIndex = columns.Count };
            columns.Add(c);
            return c;
        }
    }
}
