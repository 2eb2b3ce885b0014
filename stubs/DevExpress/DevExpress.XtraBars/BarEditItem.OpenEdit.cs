// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarEditItem
    {
        /// <summary>Whether a click on the item opens its editor for input.</summary>
        public bool CanOpenEdit { get; set; } = true;
    }
}
