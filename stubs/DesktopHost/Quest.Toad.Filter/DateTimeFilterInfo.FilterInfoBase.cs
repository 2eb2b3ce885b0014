// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    /// <summary>A column condition is a filter (the plug-ins keep and clone it as one).</summary>
    public partial class DateTimeFilterInfo : FilterInfo
    {
    }
}
