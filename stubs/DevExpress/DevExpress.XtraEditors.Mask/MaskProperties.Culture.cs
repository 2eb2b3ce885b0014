// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Globalization;

namespace DevExpress.XtraEditors.Mask
{
    public partial class MaskProperties
    {
        /// <summary>Culture the mask formats and parses dates and numbers in.</summary>
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
    }
}
