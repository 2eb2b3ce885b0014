// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Collections.Generic;

namespace DevExpress.XtraCharts
{
    /// <summary>One series of a chart: its name, view type and the data members its points are read from.</summary>
    public partial class Series
    {
        public Series() { }
        public Series(string name, ViewType viewType) { Name = name; ViewType = viewType; }

        public string Name { get; set; }
        public ViewType ViewType { get; set; }
        public object DataSource { get; set; }
    }
}
