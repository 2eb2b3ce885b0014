// Stand-in for DevExpress XtraEditors (not served): the editors a control keeps for its cells.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
                Add(item);
        }
    }
}
