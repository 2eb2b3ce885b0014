// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>Seconds a provider waits for a connection to open.</summary>
        public int ConnectionTimeout { get; set; } = 30;
    }
}
