// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class TrlParser
    {
        public static string GetScheme(string trl)
        {
            if (string.IsNullOrEmpty(trl)) return string.Empty;
            int i = trl.IndexOf("://", System.StringComparison.Ordinal);
            return i < 0 ? string.Empty : trl.Substring(0, i);
        }
    }
}
