// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        /// <summary>The editor's inner text box (its mask is the properties' mask).</summary>
        protected MaskBox MaskBox { get { return _maskBox ?? (_maskBox = new MaskBox(Properties.Mask)); } }
        private MaskBox _maskBox;
    }
}
