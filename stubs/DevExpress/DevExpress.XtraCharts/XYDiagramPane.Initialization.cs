// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
    /// <summary>Designer code brackets its set-up with BeginInit/EndInit; nothing is deferred here.</summary>
    public partial class XYDiagramPane : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
