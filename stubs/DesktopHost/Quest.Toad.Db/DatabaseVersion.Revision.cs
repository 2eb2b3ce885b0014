// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class DatabaseVersion
    {
        /// <summary>The fourth number of the version (fix pack / modification level); 0 when absent.</summary>
        public int Revision { get { return _parts.Length > 3 ? _parts[3] : 0; } }
    }
}
