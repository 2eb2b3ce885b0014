// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class Bar
    {
        public Bar(BarManager manager) : this(manager, string.Empty) { }

        /// <summary>Where the bar may be docked.</summary>
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
    }
}
