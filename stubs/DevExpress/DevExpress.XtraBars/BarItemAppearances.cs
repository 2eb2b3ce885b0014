// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public partial class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }
}
