// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Xml.Linq;
using Quest.Toad.Db;

namespace Quest.Toad.ETL
{
    public partial class ToadETLDatabaseAccess
    {
        /// <summary>Opens the connection an ETL step's connection element names; null with the error when it can't.</summary>
        public static Connection CreateConnection(XElement connection, out string error)
        {
            error = "No connection can be opened for this step here.";
            return null;
        }
    }
}
