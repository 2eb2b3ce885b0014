using System.Reflection;
using Quest.Toad.DB2.ZosDatasetList;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The z/OS dataset list: the search mask the user types, completed for the catalog query.</summary>
    public class ZosDatasetListMendTests
    {
        [Fact]
        public void MaskWithOneAsteriskInEachOfTwoNodes_IsAccepted()
        {
            var args = new object[] { "prod*.copy*", null };

            bool valid = (bool)typeof(ZosDatasetList).GetMethod("formatMask", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new ZosDatasetList(), args);

            Assert.True(valid);
            Assert.Equal("PROD*.COPY*.**", args[1]);
        }
    }
}
