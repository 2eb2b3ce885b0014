/*
 * Checks that JSON escaping turns a newline and a tab into their escape sequences and doubles a
 * literal backslash.
 */
using Xunit;

namespace RALLEREXService.Common.Tests
{
    public class UtilsMendTests
    {
        [Fact]
        public void EscapeJsonString_EscapesControlCharactersAndKeepsBackslashLetters()
        {
            Assert.Equal("line1\\nC:\\\\new\\tx", Utils.EscapeJsonString("line1\nC:\\new\tx"));
        }
    }
}
