/*
 * Checks that a number format, N2 here, passes values it cannot format as numbers through as text:
 * a plain string and a SqlString both come back unchanged.
 */
using System.Data.SqlTypes;
using Quest.FastETL.Format;
using Xunit;

namespace Quest.FastETL.Tests
{
    public class BaseFormatOperationMendTests
    {
        [Fact]
        public void GetFormatedString_FormatsValuesThatAreNotFormattable()
        {
            BaseFormatOperation format = FormatOperationFactory.GetFormatOperation(FormatType.Number, "N2");

            Assert.Equal("abc", format.GetFormatedString("abc"));
            // SqlString comes back as its text, not its type name.
            Assert.Equal("xyz", format.GetFormatedString(new SqlString("xyz")));
        }
    }
}
