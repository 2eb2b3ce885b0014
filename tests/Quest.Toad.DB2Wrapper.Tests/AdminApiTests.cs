/*
 * Checks how the admin API turns a communication area into errors. A negative return code raises
 * an AdminApiException that carries the code, the error tokens, the state and a message built from
 * the code. A positive code, or an area left at its defaults, passes. Attaching without the client
 * installed fails, and Detach afterwards is harmless.
 */
using System;
using Quest.Data.DB2.Admin;
using Xunit;

namespace Quest.Toad.DB2Wrapper.Tests
{
    public class AdminApiTests
    {
        [Fact]
        public void CheckSQLCAErrorMessage_ThrowsOnErrorCode_WithItsTokensAndState()
        {
            var api = new AdminApi();
            var ca = new SqlCommunicationArea { ReturnCode = -1013, ErrorTokens = "SAMPLE", State = "42705" };

            var ex = Assert.Throws<AdminApiException>(() => api.CheckSQLCAErrorMessage(ca));

            Assert.Equal(-1013, ex.ErrorCode);
            // SqlErrMC is indexed, so a single token comes back as its first element.
            Assert.Equal("SAMPLE", ex.SqlErrMC[0]);
            Assert.Equal("42705", ex.get_SqlState);
            Assert.Contains("SQL1013N", ex.Message);
        }

        [Fact]
        public void CheckSQLCAErrorMessage_LetsWarningsPass()
        {
            var api = new AdminApi();
            api.CheckSQLCAErrorMessage(new SqlCommunicationArea { ReturnCode = 100 });
            api.CheckSQLCAErrorMessage(new SqlCommunicationArea());
        }

        [Fact]
        public void Attach_FailsWithoutTheDB2Client()
        {
            using (var api = new AdminApi())
            {
                Assert.ThrowsAny<Exception>(() => api.Attach("DB2", "user", "pw"));
                api.Detach(); // nothing was attached: nothing to undo
            }
        }
    }
}
