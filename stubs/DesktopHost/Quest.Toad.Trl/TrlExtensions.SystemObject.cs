// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public static partial class TrlExtensions
    {
        /// <summary>Whether the node is a system object (ITrlObject.SystemObject; false for other nodes).</summary>
        public static bool SystemObject(this ITrl trl)
        {
            ITrlObject obj = trl as ITrlObject;
            return obj != null && obj.SystemObject;
        }
    }
}
