// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public abstract partial class TrlExtraColumn
    {
        /// <summary>The column's select-list SQL, or null when it is not read by SQL.</summary>
        public virtual string GetSqlColumn() { return null; }
    }
}
