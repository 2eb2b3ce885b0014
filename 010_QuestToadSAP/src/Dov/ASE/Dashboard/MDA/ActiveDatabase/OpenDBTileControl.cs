/*
 * Shows one grid row per open database from monOpenDatabases, with its name, id and log append
 * requests and waits.
 */
using Quest.Toad.Dashboard;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ActiveDatabase
{
    /// <summary>Tile with the activity of the open databases (monOpenDatabases).</summary>
    public class OpenDBTileControl : SqlGridTileControl
    {
        public OpenDBTileControl()
            : base("Open Databases", "select DBName, DBID, AppendLogRequests, AppendLogWaits from master..monOpenDatabases")
        {
        }

        /// <summary>
        /// Factory that returns a new tile typed as the base tile control.
        /// </summary>
        public static BaseTileInfoControl CreateTileControl()
        {
            return new OpenDBTileControl();
        }
    }
}
