// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    /// <summary>Whether a filter is the user's (Variable) or one a list always applies (Constant).</summary>
    public enum FilterCriteriaType
    {
        Variable,
        Constant,
        // Oracle part (052):
        RegularExpressions }
}
