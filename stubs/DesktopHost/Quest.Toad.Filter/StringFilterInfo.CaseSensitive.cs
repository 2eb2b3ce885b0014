// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    public partial class StringFilterInfo : FilterInfo
    {
        /// <summary>Whether the condition compares the text case-sensitively.</summary>
        public bool CaseSensitive { get; set; }
    }
}
