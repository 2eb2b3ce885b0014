using System.Collections.Generic;
using IBM.Data.DB2Types;
using Quest.Toad.DB2.Types;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>DB2 time values used as keys (e.g. the distinct values of a column).</summary>
    public class DB2ToadTimeMendTests
    {
        [Fact]
        public void NullTimes_AreOneKey()
        {
            var keys = new HashSet<DB2ToadTime> { new DB2ToadTime(DB2Time.Null), new DB2ToadTime(string.Empty) };

            Assert.True(Assert.Single(keys).IsNull);
        }
    }
}
