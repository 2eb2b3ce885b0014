// Own code: a grid control that can create the aligning grid view.
using DevExpress.XtraGrid.Registrator;

namespace DevExpress.XtraGrid
{
    public class AligningGridControl : GridControl
    {
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new AligningGridInfoRegistrator());
        }
    }
}
