using Quest.Toad.DB2.Trl.BufferPool;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Buffer pool properties: the CREATE BUFFERPOOL statement scripted from the catalog row.</summary>
    public class BufferPoolPropertyTrlTests
    {
        [Fact]
        public void Version9AndLater_ScriptsTheDdlWithoutAnEstoreColumn()
        {
            DB2AnsweringConnection.Start();
            // The 9.1 and later catalog query has no ESTORE column; one row for a pool without partition exceptions.
            var conn = DB2AnsweringConnection.Connect("DB2", "11.5.0", query => DB2AnsweringConnection.Rows(
                new[] { "BPNAME", "BUFFERPOOLID", "DBPGNAME", "NUMBLOCKPAGES", "BLOCKSIZE", "NPAGES", "PAGESIZE", "DBPARTITIONNUM", "EXCEPTNPAGES" },
                new object[] { "BP8K", "2", "", "0", "0", "1000", "8192", null, null }));
            var properties = new BufferPoolPropertyTrl(conn.TypeTrlPath + "BUFFERPOOL/QUEST_SCHEMA_PLACE_HOLDER/BP8K", conn);

            Assert.False(properties.ExtendedStorage);
            Assert.StartsWith("CREATE BUFFERPOOL \"BP8K\" \nSIZE 1000 PAGESIZE 8192 NOT EXTENDED STORAGE ", properties.GetBufferPoolDDL().Replace("\r\n", "\n"));
        }
    }
}
