/*
 * One xUnit test round-trips ProfilingOptions with a ToadProfileSource through ToXml and FromXml
 * and reads its Sql back, then hands FromXml a document naming System.Version as the source type
 * and expects InvalidOperationException.
 */
using System;
using Quest.FastETL.Profiling;
using Quest.Toad.Profiling;
using Xunit;

namespace Quest.FastETL.Tests
{
    public class ProfilingOptionsSourceMendTests
    {
        [Fact]
        public void FromXml_ReadsTheProfileSourceBackAndRefusesAnOutsideType()
        {
            var options = new ProfilingOptions { SourceInformation = new ToadProfileSource { Sql = "select 1" } };
            string xml = ProfilingOptions.ToXml(options);

            Assert.Equal("select 1", ((ToadProfileSource)ProfilingOptions.FromXml(xml).SourceInformation).Sql);

            // The text from the first SourceInformation tag on is replaced by an element of the
            // outside type plus the closing root tag.
            string outside = xml.Substring(0, xml.IndexOf("<SourceInformation", StringComparison.Ordinal))
                + "<SourceInformation Type=\"System.Version, mscorlib\"><Version /></SourceInformation></ProfilingOptions>";
            Assert.Throws<InvalidOperationException>(() => ProfilingOptions.FromXml(outside));
        }
    }
}
