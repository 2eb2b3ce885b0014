// Stand-in for DevExpress XtraGrid (not served): when a cell shows its editor's buttons.
namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
}
