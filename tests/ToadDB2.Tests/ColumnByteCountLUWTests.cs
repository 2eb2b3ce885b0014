/*
 * Checks the byte counts computed for LUW table columns from the type name, length, scale and
 * nullability.
 */
using Quest.Toad.DB2.Trl.Table;
using Xunit;

namespace ToadDB2.Tests
{
    public class ColumnByteCountLUWTests
    {
        [Fact]
        public void CountsFollowTheTypeAndOneByteForNulls()
        {
            // Nullability adds exactly one byte: INTEGER goes from 4 to 5. VARCHAR of length 20 is
            // expected to take 24, and TIMESTAMP with scale 6 is expected to take 10.
            Assert.Equal(4, ColumnByteCountLUW.CalculateColumnCount("INTEGER", 4, 0, false));
            Assert.Equal(5, ColumnByteCountLUW.CalculateColumnCount("INTEGER", 4, 0, true));
            Assert.Equal(24, ColumnByteCountLUW.CalculateColumnCount("VARCHAR", 20, 0, false));
            Assert.Equal(6, ColumnByteCountLUW.CalculateColumnCount("DECIMAL", 10, 2, false));
            Assert.Equal(10, ColumnByteCountLUW.CalculateColumnCount("TIMESTAMP", 10, 6, false));
        }

        [Fact]
        public void LobsTakeTheirDescriptorSize()
        {
            // The expected LOB counts, 72 and 169, are far below the declared lengths of 1024 and
            // 1048576, so a LOB's count does not follow its declared length.
            Assert.Equal(72, ColumnByteCountLUW.CalculateColumnCount("CLOB", 1024, 0, false));
            Assert.Equal(169, ColumnByteCountLUW.CalculateColumnCount("BLOB", 1048576, 0, true));
        }
    }
}
