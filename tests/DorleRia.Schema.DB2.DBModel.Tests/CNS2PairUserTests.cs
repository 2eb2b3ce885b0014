/*
 * Creates a user pair with the user present on one side only, once for each side, and checks the
 * side-by-side creation scripts. The missing side gets an empty string and the present side gets
 * the user's GRANT statement.
 */
using System;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class CNS2PairUserTests
    {
        /// <summary>
        /// The compare's side-by-side DDL of a user found on one side only is the grants of that user, whichever side
        /// holds it.
        /// </summary>
        [Fact]
        public void UserOnOneSideOnly_CreationScriptIsItsGrants()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            var rootPair = (ICNSPair)rm.GetRootPair();
            Func<ICNSNode, CNS2User_UDB> user = db =>
            {
                var node = (CNS2User_UDB)NodeActivator.CreateNode(typeof(CNS2User_UDB), "BOB", db);
                // Gives the user a CREATEIN permission on schema APP, which produces the GRANT
                // text asserted below.
                node.AddGrant("SYSIBM", NodeId.Create("APP", SQLObject.Schema)).AddPermission(DB2PermissionType.CREATEIN);
                return node;
            };
            string first, second, otherFirst, otherSecond;
            // Null in place of a node stands for the side where the user does not exist.
            NodeActivator.CreatePair(typeof(CNS2PairUser), user(rm.ServerFirst), null, rootPair).GetCreationScripts(out first, out second);
            NodeActivator.CreatePair(typeof(CNS2PairUser), null, user(rm.ServerSecond), rootPair).GetCreationScripts(out otherFirst, out otherSecond);

            Assert.Equal(string.Empty, second);
            Assert.Equal(string.Empty, otherFirst);
            Assert.Contains("GRANT CREATEIN", first);
            Assert.Contains(" TO USER BOB;", first);
            Assert.Contains("GRANT CREATEIN", otherSecond);
            Assert.Contains(" TO USER BOB;", otherSecond);
        }
    }
}
