// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class DatabaseVersion
    {
        public DatabaseVersion(int major, int minor, int build) : this(major + "." + minor + "." + build) { }
    }
}
