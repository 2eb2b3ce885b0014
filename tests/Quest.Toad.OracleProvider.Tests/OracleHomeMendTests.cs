/*
 * Checks that an Oracle home wrapped in ToadOracleHome keeps its name and path through an XML
 * serialization round trip.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Devart.Data.Oracle;
using Quest.Toad.Oracle;
using Xunit;

namespace Quest.Toad.OracleProvider.Tests
{
    public class OracleHomeMendTests
    {
        [Fact]
        public void XmlRoundTripKeepsNameAndPath()
        {
            // OracleHome is built through a non-public constructor with four strings; the first is
            // expected back as Name and the third as Path.
            var home = (OracleHome)Activator.CreateInstance(typeof(OracleHome), BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { "OraClient19Home1", "AMERICAN_AMERICA.AL32UTF8", "client19", "client19/network/admin" }, null);
            var serializer = new XmlSerializer(typeof(ToadOracleHome));
            var text = new StringWriter();
            serializer.Serialize(text, new ToadOracleHome(home));

            // Reads the XML written above back into a new object, so only what serialization kept
            // can reach the copy.
            var copy = (ToadOracleHome)serializer.Deserialize(new StringReader(text.ToString()));

            Assert.Equal("OraClient19Home1", copy.Name);
            Assert.Equal("client19", copy.Path);
        }
    }
}
