using System;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class NodeCompareTests
    {
        /// <summary>
        /// A bufferpool in the same partition group on both sides, and a partition group on the same partitions on both
        /// sides, compare equal (no alter is asked for).
        /// </summary>
        [Fact]
        public void SameBufferpoolAndPartitionGroupCompareEqual()
        {
            var bp1 = (CNS2Bufferpool_UDB)NodeActivator.CreateNode(typeof(CNS2Bufferpool_UDB), "BP1", (NodeId)null);
            var bp2 = (CNS2Bufferpool_UDB)NodeActivator.CreateNode(typeof(CNS2Bufferpool_UDB), "BP1", (NodeId)null);
            bp1.AddPartitionGroupsItem("PG1");
            bp2.AddPartitionGroupsItem("PG1");
            var pg1 = (CNS2DBPartitionGroup_UDB)NodeActivator.CreateNode(typeof(CNS2DBPartitionGroup_UDB), "PG1", (NodeId)null);
            var pg2 = (CNS2DBPartitionGroup_UDB)NodeActivator.CreateNode(typeof(CNS2DBPartitionGroup_UDB), "PG1", (NodeId)null);
            pg1.AddPartitionNum(0);
            pg1.AddPartitionNum(1);
            pg2.AddPartitionNum(0);
            pg2.AddPartitionNum(1);

            Assert.Equal(CNSNode.InnerCompareStatusInd.Equal, bp1.CompareProperties(bp2));
            Assert.Equal(CNSNode.InnerCompareStatusInd.Equal, pg1.CompareProperties(pg2));
        }

        /// <summary>
        /// An index that gained a leading column reports that column as added, and not the column both sides share.
        /// </summary>
        [Fact]
        public void IndexDifferences_NameTheAddedColumn()
        {
            const string table = "CREATE TABLE APP.T1 (A INTEGER, B INTEGER);\n";
            var rm = DdlCompareTests.Load(table + "CREATE INDEX APP.IX1 ON APP.T1 (A, B);", table + "CREATE INDEX APP.IX1 ON APP.T1 (B);");
            var source = ((CNS2Database)rm.ServerFirst).GetNodesFullList().OfType<CNS2Index>().Single();
            var target = ((CNS2Database)rm.ServerSecond).GetNodesFullList().OfType<CNS2Index>().Single();

            var added = source.GetDifferences((ICNSNode)target).DifferenceTreeList
                .Where(n => n.DisplayText == "Name" && n.Value2 == "").Select(n => n.Value1);
            Assert.Equal(new[] { "A" }, added);
        }

        /// <summary>
        /// Tables given one dimension each in the table editor (AddDimension) show that dimension's column on each side
        /// of their differences.
        /// </summary>
        [Fact]
        public void DimensionDifferences_ShowTheColumnsOfEachSide()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T1 (A INTEGER, B INTEGER);", "CREATE TABLE APP.T1 (A INTEGER, B INTEGER);");
            var source = ((CNS2Database)rm.ServerFirst).GetNodesFullList().OfType<CNS2Table_UDB>().Single();
            var target = ((CNS2Database)rm.ServerSecond).GetNodesFullList().OfType<CNS2Table_UDB>().Single();
            source.AddDimension(new[] { "A" });
            target.AddDimension(new[] { "B" });

            var dimension = source.GetDifferences((ICNSNode)target).DifferenceTreeList.Single(n => n.DisplayText == "Dimension 1");
            Assert.Equal("A", dimension.Value1);
            Assert.Equal("B", dimension.Value2);
        }

        /// <summary>
        /// A change-history event monitor filter naming UTILALL (the keyword the catalog holds) is read and written
        /// back as UTILALL.
        /// </summary>
        [Fact]
        public void ChangeHistoryFilter_ReadsAndWritesUtilAll()
        {
            var ev = new CNS2EventMonitor_UDB.Event(CNS2EventMonitor_UDB.EventMonitorTypeInd.ChangeHistory) { Filter = "EVENT IN (BACKUP, UTILALL)" };

            Assert.Equal("EVENT IN (BACKUP, UTILALL)", ev.Filter);
        }
    }
}
