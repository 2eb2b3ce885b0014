/*
 * Builds a type mapping editor from a node on a simulated LUW 11.5 connection where every query
 * returns one catalog row. The remote length and scale bounds in that row are database nulls, and
 * they must load as null properties rather than as zero.
 */
using System.Data;
using Quest.Toad.DB2.Doe.TypeMapping;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Type mapping editor: the remote bounds loaded from the catalog row.</summary>
    public class TypeMappingPropertyTests
    {
        [Fact]
        public void RemoteBoundsTheCatalogLeavesNull_LoadAsNoValue()
        {
            DB2AnsweringConnection.Start();
            // The catalog row of a mapping to a remote type without length or scale bounds.
            var conn = DB2AnsweringConnection.Connect("DB2", "11.5.0", query =>
            {
                DataTable table = DB2AnsweringConnection.Rows(new[] { "TYPE_MAPPING", "MAPPINGDIRECTION", "TYPENAME", "LENGTH", "SCALE", "WRAPNAME", "SERVERNAME",
                    "SERVERTYPE", "SERVERVERSION", "REMOTE_TYPESCHEMA", "REMOTE_TYPENAME", "REMOTE_S_OPR_P", "REMOTE_BIT_DATA", "BIT_DATA", "REMARKS" },
                    new object[] { "MY_DATE", "F", "DATE", null, null, "NET8", "ORA", "ORACLE", "19", "SYSIBM", "DATE", null, "N", "N", null });
                // Columns added after the row already exists start as DBNull in that row, which
                // makes the four remote bounds the null case under test.
                table.Columns.Add("REMOTE_LOWER_LEN", typeof(int));
                table.Columns.Add("REMOTE_UPPER_LEN", typeof(int));
                table.Columns.Add("REMOTE_LOWER_SCALE", typeof(short));
                table.Columns.Add("REMOTE_UPPER_SCALE", typeof(short));
                return table;
            });

            // No call follows the constructor before the asserts, so the editor must read the row
            // while it is constructed.
            var mapping = new TypeMappingProperty(new TypeMappingTrl(conn.TypeTrlPath + "TYPEMAPPING/QUEST_SCHEMA_PLACE_HOLDER/MY_DATE", conn));

            // A matching Name shows the row was read, so the null bounds below come from it and
            // not from an editor left unloaded.
            Assert.Equal("MY_DATE", mapping.Name);
            Assert.Null(mapping.RemoteLowerLen);
            Assert.Null(mapping.RemoteUpperLen);
            Assert.Null(mapping.RemoteLowerScale);
            Assert.Null(mapping.RemoteUpperScale);
        }
    }
}
