// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTab
{
    public partial class XtraTabControl
    {
        /// <summary>Holds layout while pages are changed.</summary>
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
    }
}
