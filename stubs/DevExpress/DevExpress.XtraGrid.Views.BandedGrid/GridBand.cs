// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A header over a group of columns.</summary>
    public partial class GridBand
    {
        public GridBand() { AppearanceHeader = new AppearanceObject(); Children = new GridBandCollection(); Visible = true; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public AppearanceObject AppearanceHeader { get; private set; }
        public GridBandCollection Children { get; private set; }
    }

    public partial class GridBandCollection : List<GridBand>
    {
        public GridBand AddBand(string caption) { var b = new GridBand { Caption = caption, VisibleIndex = Count }; Add(b); return b; }
        public void AddRange(GridBand[] bands) { base.AddRange(bands); }
    }
}
