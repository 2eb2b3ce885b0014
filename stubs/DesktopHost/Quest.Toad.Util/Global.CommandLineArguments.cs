// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>The program's /name=value arguments (null for one not given).</summary>
        public static System.Collections.Specialized.StringDictionary CommandLineArguments { get; } = new System.Collections.Specialized.StringDictionary();
    }
}
