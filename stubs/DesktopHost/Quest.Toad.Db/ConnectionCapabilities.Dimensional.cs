// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ConnectionCapabilities
    {
        /// <summary>The connection's objects are dimensional (cubes, measures).</summary>
        public bool Dimensional { get; set; }
    }
}
