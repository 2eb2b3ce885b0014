// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public static partial class TrlExtensions
    {
        /// <summary>The name shown for an object: its display name when it has one, else its name.</summary>
        public static string DisplayName(this ITrl trl)
        {
            var obj = trl as ITrlObject;
            return obj != null && !string.IsNullOrEmpty(obj.DisplayName) ? obj.DisplayName : trl.Name;
        }
    }
}
