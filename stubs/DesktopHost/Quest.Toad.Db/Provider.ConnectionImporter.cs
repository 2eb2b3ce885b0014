// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Db
{
    public abstract partial class Provider
    {
        /// <summary>The importer CreateImporter made last.</summary>
        protected ConnectionImporter connectionImporter;

        /// <summary>Whether new connections of this provider commit each statement.</summary>
        public virtual bool DefaultAutoCommit
        {
            get { return true; }
        }

        /// <summary>The importer of this provider's connections saved by another tool; null when none.</summary>
        public virtual ConnectionImporter CreateImporter(ConnectMediator connOptions)
        {
            return null;
        }
    }
}
