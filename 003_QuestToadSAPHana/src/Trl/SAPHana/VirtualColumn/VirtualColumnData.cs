/*
 * Carries a virtual column's local type, length and scale next to the matching values on the
 * remote side.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.VirtualColumn
{
    public sealed class VirtualColumnData
    {
        public string DataTypeName { get; set; }
        public int Length { get; set; }
        public int Scale { get; set; }

        public string RemoteDataType { get; set; }
        public int RemoteLength { get; set; }
        public int RemoteScale { get; set; }
    }
}
