/*
 * Checks that the Oracle ETL provider writes a date constant as a TO_DATE call whose date and time
 * fields carry no leading zeros.
 */
using System;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class EtlSqlTests
    {
        [Fact]
        public void DateConstantIsToDateWithUnpaddedFields()
        {
            var provider = new OracleETLProvider("Oracle", null);

            string sql = provider.SelectDateConstant(null, new DateTime(2024, 3, 7, 9, 5, 0));

            Assert.Equal("TO_DATE('2024-3-7 9:5:0', 'YYYY-MM-DD HH24:MI:SS')", sql);
        }
    }
}
