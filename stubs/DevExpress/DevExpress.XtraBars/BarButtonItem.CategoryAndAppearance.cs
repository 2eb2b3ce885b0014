// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System;

namespace DevExpress.XtraBars
{
    public partial class BarButtonItem
    {
        public Guid CategoryGuid { get; set; }
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
    }
}
