// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        public event DevExpress.XtraEditors.Controls.ChangingEventHandler EditValueChanging;
        public CharacterCasing CharacterCasing { get; set; }
    }
}
