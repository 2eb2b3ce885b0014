// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a range track bar (a pair of thumbs choosing a minimum and a maximum).</summary>
    public class RepositoryItemRangeTrackBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int TickFrequency { get; set; } = 1;
        public bool AllowFocused { get; set; } = true;
    }
}
