// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarOptions
    {
        /// <summary>Whether the user may remove the bar while customizing.</summary>
        public bool AllowDelete { get; set; } = true;
    }
}
