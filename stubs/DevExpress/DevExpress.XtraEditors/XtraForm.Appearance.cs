// Stand-in for DevExpress XtraEditors (not served): a form's appearance.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public partial class XtraForm
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
