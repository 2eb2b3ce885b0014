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

        /// <summary>
        /// A target schema typed in the migration wizard's mapping grid is the mapping's target: the results list the
        /// objects under it and the migration script creates them there.
        /// </summary>
        [Fact]
        public void MappingGrid_TypedTargetSchema_IsWhereTheMigrationGoes()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);", "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);",
                r => r.ManageMode = ManageModeInd.Full);
            NodeId schema = rm.SyncIdList.Cast<NodeId>().First().Parent;
            rm.Mapper.Add(schema, schema, null, MappingItemTypeInd.Rule);
            using (var form = new Form())
            {
                var mapping = new MigrationMappingCtrl { Dock = DockStyle.Fill, RootManager = rm, MappingLink = new Mapping(rm, null) };
                form.Controls.Add(mapping);
                form.Show();
                mapping.LoadMapper();

                DataGridView grid = ReviewGridTests.FindGrid(mapping);
                grid.CurrentCell = grid.Rows[0].Cells[3];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "APPM";
                grid.EndEdit();
                // As the wizard does when it leaves the mapping page for the compare.
                mapping.ApplyMapping(true);
            }
            rm.LoadModel(null, true);
            rm.GetRootPair().Fill();

            Assert.Equal("APPM", Report.PrepareReportItems(rm, true).Single().TargetParent);
            Assert.Contains("CREATE TABLE APPM.CUSTOMER", rm.ScriptGenerate2(true).Text);
        }

        /// <summary>The mapping's first list asked for (the source's schemas) is gathered without a prior set-up.</summary>
        [Fact]
        public void Mapping_FirstCollectionAskedFor_ListsTheSourceSchemas()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);", "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);");

            var schemas = new Mapping(rm, null).GetCollection(SQLObject.Schema, true);

            Assert.Contains(schemas, s => s.Name == "APP");
        }
    }
}
