/*
 * Round-trips objects through BinaryFormatter and Base64 text. Both directions swallow every
 * exception and return null, so a null result cannot tell failure from a null value. Types passed
 * in must be marked serializable for BinaryFormatter to accept them.
 */
using System;


using System.Linq;



using System.IO;

using System.Runtime.Serialization.Formatters.Binary;



namespace Quest.Analytics.Utils

{
    public static class SerializeData

    {



        // Serializes an object



        public static string SerializeToString(object o)
        {

            string f = null;



            try
            {

                using (MemoryStream strm = new MemoryStream())
                {

                    BinaryFormatter fmt = new BinaryFormatter();

                    fmt.Serialize(strm, o);

                    strm.Seek(0, SeekOrigin.Begin);

                    // ToArray copies the whole buffer regardless of position.
                    f = Convert.ToBase64String(strm.ToArray());

                }

            }

            catch

            {

                f = null;

            }

            return f;

        }





        // Deserializes a base64 string encoded object



        public static object DeserializeFromString(string base64Data)
        {

            object o = null;

            try
            {

                using (MemoryStream strm = new MemoryStream())
                {

                    byte[] encodedBytes = Convert.FromBase64String(base64Data);

                    strm.Seek(0, SeekOrigin.Begin);

                    strm.Write(encodedBytes, 0, encodedBytes.Length);

                    BinaryFormatter fmt = new BinaryFormatter();

                    // Write leaves the position at the end, so the stream is rewound before
                    // Deserialize reads from it.
                    strm.Seek(0, SeekOrigin.Begin);

                    o = fmt.Deserialize(strm);

                }

            }

            catch

            {

                o = null;

            }

            return o;

        }

    }

}
