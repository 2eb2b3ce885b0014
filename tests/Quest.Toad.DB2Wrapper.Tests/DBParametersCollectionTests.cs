/*
 * With DatabaseLUWActionOptionsItemIdle.CanCreate off, a parameter collection built for a database
 * stays empty. The static flag is set back in finally, so later tests see it on.
 */
using Quest.Toad.DB2;
using Quest.Toad.DB2Wrapper;
using Xunit;

namespace Quest.Toad.DB2Wrapper.Tests
{
    public class DBParametersCollectionTests
    {
        [Fact]
        public void WithoutTheAdminDll_TheCollectionIsEmpty()
        {
            DatabaseLUWActionOptionsItemIdle.CanCreate = false;
            try
            {
                var parameters = new DBParametersCollection("SAMPLE", "u", "p", new int[] { 11, 5, 0 });

                Assert.Equal(0, parameters.Count);
            }
            finally
            {
                DatabaseLUWActionOptionsItemIdle.CanCreate = true;
            }
        }
    }
}
