// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemImageComboBox
    {
        public bool CycleOnDblClick { get; set; } = true;
        public HorzAlignment GlyphAlignment { get; set; }
    }
}
