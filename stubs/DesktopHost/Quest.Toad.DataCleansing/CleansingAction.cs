// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DataCleansing
{
    /// <summary>One cleansing rule of a (legacy) data cleansing project and what it did.</summary>
    public class CleansingAction
    {
        public string Description { get; set; }
        public string ApplySummary { get; set; }
        public long RowsProcessed { get; set; }
    }
}
