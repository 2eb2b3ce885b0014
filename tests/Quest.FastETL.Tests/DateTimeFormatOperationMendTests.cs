/*
 * Checks that a time-only format with the T specifier formats a TimeSpan as today's date plus that
 * span in the culture's long time pattern, and reports that pattern as its .NET format string.
 */
using System;
using System.Globalization;
using Quest.FastETL.Format;
using Xunit;

namespace Quest.FastETL.Tests
{
    public class DateTimeFormatOperationMendTests
    {
        [Fact]
        public void FreshTimeOnlyFormat_FormatsTimeSpanAndGivesItsPattern()
        {
            string pattern = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            var time = new TimeSpan(1, 30, 0);

            BaseFormatOperation format = FormatOperationFactory.GetFormatOperation(FormatType.TimeOnly, "T");
            Assert.Equal((DateTime.Today + time).ToString(pattern, CultureInfo.CurrentCulture), format.GetFormatedString(time));

            // A new format object is made, so the pattern check does not depend on the earlier
            // formatting call.
            format = FormatOperationFactory.GetFormatOperation(FormatType.TimeOnly, "T");
            Assert.Equal(pattern, format.GetDotNetFormatString());
        }
    }
}
