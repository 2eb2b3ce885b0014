/*
 * Checks two behaviours of DB2ToadTimeStamp: wrapping a null timestamp-with-time-zone reports
 * IsNull, and a custom day-first format keeps every fractional-second digit.
 */
using System.Globalization;
using IBM.Data.DB2Types;
using Quest.Toad.DB2.Types;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>DB2 timestamps read from the database and shown with a format.</summary>
    public class DB2ToadTimeStampMendTests
    {
        [Fact]
        public void NullTimestampWithTimeZone_IsNull()
        {
            Assert.True(new DB2ToadTimeStamp(DB2TimeStampOffset.Null).IsNull);
        }

        [Fact]
        public void DayFirstFormat_ShowsTheFraction()
        {
            var value = new DB2ToadTimeStamp(DB2TimeStamp.Parse("2024-05-06-07.08.09.123456"));

            // The ffffff pattern asks for six fraction digits, so the parsed .123456 must come
            // through whole after the date and time are reordered.
            Assert.Equal("06.05.2024 07:08:09.123456", value.ToString("dd.MM.yyyy HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
        }
    }
}
