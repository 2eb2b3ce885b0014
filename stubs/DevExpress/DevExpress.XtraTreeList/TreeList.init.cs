// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;

namespace DevExpress.XtraTreeList
{
    /// <summary>Designer code brackets its settings with BeginInit/EndInit; nothing to defer here.</summary>
    public partial class TreeList : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
