// Stand-in for DevExpress XtraEditors (not served): the columns of a look-up editor's drop-down.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public partial class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns)
        {
            foreach (LookUpColumnInfo c in columns)
                Add(c);
        }
    }
}
