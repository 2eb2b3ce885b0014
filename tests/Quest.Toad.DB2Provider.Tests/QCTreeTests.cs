/*
 * Checks that building the quick-connect tree for the free-form and connection-string controls
 * moves each connection under a host and instance subgroup of its own group. Connections are added
 * to the shared global hierarchy, so the test removes them in finally to leave later tests
 * unaffected.
 */
using Quest.Toad.DB2;
using Quest.Toad.Grouping;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Xunit;

namespace DB2ProviderTests
{
    public class QCTreeTests
    {
        private static DB2ConnectMediator AddConnection(string group, string host, string instance)
        {
            var mediator = new DB2ConnectMediator { Database = "SAMPLE", HostName = host, LUWInstance = instance, GroupPath = group };
            Global.ConnHierarchy.Items.Add(mediator);
            return mediator;
        }

        [Fact]
        public void HostInstanceTree_PutsConnectionsUnderTheirInstanceGroups()
        {
            DB2ConnectMediator freeForm = AddConnection("DB2FF", "db2host", "db2inst1");
            DB2ConnectMediator connStr = AddConnection("DB2CS", "db2host", "db2inst1");
            try
            {
                // Each builder rewrites GroupPath as group\host\instance, upper-casing the
                // instance (db2inst1 becomes DB2INST1) and leaving the host as typed.
                DB2ConnectionControlFreeForm.DoBuildQCTree(new ToadTreeList(), new ConnGroupNode("DB2FF"));
                DB2ConnectionControlConnStr.DoBuildQCTree(new ToadTreeList(), new ConnGroupNode("DB2CS"));

                Assert.Equal(@"DB2FF\db2host\DB2INST1", freeForm.GroupPath);
                Assert.Equal(@"DB2CS\db2host\DB2INST1", connStr.GroupPath);
            }
            finally
            {
                Global.ConnHierarchy.Items.Remove(freeForm);
                Global.ConnHierarchy.Items.Remove(connStr);
            }
        }
    }
}
