// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.CodeInsight
{
    /// <summary>The user's code completion settings.</summary>
    public class InsightSettings
    {
        public enum SortEnum { None, Alphabetical, ByType }

        public static InsightSettings Instance { get; } = new InsightSettings();

        public SortEnum Sorting { get; set; } = SortEnum.Alphabetical;
    }
}
