using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.SpecialRegisters;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The special registers node of a mainframe connection: the register list of the server's version.</summary>
    public class SpecialRegistersListTrlTests
    {
        [Theory]
        [InlineData("10.1.0")]
        [InlineData("11.1.0")]
        [InlineData("12.1.0")]
        public void ZosRegisters_AreReadWithTheListOfTheServerVersion(string version)
        {
            DB2AnsweringConnection.Start();
            var sent = new List<IDbCommand>();
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", version, query => new DataTable(), sent);
            // The node as the special registers editor makes it.
            var registers = new SpecialRegistersListTrl(conn.TypeTrl.Location + "REGISTERS/QUEST_SCHEMA_PLACE_HOLDER", conn);

            registers.GetTrls();

            Assert.Equal(SpecialRegistersListTrl.SpecialRegistersSqlZOS(new DatabaseVersion(version)), sent.Single().CommandText);
        }
    }
}
