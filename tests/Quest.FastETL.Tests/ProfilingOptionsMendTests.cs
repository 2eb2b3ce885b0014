/*
 * Checks that Clone gives the copy its own column exclusions: adding Histogram for name in the
 * copy leaves the original with Distinct only.
 */
using Quest.FastETL.Profiling;
using Xunit;

namespace Quest.FastETL.Tests
{
    public class ProfilingOptionsMendTests
    {
        [Fact]
        public void Clone_ColumnExclusionAddedToTheCopyLeavesTheOriginal()
        {
            var options = new ProfilingOptions();
            options.AddColumnExclusion("name", ProfilingOptionFlags.Distinct);

            ProfilingOptions copy = options.Clone();
            copy.AddColumnExclusion("name", ProfilingOptionFlags.Histogram);

            Assert.Equal(ProfilingOptionFlags.Distinct, options.ColumnExclusions[0].ExcludedFlags);
            // A second exclusion for the same column merges its flag into the existing entry
            // instead of adding a new one.
            Assert.Equal(ProfilingOptionFlags.Distinct | ProfilingOptionFlags.Histogram, copy.ColumnExclusions[0].ExcludedFlags);
        }
    }
}
