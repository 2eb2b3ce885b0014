using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Parameters;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Database and instance configuration: parameter codes shown as names and written back as codes.</summary>
    public class ConfigParameterTests
    {
        [Fact]
        public void CodesReadAsNamesAndNamesWriteBackAsCodes()
        {
            var v11 = new DatabaseVersion(11, 5);

            Assert.Equal("SERVER_ENCRYPT", ShowParametersTrl.XlateFromValue("AUTHENTICATION", "4", v11));
            Assert.Equal("4", ShowParametersTrl.XlateToValue("AUTHENTICATION", "SERVER_ENCRYPT", v11));
            Assert.Equal("/db2/data", ShowParametersTrl.XlateFromValue("DFTDBPATH", "/db2/data", v11));
            // Version 8 and older take 0 for the log archive method; later versions take the text.
            Assert.Equal("0", ShowParametersTrl.XlateToValue("LOGARCHMETH1", "LOGRETAIN", new DatabaseVersion(8, 2)));
            Assert.Equal("LOGRETAIN", ShowParametersTrl.XlateToValue("LOGARCHMETH1", "LOGRETAIN", v11));
        }
    }
}
