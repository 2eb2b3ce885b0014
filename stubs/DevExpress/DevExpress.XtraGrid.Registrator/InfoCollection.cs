// Stand-in for DevExpress XtraGrid (not served): the kinds of view a grid control can create, by name.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Registrator
{
    public partial class InfoCollection : Collection<BaseInfoRegistrator>
    {
    }
}
