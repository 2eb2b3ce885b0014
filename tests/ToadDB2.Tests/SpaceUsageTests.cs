/*
 * Checks CreateTSObject, which turns catalog rows in a FastTable into SpaceAdminTablespace
 * objects.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.DB2.SpaceAdmin.SpaceUsage;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Space usage: tablespace page totals read from the catalog rows.</summary>
    public class SpaceUsageTests
    {
        [Fact]
        public void SmsTablespaceOverTwoRows_FreePagesComeFromTheTotals()
        {
            FastTable ft = new FastTable();
            foreach (string column in new[] { "TSNAME", "TSID", "EXTENT_SIZE", "PAGE_SIZE", "TYPE", "TOTAL_PAGES", "USED_PAGES", "FREE_PAGES" })
            {
                ft.Columns.Add(column);
            }
            ft.AddRow("TS1", 2, 32, 4096, "SMS", 100, 40, 0);
            // Both rows share TS1 and TSID 2, so they must merge into one tablespace, not two.
            ft.AddRow("TS1", 2, 32, 4096, "SMS", 50, 10, 0);
            List<SpaceAdminTablespace> tablespaces = new List<SpaceAdminTablespace>();

            DB2SpaceUsageControl.CreateTSObject(ft, tablespaces);

            Assert.Single(tablespaces);
            // Totals add up to 100 + 50 = 150. FREE_PAGES is 0 in both rows, so free pages are
            // worked out from the totals: 150 minus 40 + 10 used gives 100.
            Assert.Equal(150L, tablespaces[0].TotalPages);
            Assert.Equal(100L, tablespaces[0].FreePages);
        }
    }
}
