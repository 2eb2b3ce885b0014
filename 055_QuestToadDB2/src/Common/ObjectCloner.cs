/*
 * Copies objects through BinaryFormatter: Clone writes the whole object graph to a memory stream
 * and reads back a deep copy, while GetBytes and GetObject do the two halves separately so the
 * bytes can be kept in between.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Quest.Toad.DB2.Common
{
    public static class ObjectCloner
    {
        public static T Clone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);                
                // Serialize leaves the stream at its end, so without this rewind Deserialize would
                // find nothing to read.
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }

        public static byte[] GetBytes(object obj)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        public static T GetObject<T>(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                var formatter = new BinaryFormatter();
                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
