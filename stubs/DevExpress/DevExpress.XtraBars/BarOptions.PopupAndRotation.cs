// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarOptions
    {
        public BarAutoPopupMode AutoPopupMode { get; set; }
        /// <summary>Whether the bar's item captions turn when the bar is docked vertically.</summary>
        public bool RotateWhenVertical { get; set; } = true;
    }
}
