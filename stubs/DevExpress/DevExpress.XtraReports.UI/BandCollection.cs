// Stand-in for DevExpress XtraReports (not served): a report's bands, found by kind.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class BandCollection : Collection<Band>
    {
        public void AddRange(Band[] bands)
        {
            foreach (Band band in bands)
                Add(band);
        }

        public Band this[BandKind kind]
        {
            get
            {
                foreach (Band band in this)
                    if (band.BandKind == kind)
                        return band;
                return null;
            }
        }
    }
}
