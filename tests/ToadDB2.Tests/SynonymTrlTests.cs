/*
 * Opens a synonym node on a simulated z/OS connection with empty query results. It checks that the
 * node's first child lies at a location of type SYNONYM for schema APP with no object part, rather
 * than at ORDERS_SYN itself.
 */
using System.Data;
using System.Linq;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The entries under a synonym in the browser.</summary>
    public class SynonymTrlTests
    {
        [Fact]
        public void SynonymEntry_ListsTheSynonymsOfItsOwnSchema()
        {
            DB2AnsweringConnection.Start();
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => new DataTable());
            ITrl synonym = TrlScheme.CreateTrl(conn.TypeTrlPath + "SYNONYM/APP/ORDERS_SYN", conn);

            ITrl list = DesktopStart.Nodes.Children(synonym).First();

            var parser = new TrlParser(list.Location);
            Assert.Equal(new[] { "SYNONYM", "APP", null }, new[] { parser.Type, parser.Schema, parser.DatabaseObject });
        }
    }
}
