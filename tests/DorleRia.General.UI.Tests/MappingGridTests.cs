using System.Linq;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Tests;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class MappingGridTests
    {
        /// <summary>
        /// The mapping page's grid shows its designer's columns (object type, source, mapping, target, owner type, owners)
        /// under their captions, and a rule's mapping in its editor's word.
        /// </summary>
        [Fact]
        public void MappingGrid_ShowsTheDesignersColumnsInWords()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);", "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);");
            NodeId schema = rm.SyncIdList.Cast<NodeId>().First().Parent;
            // As the page's mapper fills it: the schema mapped to itself.
            rm.Mapper.Add(schema, schema, null, MappingItemTypeInd.Rule);
            using (var form = new Form())
            {
                var mapping = new MigrationMappingCtrl { Dock = DockStyle.Fill, RootManager = rm, MappingLink = new Mapping(rm, null) };
                form.Controls.Add(mapping);
                form.Show();
                mapping.LoadMapper();

                DataGridView grid = ReviewGridTests.FindGrid(mapping);
                Assert.Equal(new[] { "Object Type", "Source", "Mapping", "Target", "Owner Type", "Owners" },
                    grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.Equal("Equal", grid.Rows[0].Cells[2].FormattedValue);
            }
        }
    }
}
