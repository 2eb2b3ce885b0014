using Quest.Toad.DB2.Wizards.DatabaseLUW;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The database wizard's tablespace options, compared with the defaults to decide whether they are scripted.</summary>
    public class DatabaseTSPropertiesMendTests
    {
        [Fact]
        public void OverheadChangedFromTheDefault_MakesTheTablespaceDiffer()
        {
            var database = new DatabaseProperties("DB2", "11.5.0", "SAMPLE");
            var defaults = new DatabaseTSProperties(database);
            var edited = (DatabaseTSProperties)defaults.Clone();

            edited.Overhead = 3.5m;

            Assert.False(edited.Equals(defaults));
        }
    }
}
