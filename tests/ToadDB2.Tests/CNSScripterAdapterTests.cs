/*
 * Checks how connection type names map to the scripter's database kind: DB2 to UDB, DB2ZOS to ZOS,
 * and any other name to the enum's default value.
 */
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2.ScriptGeneration;
using Xunit;

namespace ToadDB2.Tests
{
    public class CNSScripterAdapterTests
    {
        [Fact]
        public void LuwAndZosConnectionsAreDifferentDatabaseKinds()
        {
            DBInd luw = CNSScripterAdapter.SwitchDatabaseType("DB2");
            DBInd zos = CNSScripterAdapter.SwitchDatabaseType("DB2ZOS");

            Assert.Equal(DBInd.UDB, luw);
            Assert.Equal(DBInd.ZOS, zos);
            Assert.NotEqual(luw, zos);
        }

        [Fact]
        public void OtherConnectionTypesGiveTheDefaultKind()
        {
            // ORACLE has no mapping of its own, so the result is default(DBInd), whatever member
            // that happens to be.
            Assert.Equal(default(DBInd), CNSScripterAdapter.SwitchDatabaseType("ORACLE"));
        }
    }
}
