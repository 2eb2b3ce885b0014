using System.Collections.Generic;
using IBM.Data.DB2Types;
using Quest.Toad.DB2.Types;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>DB2 date values used as keys (e.g. the distinct values of a column).</summary>
    public class DB2ToadDateMendTests
    {
        [Fact]
        public void NullDates_AreOneKey()
        {
            var keys = new HashSet<DB2ToadDate> { new DB2ToadDate(DB2Date.Null), new DB2ToadDate(string.Empty) };

            Assert.True(Assert.Single(keys).IsNull);
        }
    }
}
