// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    /// <summary>The text box inside an editor, with its input mask.</summary>
    public partial class MaskBox
    {
        internal MaskBox(DevExpress.XtraEditors.Mask.MaskProperties mask) { Mask = mask; }
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; private set; }
    }
}
