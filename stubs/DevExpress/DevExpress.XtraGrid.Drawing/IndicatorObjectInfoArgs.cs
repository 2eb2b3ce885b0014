// Stand-in for DevExpress (not served): only the members the parts call.
using DevExpress.Utils.Drawing;
namespace DevExpress.XtraGrid.Drawing
{
    /// <summary>What a row indicator cell shows.</summary>
    public class IndicatorObjectInfoArgs : ObjectInfoArgs
    {
        public string DisplayText { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool IsRowIndicator { get; set; } = true;
    }
}
