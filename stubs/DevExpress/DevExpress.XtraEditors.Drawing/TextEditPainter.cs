// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>Draws a text editor in a grid cell.</summary>
    public partial class TextEditPainter { }
}
