/*
 * Checks that DB2 application status codes turn into readable captions, and that any other text
 * passes through unchanged.
 */
using Quest.Toad.DB2.Trl.LUWDatabase;
using Xunit;

namespace ToadDB2.Tests
{
    public class ApplStatusTests
    {
        [Fact]
        public void KnownStatusIsShownInWordsAndOtherTextAsItIs()
        {
            Assert.Equal("Lock-wait", ApplStatus.GetApplStatusCaption("5"));
            // The padded " 4 " still maps to its caption, so the code is trimmed before it is
            // looked up; the unknown 99 and a symbolic name come back as given.
            Assert.Equal("UOW Waiting", ApplStatus.GetApplStatusCaption(" 4 "));
            Assert.Equal("99", ApplStatus.GetApplStatusCaption("99"));
            Assert.Equal("SQLM_UOWWAIT", ApplStatus.GetApplStatusCaption("SQLM_UOWWAIT"));
        }
    }
}
