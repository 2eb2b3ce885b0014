// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    /// <summary>The features the program's edition includes.</summary>
    public partial class ToadOptions
    {
        /// <summary>Whether the edition is Toad for SQL Server Xpert (schema compare with several targets).</summary>
        public bool SqlServerXpertTunig { get; private set; }
    }
}
