// Stand-in for DevExpress XtraVerticalGrid (not served): the editors of a multi-editor row.
using System.Collections.ObjectModel;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public partial class MultiEditorRowPropertiesCollection : Collection<MultiEditorRowProperties>
    {
        public void AddRange(MultiEditorRowProperties[] properties)
        {
            foreach (MultiEditorRowProperties p in properties)
                Add(p);
        }
    }
}
