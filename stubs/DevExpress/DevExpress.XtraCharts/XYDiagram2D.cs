// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Collections.Generic;
namespace DevExpress.XtraCharts
{
    /// <summary>A 2D diagram with axes.</summary>
    public abstract class XYDiagram2D : Diagram
    {
        protected abstract Axis PrimaryAxisY { get; }
        protected abstract IEnumerable<Axis> SecondaryAxesYList { get; }
        /// <summary>The primary Y axis followed by the secondary ones.</summary>
        public List<Axis2D> GetAllAxesY()
        {
            var axes = new List<Axis2D> { PrimaryAxisY };
            axes.AddRange(SecondaryAxesYList);
            return axes;
        }
    }
}
