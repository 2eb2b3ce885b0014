// Stand-in for DevExpress XtraGrid (not served): what a header cell of a grid stands for.
namespace DevExpress.XtraGrid.Drawing
{
    public enum GridColumnInfoType { Column, Indicator, EmptyColumn, BehindColumn }
}
