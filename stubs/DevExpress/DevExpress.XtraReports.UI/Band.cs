// Stand-in for DevExpress XtraReports (not served): a horizontal section of a report holding controls.
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    public abstract partial class Band : Component
    {
        protected Band()
        {
            Controls = new XRControlCollection();
        }

        public abstract BandKind BandKind { get; }
        public string Name { get; set; }
        public int Height { get; set; }
        public XRControlCollection Controls { get; private set; }
    }
}
