// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>Seconds a command may run.</summary>
        public int CommandTimeout { get; set; } = 0;

        /// <summary>Whether output messages name the connection they came from.</summary>
        public bool OutputShowConnection { get; set; } = true;
    }
}
