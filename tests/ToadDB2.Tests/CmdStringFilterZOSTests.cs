/*
 * Checks that a cloned z/OS thread filter keeps each criterion's type and values, by rendering the
 * copy's criteria as DISPLAY THREAD text.
 */
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Filter.CmdStringFilter_ZOS;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>z/OS thread filter: the DISPLAY THREAD criteria of a copied filter.</summary>
    public class CmdStringFilterZOSTests
    {
        [Fact]
        public void ClonedThreadFilter_KeepsTheEnteredValues()
        {
            var filter = new ThreadFilterInfo();
            filter.ConnectionName.CriteriaType = CmdStringCriteriaType1_ZOS.StartWith;
            filter.ConnectionName.Values = new[] { "SERVER" };
            filter.LUWid.CriteriaType = CmdStringCriteriaType2_ZOS.Equals;
            filter.LUWid.Values = new[] { "NET.LU.1", "NET.LU.2" };
            filter.RRSURid.CriteriaType = CmdStringCriteriaType3_ZOS.Equals;
            filter.RRSURid.Values = new[] { "b1c2" };

            var copy = (ThreadFilterInfo)filter.Clone();

            // The expected text shows how rendering works: StartWith appends an asterisk (SERVER
            // becomes SERVER*), several values are joined by a comma and a space inside one pair
            // of parentheses, and the lower-case b1c2 comes out as B1C2.
            Assert.Equal("(SERVER*)", copy.ConnectionName.GetSql());
            Assert.Equal("(NET.LU.1, NET.LU.2)", copy.LUWid.GetSql());
            Assert.Equal("(B1C2)", copy.RRSURid.GetSql());
        }
    }
}
