using System;
using System.Text;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class PairCompareTests
    {
        private static DB2ZOSEnvironment Env(DB2ZOSEnvironment.EnvironmentInd id, bool enabled, string connection)
        {
            var env = new DB2ZOSEnvironment { Id = id, Enabled = enabled };
            env.Connections.Add(connection);
            return env;
        }

        /// <summary>
        /// A plan (or package) enabled for CICS on one connection and disabled for IMS BMP on another: the ENABLE
        /// clause lists only the CICS connection and the DISABLE clause only the IMS BMP one.
        /// </summary>
        [Fact]
        public void BindConnections_ListOnlyTheEnvironmentsOfTheirClause()
        {
            var plan = new CNS2Plan_ZOS();
            plan.AddEnvironment(Env(DB2ZOSEnvironment.EnvironmentInd.CICS, true, "CON1"));
            plan.AddEnvironment(Env(DB2ZOSEnvironment.EnvironmentInd.IMSBMP, false, "IMS1"));
            var package = new CNS2Package_ZOS();
            package.AddEnvironment(Env(DB2ZOSEnvironment.EnvironmentInd.CICS, true, "CON1"));
            package.AddEnvironment(Env(DB2ZOSEnvironment.EnvironmentInd.IMSBMP, false, "IMS1"));
            var planEnable = new StringBuilder();
            var planDisable = new StringBuilder();
            var packageDisable = new StringBuilder();
            new CNS2PairPlan().ScriptConnections(planEnable, plan, true);
            new CNS2PairPlan().ScriptConnections(planDisable, plan, false);
            new CNS2PairPackage().ScriptConnections(packageDisable, package, false);

            Assert.Equal("\r\n  ENABLE (CICS)\r\n  CICS (CON1)", planEnable.ToString());
            Assert.Equal("\r\n  DISABLE (IMSBMP)\r\n  IMSBMP (IMS1)", planDisable.ToString());
            Assert.Equal("\r\n  DISABLE (IMSBMP)\r\n  IMSBMP (IMS1)", packageDisable.ToString());
        }

        /// <summary>
        /// A remote server with two options, only one of them commented: with the same comment on both sides it compares
        /// identical; with a changed comment the sync script comments the option again.
        /// </summary>
        [Fact]
        public void RemoteServer_ChangedOptionCommentIsScripted()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            var rootPair = (ICNSPair)rm.GetRootPair();
            Func<ICNSNode, string, CNS2RServer_UDB> server = (db, remark) =>
            {
                var node = (CNS2RServer_UDB)NodeActivator.CreateNode(typeof(CNS2RServer_UDB), "REMOTE1", db);
                node.Wrapper = "DRDA";
                node.Options.Add("DBNAME", "SALES");
                node.Options.Add("NODE", "NODE1");
                node.OptionsRemarks.Add("NODE", remark);
                return node;
            };
            var same = NodeActivator.CreatePair(typeof(CNS2PairRServer), server(rm.ServerFirst, "old node"), server(rm.ServerSecond, "old node"), rootPair);
            var pair = NodeActivator.CreatePair(typeof(CNS2PairRServer), server(rm.ServerFirst, "new node"), server(rm.ServerSecond, "old node"), rootPair);

            Assert.Equal(CompareStatus.Identical, same.GetCompareStatus());
            Assert.Contains("COMMENT ON SERVER OPTION NODE\r\n  FOR SERVER REMOTE1\r\n  IS 'new node'", pair.ScriptAlter(new ScriptBuilder(false)));
        }

        /// <summary>
        /// With grants scripted on roles, the compare's side-by-side DDL of a role only in the target is its CREATE ROLE.
        /// </summary>
        [Fact]
        public void RoleOnlyInTarget_CreationScriptWithRoleGrants()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);", r => r.PLSettings.SetOption(PlOptionIdx.SyncScriptGrantOnRole, true));
            var role = NodeActivator.CreateNode(typeof(CNS2Role_LUW), "AUDITORS", rm.ServerSecond);
            var pair = NodeActivator.CreatePair(typeof(CNS2PairRole_LUW), null, role, (ICNSPair)rm.GetRootPair());
            string first, second;
            pair.GetCreationScripts(out first, out second);

            Assert.Equal(string.Empty, first);
            Assert.StartsWith("CREATE ROLE AUDITORS;", second);
        }
    }
}
