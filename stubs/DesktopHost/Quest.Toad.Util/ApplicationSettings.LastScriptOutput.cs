// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>Where generated scripts went last ("editor", "clipboard", "file").</summary>
        public string LastScriptOutput { get; set; }
    }
}
