// Stand-in for DevExpress XtraBars (not served): only the members the parts call.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    /// <summary>Designer code brackets its set-up with BeginInit/EndInit; nothing is deferred here.</summary>
    public partial class PopupControlContainer : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
