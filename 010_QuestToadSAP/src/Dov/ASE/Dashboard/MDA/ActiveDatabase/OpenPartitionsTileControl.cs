using Quest.Toad.Dashboard;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ActiveDatabase
{
    /// <summary>Tile with the activity of the open partitions (monOpenPartitionActivity, ASE 15 and later).</summary>
    public class OpenPartitionsTileControl : SqlGridTileControl
    {
        public OpenPartitionsTileControl()
            : base("Open Partitions", "select DBName, ObjectName, PartitionName, LogicalReads, PhysicalReads from master..monOpenPartitionActivity")
        {
        }

        public static BaseTileInfoControl CreateTileControl()
        {
            return new OpenPartitionsTileControl();
        }
    }
}
