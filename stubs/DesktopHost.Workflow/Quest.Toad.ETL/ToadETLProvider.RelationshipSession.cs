// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.ETL
{
    public partial class ToadETLProvider
    {
        /// <summary>Readies the session a relationship profile runs on (nothing by default; providers switch database etc.).</summary>
        protected virtual void PrepareConnectionForRelationship(Connection connection, IDbConnection dbConn, TrlRelation relation) { }
    }
}
