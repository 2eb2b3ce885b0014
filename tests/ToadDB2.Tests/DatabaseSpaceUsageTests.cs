/*
 * Puts one DMS tablespace with two containers through CalculateDatabaseUsage and checks the totals
 * it returns in its ref counters.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.DB2.SpaceAdmin.SpaceUsage;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Space usage in database mode: the figures summed over all tablespaces.</summary>
    public class DatabaseSpaceUsageTests
    {
        [Fact]
        public void DmsFreePagesAreCountedOncePerTablespace()
        {
            var ts = new SpaceAdminTablespace { Name = "USERSPACE1", TSType = "DMS", PageSize = 4096, TotalPages = 200, UsedPages = 120, FreePages = 64 };
            for (int i = 0; i < 2; i++)
            {
                // Two containers of 96 usable pages each give the usable figure of 2 × 96 = 192
                // checked below.
                ts.Containers.Add(new SpaceAdminContainer(ts) { TotalPages = 100, UsablePages = 96 });
            }
            long free = 0, freeSms = 0, reserved = 0, total = 0, used = 0, usable = 0;

            DB2SpaceUsageControl.CalculateDatabaseUsage(new List<SpaceAdminTablespace> { ts }, ref free, ref freeSms, ref reserved, ref total, ref used, ref usable);

            // Free stays at the tablespace's own 64 and is not added once per container, which
            // would give 128.
            Assert.Equal(64L, free);
            Assert.Equal(200L, total);
            Assert.Equal(192L, usable);
            Assert.Equal(120L, used);
        }
    }
}
