using System.Collections.Generic;
using IBM.Data.DB2Types;
using Quest.Toad.DB2.Types;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>DB2 DECFLOAT values used as keys (e.g. the distinct values of a column).</summary>
    public class DB2ToadDecimalFloatMendTests
    {
        [Fact]
        public void SpecialValues_AreKeys()
        {
            var keys = new HashSet<DB2ToadDecimalFloat>
            {
                new DB2ToadDecimalFloat(DB2DecimalFloat.NaN), new DB2ToadDecimalFloat(DB2DecimalFloat.PositiveInfinity),
                new DB2ToadDecimalFloat(DB2DecimalFloat.PositiveInfinity), new DB2ToadDecimalFloat(2.5m),
            };

            Assert.Equal(3, keys.Count);
        }
    }
}
