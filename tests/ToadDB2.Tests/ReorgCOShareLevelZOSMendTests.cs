/*
 * Checks that setting the mapping table directly, before the table drop-down was ever built, still
 * gives TableNameList the table's creator as its query parameter.
 */
using System.Data;
using Quest.Toad.DB2.Utilities.Reorg;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The z/OS reorg share level options: the mapping table drop-down.</summary>
    public class ReorgCOShareLevelZOSMendTests
    {
        [Fact]
        public void MappingTableSetBeforeTheListWasOpened_ListsTheCreatorsTables()
        {
            DB2AnsweringConnection.Start();
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => new DataTable());
            var options = new ReorgCOShareLevelZOS(conn);
            // Setting MappingTableName to APP/MAPTAB must fill MappingTableCreator, whose parsed
            // DatabaseObject is the parameter asserted below.
            options.MappingTableName = TrlScheme.CreateTrl(conn.TypeTrlPath + "TABLE/APP/MAPTAB", conn);

            SqlTrl tables = options.TableNameList;

            Assert.Equal(new object[] { options.MappingTableCreator.Parser.DatabaseObject }, tables.Parameters);
        }
    }
}
