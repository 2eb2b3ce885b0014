// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Collections.Generic;

namespace DevExpress.XtraCharts
{
    public partial class SeriesCollection : List<Series>
    {
        /// <summary>The series with that name, or null.</summary>
        public Series this[string name] { get { return Find(s => s.Name == name); } }
    }
}
