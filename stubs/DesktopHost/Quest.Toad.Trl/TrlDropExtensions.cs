// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Reflection;

namespace Quest.Toad.Trl
{
    /// <summary>Drop helpers for nodes whose own class may list further objects the drop takes with it.</summary>
    public static partial class TrlDropExtensions
    {
        /// <summary>The other nodes dropped with this one (the node's own GetDropExtraTrls when it has one), else none.</summary>
        public static ITrl[] GetDropExtraTrls(this ITrlDrop drop, object options)
        {
            MethodInfo m = drop == null ? null : drop.GetType().GetMethod("GetDropExtraTrls", new[] { typeof(object) });
            return m == null ? null : (ITrl[])m.Invoke(drop, new[] { options });
        }
    }
}
