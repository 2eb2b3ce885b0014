namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// Encapsulate a Table Space Partition object.
    ///
    /// Used in Table space function as a part of array.
    /// </summary>
    internal sealed class DBTablePartition_ZOS : DBPartition_ZOS
    {
        public DBTablePartition_ZOS() : base()
        {
        }

        public DBTablePartition_ZOS (int numCols) : base (numCols)
        {
        }
    }
}
