/*
 * Checks that ToInt parses numeric text and falls back to the supplied default when the text is
 * not a number.
 */
using RALLEREXService.Common.Extensions;
using Xunit;

namespace RALLEREXService.Common.Tests
{
    public class StringExtensionMendTests
    {
        [Fact]
        public void ToInt_NonNumericText_ReturnsGivenDefault()
        {
            Assert.Equal(7, "abc".ToInt(7));
            Assert.Equal(12, "12".ToInt(7));
        }
    }
}
