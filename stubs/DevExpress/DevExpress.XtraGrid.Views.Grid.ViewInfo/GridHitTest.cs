// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Row, RowCell, Column, ColumnButton, GroupPanel, Footer, RowFooter, RowIndicator, EmptyRow,
        // Oracle part (052):
        CellButton }
}
