using System.Collections.Generic;
using IBM.Data.DB2Types;
using Quest.Toad.DB2.Types;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>DB2 decimal values used as keys (e.g. the distinct values of a column).</summary>
    public class DB2ToadDecimalMendTests
    {
        [Fact]
        public void NullAndEqualDecimals_AreOneKeyEach()
        {
            var keys = new HashSet<DB2ToadDecimal>
            {
                new DB2ToadDecimal(DB2Decimal.Null), new DB2ToadDecimal(DB2Decimal.Null),
                new DB2ToadDecimal(1.5m), new DB2ToadDecimal(1.50m),
            };

            Assert.Equal(2, keys.Count);
        }
    }
}
