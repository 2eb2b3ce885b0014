/*
 * Checks that compression analysis turns one catalog row into one table record with its total
 * sizes and a compressed size estimate. The test builds the FastTable by hand, with the column
 * names the reader looks up, and passes it to CompressionAnalysisService.Read.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.DB2.BatchAnalysis;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Compression analysis: sizes and estimates read from the catalog rows.</summary>
    public class CompressionAnalysisTests
    {
        [Fact]
        public void UncompressedTable_SizesAndEstimateComeFromTheRow()
        {
            FastTable ft = new FastTable();
            foreach (string column in new[] { "TABSCHEMA", "TABNAME", "DATA_OBJECT_L_SIZE", "DATA_OBJECT_P_SIZE", "LONG_OBJECT_L_SIZE", "LONG_OBJECT_P_SIZE",
                "LOB_OBJECT_L_SIZE", "LOB_OBJECT_P_SIZE", "COMPRESSION_MODE", "PCTPAGESSAVED_CURRENT", "AVGROWSIZE_CURRENT",
                "PCTPAGESSAVED_STATIC", "AVGROWSIZE_STATIC", "PCTPAGESSAVED_ADAPTIVE", "AVGROWSIZE_ADAPTIVE", "OBJECT_TYPE" })
            {
                ft.Columns.Add(column);
            }
            // Sizes are passed as long and the percentage and row size columns as short, so Read
            // receives cells of exactly these types.
            ft.AddRow("APP", "ORDERS", 1000L, 1100L, 0L, 0L, 200L, 300L, "None", (short)25, (short)80, (short)20, (short)70, (short)30, (short)60, "DATA");

            List<CompressionInfoTable> infos = CompressionAnalysisService.Read(ft);

            Assert.Single(infos);
            // The expected totals are the sums of the row's data, long and LOB sizes: 1000 + 0 +
            // 200 = 1200 logical and 1100 + 0 + 300 = 1400 physical.
            Assert.Equal(1200L, infos[0].TotalLogicalSize);
            Assert.Equal(1400L, infos[0].TotalPhysicalSize);
            Assert.Equal(900.0, infos[0].CompressedSize, 3);
        }
    }
}
