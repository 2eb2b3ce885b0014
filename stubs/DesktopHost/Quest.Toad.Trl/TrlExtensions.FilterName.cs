// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public static partial class TrlExtensions
    {
        /// <summary>The name a filter matches the node by (ITrlObject.FilterName; else its name).</summary>
        public static string FilterName(this ITrl trl)
        {
            ITrlObject obj = trl as ITrlObject;
            return obj != null ? obj.FilterName : trl.Name;
        }
    }
}
