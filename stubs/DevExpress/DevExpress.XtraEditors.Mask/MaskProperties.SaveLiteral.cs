// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Mask
{
    public partial class MaskProperties
    {
        /// <summary>Whether the mask's literal characters are kept in the value.</summary>
        public bool SaveLiteral { get; set; } = true;
    }
}
