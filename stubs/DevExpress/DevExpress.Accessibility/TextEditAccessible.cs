// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Accessibility
{
    /// <summary>The accessibility object of a text editor.</summary>
    public partial class TextEditAccessible { }
}
