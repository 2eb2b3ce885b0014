// Stand-in for DevExpress (not served): only the members the parts call.
using System.Collections.ObjectModel;

namespace DevExpress.XtraCharts
{
    /// <summary>A named list of colours a chart gives its series, in order.</summary>
    public class Palette : Collection<PaletteEntry>
    {
        public Palette(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
