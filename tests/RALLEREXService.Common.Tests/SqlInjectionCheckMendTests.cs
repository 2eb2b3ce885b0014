using RALLEREXService.Common.Extensions;
using Xunit;

namespace RALLEREXService.Common.Tests
{
    /// <summary>
    /// The injection checks that the artifact content, sample data and execution requests run on
    /// their filter and parameters.
    /// </summary>
    public class SqlInjectionCheckMendTests
    {
        [Fact]
        public void IsStripSQLInjection_DataChangingKeywordInAnyCaseIsCaught_ColumnNameIsNot()
        {
            Assert.True("1=1; delete from orders".IsStripSQLInjection());
            Assert.True(Utils.IsStripSQLInjection("x'); Drop table orders"));
            Assert.False("last_update > '2020-01-01'".IsStripSQLInjection());
            Assert.False(Utils.IsStripSQLInjection("LAST_UPDATE = 1"));
        }
    }
}
