/*
 * Builds a pair of z/OS trusted contexts that share their first address attribute and differ in
 * the other two, then checks how the alter script lists the attributes to add and to drop.
 */
using System;
using System.Linq;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class CNS2PairTrustedContext_ZOSTests
    {
        /// <summary>
        /// A z/OS trusted context whose addresses changed but for the first: the alter adds the new addresses and
        /// drops the old ones, each list separated by commas.
        /// </summary>
        [Fact]
        public void ScriptAlter_AttributeListsAreCommaSeparated()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            Func<ICNSNode, string[], CNS2TrustedContext_ZOS> context = (db, addresses) =>
            {
                var node = (CNS2TrustedContext_ZOS)NodeActivator.CreateNode(typeof(CNS2TrustedContext_ZOS), "CTX1", db);
                // Every given value becomes an ADDRESS attribute, kept in the order given.
                node.Attributes.AddRange(addresses.Select(a => new CNS2TrustedContext_ZOS.CNS2TrustedContextAttribute { Name = "ADDRESS", Value = a }));
                return node;
            };
            var pair = NodeActivator.CreatePair(typeof(CNS2PairTrustedContext_ZOS), context(rm.ServerFirst, new[] { "10.0.0.1", "10.0.0.2", "10.0.0.3" }),
                context(rm.ServerSecond, new[] { "10.0.0.1", "10.0.0.8", "10.0.0.9" }), (ICNSPair)rm.GetRootPair());

            string script = pair.ScriptAlter(new ScriptBuilder(false));
            Assert.Contains("ADD ATTRIBUTES (", script);
            // The add list holds the second and third addresses of the first side, joined by a
            // comma and a platform newline, and closes with a parenthesis.
            Assert.Contains("'10.0.0.2'," + Environment.NewLine + "  ADDRESS '10.0.0.3')", script);
            Assert.Contains("DROP ATTRIBUTES (", script);
            // The drop list holds the two addresses found only on the second side, and its closing
            // parenthesis is followed by the statement's semicolon.
            Assert.Contains("'10.0.0.8'," + Environment.NewLine + "  ADDRESS '10.0.0.9');", script);
        }
    }
}
