// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.XtraEditors.Filtering;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public partial class FilterControl
    {
        public object SourceControl { get; set; }
        public BaseEdit ActiveEditor { get { return null; } }
        public FilterColumnCollection FilterColumns { get; } = new FilterColumnCollection();
        public string FilterString { get { return Text; } set { Text = value; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
