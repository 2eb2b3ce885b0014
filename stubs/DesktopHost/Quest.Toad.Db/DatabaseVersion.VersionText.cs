// Stand-in for the desktop application host framework: the member the DorleRia DB2 scripter (047) calls.
namespace Quest.Toad.Db
{
    public partial class DatabaseVersion
    {
        /// <summary>The version as text ("11.5.8").</summary>
        public string Version { get { return Text; } }
    }
}
