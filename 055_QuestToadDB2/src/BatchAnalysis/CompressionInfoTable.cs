namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>
    /// Compression figures of one table (from ADMIN_GET_TAB_COMPRESS_INFO and the table's sizes):
    /// current and estimated savings, average row sizes, and sizes in KB.
    /// </summary>
    public class CompressionInfoTable
    {
        public string TableSchema { get; set; }
        public string TableName { get; set; }
        public string CompressionMode { get; set; }
        public bool Compressed { get; set; }

        public short PagesSavedPct { get; set; }
        public short PctPagesSavedCurrent { get; set; }
        public short PctPagesSavedStatic { get; set; }
        public short PctPagesSavedAdaptive { get; set; }
        public short AvgRowSizeCurrent { get; set; }
        public short AvgRowSizeStatic { get; set; }
        public short AvgRowSizeAdaptive { get; set; }

        public long DataPhysicalSize { get; set; }
        public long LongPhysicalSize { get; set; }
        public long LOBPhysicalSize { get; set; }
        public long DataLogicalSize { get; set; }
        public long LongLogicalSize { get; set; }
        public long LOBLogicalSize { get; set; }

        /// <summary>Data, long and LOB physical sizes added.</summary>
        public long TotalPhysicalSize
        {
            get { return DataPhysicalSize + LongPhysicalSize + LOBPhysicalSize; }
        }

        /// <summary>Data, long and LOB logical sizes added.</summary>
        public long TotalLogicalSize
        {
            get { return DataLogicalSize + LongLogicalSize + LOBLogicalSize; }
        }

        public double CompressedSize { get; set; }
        public double CompressedSizeStatic { get; set; }
        public double CompressedSizeAdaptive { get; set; }
    }
}
