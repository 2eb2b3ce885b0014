/*
 * Checks whether a security label component must be altered or recreated when its elements change,
 * on servers of different versions. Component builds a node named LEVEL on the given database with
 * the given type and adds the elements in order. Each test then compares a current node with a
 * wanted one.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class CNS2SecurityLabelComponent_UDBTests
    {
        private static CNS2SecurityLabelComponent_UDB Component(ICNSNode database, CNS2SecurityLabelComponent_UDB.TypeInd type, params string[] elements)
        {
            var node = (CNS2SecurityLabelComponent_UDB)NodeActivator.CreateNode(typeof(CNS2SecurityLabelComponent_UDB), "LEVEL", database);
            node.Type = type;
            foreach (string element in elements)
                node.AddElement(element);
            return node;
        }

        /// <summary>
        /// On a 9.7 server an array component that gains two elements, checked for recreation and then for an alter
        /// (as the scripter does), is altered with both new elements.
        /// </summary>
        [Fact]
        public void ArrayGainingTwoElements_AlterAddsBoth()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            // Both servers report 9.7, the version under which this test expects an alter rather
            // than a recreation when array elements are added.
            rm.ServerFirst.Connection.ServerVersion = new CNSVersion(9, 7);
            rm.ServerSecond.Connection.ServerVersion = new CNSVersion(9, 7);
            var current = Component(rm.ServerFirst, CNS2SecurityLabelComponent_UDB.TypeInd.ARRAY, "A", "D");
            var wanted = Component(rm.ServerSecond, CNS2SecurityLabelComponent_UDB.TypeInd.ARRAY, "A", "B", "C", "D");
            var pair = NodeActivator.CreatePair(typeof(CNS2PairSecurityLabelComponent), current, wanted, (ICNSPair)rm.GetRootPair());

            // The checks run in the order the scripter uses: recreation is ruled out before an
            // alter is asked for.
            Assert.False(current.NeedRecreateTo(wanted));
            Assert.True(current.NeedAlterTo(wanted));
            string script = pair.ScriptAlter(new ScriptBuilder(true));

            // Each new element is placed after its predecessor in the wanted order, so C follows
            // the B just added rather than A.
            Assert.Contains("ADD ELEMENT 'B' \r\n  AFTER 'A';", script);
            Assert.Contains("ADD ELEMENT 'C' \r\n  AFTER 'B';", script);
        }

        /// <summary>
        /// Before 9.5 a set component whose element was replaced by another (same count) has to be recreated.
        /// </summary>
        [Fact]
        public void SetWithReplacedElement_OnOldServerNeedsRecreation()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            // Only the first server's version is set, and both nodes below are created on that
            // server.
            rm.ServerFirst.Connection.ServerVersion = new CNSVersion(9, 1);
            var current = Component(rm.ServerFirst, CNS2SecurityLabelComponent_UDB.TypeInd.SET, "A", "B");
            var wanted = Component(rm.ServerFirst, CNS2SecurityLabelComponent_UDB.TypeInd.SET, "A", "C");

            Assert.True(current.NeedRecreateTo(wanted));
            Assert.Equal(CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds, current.CompareProperties(wanted));
        }
    }
}
