// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        public bool EnterMoveNextControl { get; set; }
        public DevExpress.Utils.SuperToolTip SuperTip { get; set; } = new DevExpress.Utils.SuperToolTip();
    }
}
