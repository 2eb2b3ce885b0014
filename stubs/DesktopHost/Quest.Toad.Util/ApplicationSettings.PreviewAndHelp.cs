// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>Show an editor's script before it is run.</summary>
        public bool AlwaysPreviewScript { get; set; }
        /// <summary>Show help inside the application rather than in the browser.</summary>
        public bool InternalHelp { get; set; }
    }
}
