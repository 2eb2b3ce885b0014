// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Mask
{
    public partial class MaskProperties
    {
        public char PlaceHolder { get; set; } = '_';
    }
}
