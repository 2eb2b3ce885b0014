// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        /// <summary>The controller whose look this editor takes.</summary>
        public IStyleController StyleController { get; set; }
    }
}
