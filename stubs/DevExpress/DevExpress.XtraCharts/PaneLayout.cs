// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Collections.Generic;
namespace DevExpress.XtraCharts
{
    /// <summary>How a diagram's panes share its width and height.</summary>
    public class PaneLayout
    {
        public List<LayoutDefinition> ColumnDefinitions { get; } = new List<LayoutDefinition>();
        public List<LayoutDefinition> RowDefinitions { get; } = new List<LayoutDefinition>();
    }
}
