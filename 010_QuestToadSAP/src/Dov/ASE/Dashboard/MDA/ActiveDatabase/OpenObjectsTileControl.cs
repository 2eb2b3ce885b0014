/*
 * Shows one grid row per open object from monOpenObjectActivity, with logical and physical reads
 * and the inserted, deleted and updated row counts.
 */
using Quest.Toad.Dashboard;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ActiveDatabase
{
    /// <summary>Tile with the activity of the open objects (monOpenObjectActivity).</summary>
    public class OpenObjectsTileControl : SqlGridTileControl
    {
        public OpenObjectsTileControl()
            : base("Open Objects", "select DBName, ObjectName, LogicalReads, PhysicalReads, RowsInserted, RowsDeleted, RowsUpdated from master..monOpenObjectActivity")
        {
        }

        /// <summary>
        /// Factory that returns a new tile typed as the base tile control.
        /// </summary>
        public static BaseTileInfoControl CreateTileControl()
        {
            return new OpenObjectsTileControl();
        }
    }
}
