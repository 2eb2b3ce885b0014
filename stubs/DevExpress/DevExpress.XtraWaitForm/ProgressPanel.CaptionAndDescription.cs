// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.Utils;

namespace DevExpress.XtraWaitForm
{
    public partial class ProgressPanel
    {
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject AppearanceCaption { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject AppearanceDescription { get; } = new DevExpress.Utils.AppearanceObject();
        /// <summary>
        /// This stub draws neither text, unlike DevExpress, which shows both.
        /// </summary>
        public string Caption { get; set; } = "Please Wait";
        public string Description { get; set; } = "Loading ...";
    }
}
