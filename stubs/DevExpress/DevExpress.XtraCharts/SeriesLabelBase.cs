// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    /// <summary>The labels a series shows by its points.</summary>
    public partial class SeriesLabelBase
    {
        public DefaultBoolean LineVisibility { get; set; }
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
        public string TextPattern { get; set; }
    }
}
