/*
 * Checks that DB2 values written to and read back from the grid cache come back as their own types
 * and contents.
 */
using System.IO;
using IBM.Data.DB2Types;
using Quest.FastData;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Types;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Cached grid values: each DB2 value reads back as the type it was written as.</summary>
    public class DB2SerializersTests
    {
        private static object RoundTrip(object value)
        {
            // Init runs before each serializer lookup, on every round trip, so repeated calls must
            // work.
            DB2Serializers.Init();
            // The serializer is chosen by the value's runtime type, which is why the read-back
            // type can be compared with it.
            FastSerialize serializer = FastSerialize.GetSerializer(value.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(new BinaryWriter(stream), value);
                // The stream is rewound so that Deserialize reads from the first byte written.
                stream.Position = 0;
                return serializer.Deserialize(new BinaryReader(stream));
            }
        }

        [Fact]
        public void BlobAndDecimalFloatReadBackAsTheirOwnTypes()
        {
            object blob = RoundTrip(new DB2Blob(new byte[] { 1, 2, 3 }));
            object decfloat = RoundTrip(new DB2ToadDecimalFloat(12.5m));

            Assert.IsType<DB2Blob>(blob);
            Assert.Equal(new byte[] { 1, 2, 3 }, ((DB2Blob)blob).Value);
            // For the decimal float, only the type is checked, not the value.
            Assert.IsType<DB2ToadDecimalFloat>(decfloat);
        }
    }
}
