/*
 * Checks FreePagePct, the whole-number share of a tablespace's pages that are free.
 */
using Quest.Toad.DB2.SpaceAdmin;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Space exceptions: the free share of a tablespace's pages.</summary>
    public class SpaceAdminTablespaceTests
    {
        /// <summary>
        /// For DMS, 250 free of 1000 usable gives 25. For SMS the base is usable plus free: 250 of
        /// 750 + 250 gives 25, and 900 of 100 + 900 gives 90.
        /// </summary>
        [Theory]
        [InlineData("DMS", 1000L, 250L, 25L)]
        [InlineData("SMS", 750L, 250L, 25L)]
        [InlineData("SMS", 100L, 900L, 90L)]
        public void FreePagePctIsTheFreeShare(string type, long usable, long free, long expected)
        {
            var ts = new SpaceAdminTablespace { TSType = type, UsablePages = usable, FreePages = free };

            Assert.Equal(expected, ts.FreePagePct);
        }
    }
}
