/*
 * Checks the WHERE conditions that the DB2 browser list filters build: case handling, type codes
 * written as literals, and clones that are independent of their source.
 */
using System.Collections.Generic;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Filter;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Browser filters of the DB2 lists: the WHERE condition they build.</summary>
    public class DB2SqlFilterInfoTests
    {
        private static string Condition(SqlFilterInfo filter, List<object> parameters = null)
        {
            // BuildCondition appends the bound values to the list it is given, in placeholder
            // order, so a fresh list is passed when the caller does not need them.
            return filter.BuildCondition(parameters ?? new List<object>());
        }

        [Theory]
        [InlineData(true, "GRANTEE = :f1", "Bob")]
        [InlineData(false, "LOWER(GRANTEE) = :f1", "bob")]
        public void NewFilterMatchesCaseAsTheBrowserSettingSays(bool caseSensitive, string expected, string value)
        {
            // BrowserSettings.Instance is shared, so the setting is restored in finally. It is
            // changed before the filter is created, and the expected condition follows it.
            bool saved = BrowserSettings.Instance.UseCaseSensitiveFiltering;
            try
            {
                BrowserSettings.Instance.UseCaseSensitiveFiltering = caseSensitive;
                var filter = new UserFilterInfo();
                filter.Name.Operator = StringFilterOperator.Equal;
                filter.Name.Value = "Bob";
                var parameters = new List<object>();

                Assert.Equal(expected, Condition(filter, parameters));
                Assert.Equal(new object[] { value }, parameters);
            }
            finally
            {
                BrowserSettings.Instance.UseCaseSensitiveFiltering = saved;
            }
        }

        [Fact]
        public void CaseInsensitiveFilterComparesTypeCodesAsStored()
        {
            // Even with case sensitivity off, the type codes are written into the SQL as
            // upper-case literals, with no LOWER call.
            Assert.Equal("WRAPTYPE IN ('R')", Condition(new WrapperFilterInfo { CaseSensitive = false, Wraptype = WrapperFilterInfo.WraptypeEnum.Relational }));
            Assert.Equal("OPERATIVE IN ('Y')", Condition(new PlanFilterInfo { CaseSensitive = false, Operative = PlanFilterInfo.AnyNoYesEnum.Yes }));
            Assert.Equal("ENFORCED IN ('N')", Condition(new ConstraintFilterInfoLUW { CaseSensitive = false, Enforced = ConstraintFilterInfoLUW.YesNoAnyEnum.No }));
        }

        [Fact]
        public void CloneKeepsTheNameConditionAndIsIndependent()
        {
            foreach (SqlFilterInfo filter in new SqlFilterInfo[] { new UserFilterInfo(), new DBPartitionGroupFilterInfo() })
            {
                filter.CaseSensitive = true;
                filter.Name.Operator = StringFilterOperator.Like;
                filter.Name.Value = "APP%";
                string original = Condition(filter);

                var copy = (SqlFilterInfo)filter.Clone();
                Assert.Equal(original, Condition(copy));
                // Changing the copy's name value leaves the original's value as it was, so the
                // clone does not share the Name object.
                copy.Name.Value = "OTHER%";
                Assert.Equal("APP%", filter.Name.Value);
            }
        }
    }
}
