/*
 * Writes and reads AseDecimal values as a one-byte tag followed by its payload. Tag 0 is null, 1
 * is DBNull, and 2 is a System.Decimal. Tag 3 is precision, scale, a length byte and the raw bytes
 * of the private _value field, which is read by reflection. Objects that are not AseDecimal, and
 * any object when that field lookup failed, take the decimal form, parsed from ToString. Init
 * registers an instance for the AseDecimal type.
 */
using System;
using System.IO;
using Quest.FastData;

namespace Quest.Toad.SAP.Editors
{
    [Serializable]
	public sealed class FastAseDecimalSerialize : FastSerialize
    {
        readonly System.Reflection.FieldInfo info;

        public FastAseDecimalSerialize()
        {
            // Looked up once per instance. It is null when the field is absent, which routes every
            // value to tag 2.
            info = typeof (Sybase.Data.AseClient.AseDecimal).GetField("_value", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        }

        public override object Deserialize(BinaryReader inStream)
        {
            var type = inStream.ReadByte();

            switch (type)
            {
                case 0:
                    return null;
                case 1:
                    return System.DBNull.Value;
                case 2:
                    return inStream.ReadDecimal();
                // Any tag above 2 is read as the raw form, in the same order in which Serialize
                // writes it.
                default:
                    int precision = inStream.ReadInt32();
                    int scale = inStream.ReadInt32();
                    var length = inStream.ReadByte();
                    var value = inStream.ReadBytes(length);
                    return new Sybase.Data.AseClient.AseDecimal(precision, scale, value);
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
                outStream.Write((byte)0);
            else
            {
                if (obj is DBNull)
                    outStream.Write((byte)1);
                else
                {
                    // Expecting that this does not happen frequently hence check for type preformed it on per use
                    if (info == null || !(obj is Sybase.Data.AseClient.AseDecimal))
                    {
                        outStream.Write((byte)2);
                        // Tag 2 values come back from Deserialize as a decimal, not as an
                        // AseDecimal.
                        outStream.Write(Convert.ToDecimal(obj.ToString()));
                    }
                    else
                    {
                        var value = (Sybase.Data.AseClient.AseDecimal)obj;
                        outStream.Write((byte)3);
                        outStream.Write(value.Precision);
                        outStream.Write(value.Scale);

                        var byteValue = (byte[])info.GetValue(value);

                        // Deserialize reads exactly this many bytes back, so the count has to fit
                        // in one byte.
                        outStream.Write((byte)byteValue.Length);                        
                        outStream.Write(byteValue);
                    }
                }
            }
            // Every path returns true.
            return true;
        }

        public static void Init()
        {
			RegisterTypeSerializer(typeof(Sybase.Data.AseClient.AseDecimal), new FastAseDecimalSerialize());
        }
    }
}
