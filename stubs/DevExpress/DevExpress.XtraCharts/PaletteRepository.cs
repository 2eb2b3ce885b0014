// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Collections.Generic;
namespace DevExpress.XtraCharts
{
    /// <summary>The palettes a chart knows, by name.</summary>
    public class PaletteRepository : Dictionary<string, Palette>
    {
        public new void Add(string name, Palette palette) { this[name] = palette; }
    }
}
