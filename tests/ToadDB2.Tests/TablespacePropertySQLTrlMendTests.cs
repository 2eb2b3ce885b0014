/*
 * Runs the properties query of a tablespace on a simulated LUW 10.5 connection that returns one
 * row per member, two in all. It then invokes the node's private Done handler by reflection, as a
 * finished query would. The two member rows must end as a single row whose TABLESPACE_STATE is the
 * text the server sent.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The properties tab of a tablespace on a multi-member LUW 10.5 server.</summary>
    public class TablespacePropertySQLTrlMendTests
    {
        [Fact]
        public void TextualStateOfTwoMembers_IsShownAsTheServerGaveIt()
        {
            DB2AnsweringConnection.Start();
            // One row per member; the monitor function gives the state as text.
            var rows = new DataTable();
            foreach (string c in new[] { "TBSPACEID", "TBSPACE", "TBSPACETYPE", "AUTORESIZE", "DATATYPE", "DROP_RECOVERY", "TABLESPACE_STATE", "TABLESPACE_STATE_DETAILED" })
                rows.Columns.Add(c);
            foreach (string c in new[] { "TOTAL_PAGES", "USABLE_PAGES", "USED_PAGES", "FREE_PAGES", "HIGH_WATER_MARK", "NUM_CONTAINERS" })
                rows.Columns.Add(c, typeof(long));
            // Both members report NORMAL. They differ in used, free and high water pages: 40/56/40
            // here against 30/66/30 on the next row.
            rows.Rows.Add("2", "USERSPACE1", "D", "No", "A", "N", "NORMAL", "0", 100L, 96L, 40L, 56L, 40L, 1L);
            rows.Rows.Add("2", "USERSPACE1", "D", "No", "A", "N", "NORMAL", "0", 100L, 96L, 30L, 66L, 30L, 1L);
            // rows.Copy() gives each matching query its own table, so a change the node makes to
            // one result leaves the source rows unchanged.
            var conn = DB2AnsweringConnection.Connect("DB2", "10.5.0", query => query.CommandText.Contains("TABLESPACE_STATE") ? rows.Copy() : new DataTable());
            ITrl tablespace = TrlScheme.CreateTrl(conn.TypeTrlPath + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER/USERSPACE1", conn);
            var properties = (BaseSqlTrl)DesktopStart.Nodes.Children(tablespace).Single(t => t.Location.EndsWith("/PROPERTIES"));

            // ReadData only fills the node's table; the combining into one row is checked after
            // Done.
            properties.ReadData();
            // The query has finished: the node completes its rows.
            properties.GetType().GetMethod("Done", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(properties, new object[] { properties, EventArgs.Empty });

            // Single shows the two member rows were reduced to one, and Trim allows padding around
            // the state text.
            Assert.Equal("NORMAL", properties.FastTable.Rows.Single()["TABLESPACE_STATE"].ToString().Trim());
        }
    }
}
