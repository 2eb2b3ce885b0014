// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>How a text editor is laid out.</summary>
    public partial class TextEditViewInfo { }
}
