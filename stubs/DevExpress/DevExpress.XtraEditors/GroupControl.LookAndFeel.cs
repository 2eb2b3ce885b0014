// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public partial class GroupControl
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
