// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    public abstract partial class DBMapCore
    {
        /// <summary>The object type label the map shows for a node (its parser type).</summary>
        public virtual string GetTrlObjectType(ITrl trl) { return trl == null || trl.Parser == null ? null : trl.Parser.Type; }
    }
}
