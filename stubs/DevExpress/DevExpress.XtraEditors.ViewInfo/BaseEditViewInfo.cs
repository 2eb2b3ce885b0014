// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>What an editor shows, as last laid out.</summary>
    public partial class BaseEditViewInfo
    {
        public string DisplayText { get; set; }
    }
}
