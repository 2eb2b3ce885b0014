/*
 * Plain property bag for one partition: owning table id and name, segment id and name, condition
 * text and a Createtion value.
 */
namespace Quest.Toad.SAP.Trl.ASE.Partition
{
    public class PartitionData
    {
        public int TableId { get; set; }
        public string TableName { get; set; }
        public int SegmentId { get; set; }
        public string Segment { get; set; }
        public string Condition { get; set; }
        public string Createtion { get; set; }
    }
}
