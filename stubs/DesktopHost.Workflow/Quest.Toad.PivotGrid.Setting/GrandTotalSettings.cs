// Stand-in for the desktop host's pivot grid: the captions of the grand-total column and row.
namespace Quest.Toad.PivotGrid.Setting
{
    public class GrandTotalSettings
    {
        public string ColumnCaption { get; set; } = "Grand Total";
        public string RowCaption { get; set; } = "Grand Total";
    }
}
