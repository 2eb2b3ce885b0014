/*
 * Reaches the non-public ZOSThreads class through reflection and builds it for inactive threads.
 * It feeds a DISPLAY THREAD header line, two thread lines with an empty line between them, and
 * then calls Show. The table from GetTable must end with exactly the two thread rows.
 */
using System;
using Quest.FastData;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>z/OS DISPLAY THREAD output: the rows read from a report section.</summary>
    public class ZOSThreadsTests
    {
        [Fact]
        public void EmptyLineInASection_IsSkipped()
        {
            Type threadsType = typeof(Quest.Toad.DB2.DB2ToadConnection).Assembly.GetType("Quest.Toad.DB2.Dov.ZOSThreads");
            object inactive = Enum.Parse(threadsType.GetNestedType("Type"), "Inactive");
            object threads = Activator.CreateInstance(threadsType, inactive, null);
            // The table is taken before any data is fed, so later rows must appear in this same
            // table object.
            var table = (FastTable)threadsType.GetMethod("GetTable").Invoke(threads, null);
            // Each call parses one report line, in the order the lines are given.
            Action<string> feed = line => threadsType.GetMethod("ProcessData").Invoke(threads, new object[] { line });

            feed("NAME     ST A    REQ ID           AUTHID   PLAN     ASID TOKEN");
            feed("SERVER   R2  0         APP1         USER1    DISTSERV 0041     7");
            // The empty line between the entries must neither add a row nor end the section.
            feed("");
            feed("SERVER   R2  0         APP2         USER2    DISTSERV 0041     8");
            threadsType.GetMethod("Show").Invoke(threads, null);

            Assert.Equal(2, table.Rows.Count);
            // Row 1 comes from the line after the empty one, so parsing went on past it; the value
            // is R2 from the ST column.
            Assert.Equal("R2", table.Rows[1]["Status"]);
        }
    }
}
