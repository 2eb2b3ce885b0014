// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>The dependency map of this kind of database; none by default.</summary>
        public virtual Quest.Toad.DatabaseMap.ViewModel.DBMap GetDatabaseMapInstance() { return null; }
    }
}
