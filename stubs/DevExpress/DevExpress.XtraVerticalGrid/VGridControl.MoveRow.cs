// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public partial class VGridControl
    {
        /// <summary>
        /// Moves a row: into a category row given as the destination (as its last child), next to
        /// another destination row (before or after it), or to the end of the top level when no
        /// destination is given.
        /// </summary>
        public void MoveRow(BaseRow source, BaseRow dest, bool before)
        {
            if (source == null || source == dest)
                return;
            RemoveFrom(Rows, source);
            if (dest == null)
            {
                Rows.Add(source);
                return;
            }
            if (dest is CategoryRow)
            {
                dest.ChildRows.Add(source);
            }
            else
            {
                List<BaseRow> container = FindContainer(Rows, dest) ?? Rows;
                int index = container.IndexOf(dest);
                container.Insert(index < 0 ? container.Count : (before ? index : index + 1), source);
            }
            RefreshRows();
        }

        private static bool RemoveFrom(List<BaseRow> rows, BaseRow row)
        {
            if (rows.Remove(row))
                return true;
            foreach (BaseRow parent in rows)
                if (RemoveFrom(parent.ChildRows, row))
                    return true;
            return false;
        }

        private static List<BaseRow> FindContainer(List<BaseRow> rows, BaseRow row)
        {
            if (rows.Contains(row))
                return rows;
            foreach (BaseRow parent in rows)
            {
                List<BaseRow> found = FindContainer(parent.ChildRows, row);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
