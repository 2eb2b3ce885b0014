// Stand-in for DevExpress XtraReports (not served): a report's styles, found by name.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControlStyleSheet : Collection<XRControlStyle>
    {
        public void AddRange(XRControlStyle[] styles)
        {
            foreach (XRControlStyle style in styles)
                Add(style);
        }

        public XRControlStyle this[string name]
        {
            get
            {
                foreach (XRControlStyle s in this)
                    if (s.Name == name)
                        return s;
                return null;
            }
        }
    }
}
