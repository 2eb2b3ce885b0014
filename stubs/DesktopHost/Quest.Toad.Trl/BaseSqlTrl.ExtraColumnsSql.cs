// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class BaseSqlTrl : ITrlList
    {
        /// <summary>Extra columns a node's list query adds (SQL select-list text); none by default.</summary>
        protected virtual string GetExtraColumns() { return null; }
    }
}
