/*
 * Shows one row with the server's name and version string, taken from @@servername and @@version.
 */
using Quest.Toad.Dashboard;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard
{
    /// <summary>Tile with the server's name and version.</summary>
    public class ServerVersionInfoTileControl : SqlGridTileControl
    {
        public ServerVersionInfoTileControl()
            : base("Server Version", "select @@servername as server_name, @@version as version")
        {
        }

        /// <summary>
        /// Factory that returns a new tile typed as the base tile control.
        /// </summary>
        public static BaseTileInfoControl CreateTileControl()
        {
            return new ServerVersionInfoTileControl();
        }
    }
}
