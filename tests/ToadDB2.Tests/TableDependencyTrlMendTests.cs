/*
 * Clones the dependency node of table APP.ORDERS on a simulated z/OS connection and runs both
 * dependency lookups on the copy. Every query the copy sends must bind exactly the table's schema
 * and name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The dependencies tab of a table, opened again as a copy of the node.</summary>
    public class TableDependencyTrlMendTests
    {
        [Fact]
        public void CopiedDependencyNode_QueriesBindTheTablesSchemaAndName()
        {
            DB2AnsweringConnection.Start();
            var sent = new List<IDbCommand>();
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => new DataTable(), sent);
            ITrl table = TrlScheme.CreateTrl(conn.TypeTrlPath + "TABLE/APP/ORDERS", conn);
            ITrl dependency = DesktopStart.Nodes.Children(table).Single(t => t.Location.EndsWith("/DEPENDENCY"));

            var copy = (DependencyTrl)((ICloneable)dependency).Clone();
            // Cleared after cloning so only the copy's queries are checked. The NotEmpty below
            // matters because Assert.All passes on an empty list.
            sent.Clear();
            copy.GetDependUses();
            copy.GetDependUsedBy();

            Assert.NotEmpty(sent);
            Assert.All(sent, q => Assert.Equal(new object[] { "APP", "ORDERS" }, q.Parameters.Cast<IDataParameter>().Select(p => p.Value)));
        }
    }
}
