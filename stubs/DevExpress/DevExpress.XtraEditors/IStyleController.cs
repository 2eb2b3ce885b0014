// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    /// <summary>Something that gives editors a shared look (a layout control).</summary>
    public interface IStyleController
    {
    }
}
