// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class BaseView
    {
        public virtual object GetRow(int rowHandle) { return null; }
        public virtual void SaveLayoutToXml(string xmlFile) { System.IO.File.WriteAllText(xmlFile, "<XtraSerializer version=\"1.0\" application=\"View\" />"); }
        public virtual void RestoreLayoutFromXml(string xmlFile) { }
    }
}
