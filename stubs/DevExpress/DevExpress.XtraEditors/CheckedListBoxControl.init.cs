// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;

namespace DevExpress.XtraEditors
{
    /// <summary>Designer code brackets its settings with BeginInit/EndInit; nothing to defer here.</summary>
    public partial class CheckedListBoxControl : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
