/*
 * Checks two core building blocks: a NodeId built in one call equals one built from its schema and
 * table parts, and rolling a ScriptBuilder back to a checkpoint drops whatever was appended after
 * it.
 */
using DorleRia.Schema.Common.PlInterfaces;
using Xunit;

namespace DorleRia.Schema.Common.PlInterfaces.Tests
{
    public class CoreTests
    {
        [Fact]
        public void NodeId_IdentifiesAnObjectByEveryLevel()
        {
            var col = NodeId.Create("APP", SQLObject.Schema, "ORDERS", SQLObject.Table);
            // Nested ids give the same identity as the flat form, so equality does not depend on
            // how the id was built.
            var same = NodeId.Create(NodeId.Create("APP", SQLObject.Schema), NodeId.Create("ORDERS", SQLObject.Table));
            Assert.Equal(col, same);
            Assert.Equal("APP", col.SchemaName);
            Assert.Equal("APP.ORDERS", col.ToString());
            Assert.NotEqual(col, NodeId.Create("SALES", SQLObject.Schema, "ORDERS", SQLObject.Table));
        }

        [Fact]
        public void ScriptBuilder_RollsBackToACheckpointAndListsStatements()
        {
            IScriptBuilder sb = new ScriptBuilder(true);
            sb.InitBuilder();
            sb.Append("DROP TABLE APP.T;");
            int cp = sb.Checkpoint();
            sb.Append("ALTER TABLE APP.T");
            // Discards the ALTER appended after the checkpoint, so the list holds only the drop
            // and the create, in order.
            sb.Rollback(cp);
            sb.Append("CREATE TABLE APP.T (ID INTEGER);");
            Assert.Equal(new[] { "DROP TABLE APP.T;", "CREATE TABLE APP.T (ID INTEGER);" }, sb.BuiltScriptList);
        }
    }
}
