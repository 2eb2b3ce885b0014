// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class GroupControl
    {
        /// <summary>Side of the group the caption is drawn on.</summary>
        public DevExpress.Utils.Locations CaptionLocation { get; set; }
    }
}
