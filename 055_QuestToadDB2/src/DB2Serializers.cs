/*
 * Registers a FastSerialize codec for each DB2 provider value type and Toad wrapper, and defines
 * those codecs. Each Serialize writes a leading tag, then a payload, and the matching Deserialize
 * reads the same tag and layout, so both sides must change together. The tag separates a C# null,
 * DBNull, the DB2 type's own null and a real value. Binary and blob codecs fold the tag into an
 * Int32 length using negative values, while the rest use one byte. One codec handles both DB2Time
 * and DB2ToadTime. The Toad decimal codecs fall back to text for precisions above 29.
 */
namespace Quest.Toad.DB2
{
    using System;

    using System.IO;

    using IBM.Data.DB2Types;
    
    using Quest.FastData;
    using Quest.Toad.DB2.Types;

    /// <summary>
    /// Init must run before FastSerialize meets any of these types. Otherwise it has no codec
    /// registered for them.
    /// </summary>
    public static class DB2Serializers
    {
        public static void Init()
        {
            FastSerialize.RegisterTypeSerializer(typeof(DB2Binary), new DB2BinarySerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Blob), new DB2BlobSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Clob), new DB2ClobSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Date), new DB2DateSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Decimal), new DB2DecimalSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2DecimalFloat), new DB2DecimalFloatSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Double), new DB2DoubleSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Int16), new DB2Int16Serialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Int32), new DB2Int32Serialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Int64), new DB2Int64Serialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Real), new DB2RealSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Real370), new DB2Real370Serialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2String), new DB2StringSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2Time), new DB2TimeSerialize());
            // DB2ToadTime shares the DB2Time codec, which shifts its tags up by 2 so that
            // Deserialize can tell which of the two types to rebuild.
            FastSerialize.RegisterTypeSerializer(typeof(DB2ToadTime), new DB2TimeSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2TimeStamp), new DB2TimeStampSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2ToadTimeStamp), new DB2ToadTimeStampSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2ToadDate), new DB2ToadDateSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2ToadDecimal), new DB2ToadDecimalSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2ToadDecimalFloat), new DB2ToadDecimalFloatSerialize());
            // These two types get FastCantSerialize instead of a codec of their own.
            FastSerialize.RegisterTypeSerializer(typeof(DB2RowId), new FastCantSerialize());
            FastSerialize.RegisterTypeSerializer(typeof(DB2XsrObjectId), new FastCantSerialize());
        }

    }

    /// <summary>
    /// The layout is one Int32 header, then the bytes. The header -1 means null, -2 means DBNull
    /// and -3 means a null DB2Binary. Any other header is the byte count. For example, a 3-byte
    /// value writes 3 followed by the 3 bytes, 7 bytes in all.
    /// </summary>
    [Serializable]
    internal sealed class DB2BinarySerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            // The header serves as both the tag and the length, so a non-negative count can never
            // collide with the sentinels.
            int size = inStream.ReadInt32();
			
            switch (size)
            {
                case -1:
                    return null;

                case -2:
                    return DBNull.Value;

                case -3:
                    // A null DB2Binary is rebuilt as the type's default value.
                    return default(DB2Binary);

                default:
                    // BinaryReader.ReadBytes returns fewer bytes than asked if the stream ends
                    // early.
                    return new DB2Binary(inStream.ReadBytes(size));
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            // null and DBNull are tested before the cast below, because casting DBNull to
            // DB2Binary would throw InvalidCastException.
            if (obj == null)
            {
                outStream.Write((int)-1);
            }
            else if (obj is DBNull)
            {
                outStream.Write((int)-2);
            }
            else
            {
                // Any object that is not a DB2Binary throws InvalidCastException here.
                DB2Binary value = (DB2Binary)obj;

                if (value.IsNull)
                {
                    outStream.Write((int)-3);
                }
                else
                {
                    byte[] data = value.Value;

                    // An empty array writes a header of 0 and no bytes. It reads back as an empty
                    // DB2Binary, not as the -3 null.
                    outStream.Write(data.Length);
                    outStream.Write(data, 0, data.Length);
                }
            }

            return(true);
        }
    }
    
    /// <summary>
    /// Uses the same Int32 length-or-sentinel layout as the binary codec, but a null blob comes
    /// back as DB2Blob.Null.
    /// </summary>
    [Serializable]
    internal sealed class DB2BlobSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            int size = inStream.ReadInt32();
			
            switch (size)
            {
                case -1:
                    return null;

                case -2:
                    return DBNull.Value;

                case -3:
                    return DB2Blob.Null;

                default:
                    // The header is the exact byte count written by Serialize, so reading consumes
                    // exactly one value.
                    return new DB2Blob(inStream.ReadBytes(size));
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((int)-1);
            }
            else if (obj is DBNull)
            {
                outStream.Write((int)-2);
            }
            else
            {
                DB2Blob value = (DB2Blob)obj;

				if (value.IsNull)
                {
                    outStream.Write((int)-3);
                }
				else
				{
					byte[] data = value.Value;
					
					outStream.Write(data.Length);
					// The count is written before the bytes because Deserialize reads it first to
					// know how many bytes follow.
					outStream.Write(data, 0, data.Length);
				}
            }

            return(true);
        }
    }
    
    /// <summary>
    /// The layout is one tag byte, 0 through 3, and tag 3 is followed by the text as a BinaryWriter
    /// length-prefixed UTF-8 string.
    /// </summary>
    [Serializable]
    internal sealed class DB2ClobSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return DB2Clob.Null;

                default:
                    // Any tag above 2 is read as a value, not only 3.
                    return new DB2Clob(inStream.ReadString());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                // Throws InvalidCastException for objects other than DB2Clob.
                DB2Clob value = (DB2Clob)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }
            }

            return(true);
        }
    }
    
    /// <summary>
    /// The date travels as DateTime.ToBinary, a single Int64 that also keeps the DateTime Kind.
    /// </summary>
    [Serializable]
    internal sealed class DB2DateSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return DB2Date.Null;

                default:
                    // FromBinary reverses ToBinary, so the Kind the date was written with is
                    // restored.
                    return new DB2Date(DateTime.FromBinary(inStream.ReadInt64()));
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2Date value = (DB2Date)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value.ToBinary());
                }
            }

            return true;
        }
    }
    
    /// <summary>
    /// A value is tag 3 plus the 16-byte decimal that BinaryWriter writes, 17 bytes in all.
    /// </summary>
    [Serializable]
    internal sealed class DB2DecimalSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return DB2Decimal.Null;

                default:
                    return new DB2Decimal(inStream.ReadDecimal());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2Decimal value = (DB2Decimal)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }
            }

            return(true);
        }
    }

    /// <summary>
    /// Has the same tag layout as the DB2Decimal codec. The payload is read back with ReadDecimal,
    /// so the written Value must use the decimal Write overload.
    /// </summary>
    [Serializable]
    internal sealed class DB2DecimalFloatSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return DB2DecimalFloat.Null;

                default:
                    return new DB2DecimalFloat(inStream.ReadDecimal());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2DecimalFloat value = (DB2DecimalFloat)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }

            }

            return(true);
        }
    }
    
    /// <summary>
    /// A value is tag 3 plus an 8-byte double.
    /// </summary>
    [Serializable]
    internal sealed class DB2DoubleSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return DB2Double.Null;

                default:
                    return new DB2Double(inStream.ReadDouble());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2Double value = (DB2Double)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }

            }

            return(true);
        }
    }
    
    /// <summary>
    /// A value is tag 3 plus 2 bytes. The DB2 null comes back as the type's default value rather
    /// than a named Null.
    /// </summary>
    [Serializable]
    internal sealed class DB2Int16Serialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return default(DB2Int16);

                default:
                    return new DB2Int16(inStream.ReadInt16());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2Int16 value = (DB2Int16)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }
            }

            return(true);
        }
    }
    
    /// <summary>
    /// A value is tag 3 plus 4 bytes, 5 bytes in all. For example, 42 writes 03 then 2A 00 00 00 in
    /// little-endian order.
    /// </summary>
    [Serializable]
    internal sealed class DB2Int32Serialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return default(DB2Int32);

                default:
                    return new DB2Int32(inStream.ReadInt32());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2Int32 value = (DB2Int32)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }
            }

            return(true);
        }
    }

    /// <summary>
    /// A value is tag 3 plus 8 bytes, 9 bytes in all.
    /// </summary>
    [Serializable]
    internal sealed class DB2Int64Serialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return default(DB2Int64);

                default:
                    return new DB2Int64(inStream.ReadInt64());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2Int64 value = (DB2Int64)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }
            }

            return(true);
        }
    }
    
    /// <summary>
    /// A value is tag 3 plus a 4-byte single.
    /// </summary>
    [Serializable]
    internal sealed class DB2RealSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return default(DB2Real);

                default:
                    return new DB2Real(inStream.ReadSingle());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2Real value = (DB2Real)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }
            }

            return(true);
        }
    }
    
    /// <summary>
    /// Its payload is also read and written as a 4-byte single, the same as DB2Real.
    /// </summary>
    [Serializable]
    internal sealed class DB2Real370Serialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return default(DB2Real370);

                default:
                    return new DB2Real370(inStream.ReadSingle());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2Real370 value = (DB2Real370)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }
            }

            return(true);
        }
    }
    
    /// <summary>
    /// Tag 3 is followed by a BinaryWriter length-prefixed string, and the null case comes back as
    /// default(DB2String).
    /// </summary>
    [Serializable]
    internal sealed class DB2StringSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return default(DB2String);

                default:
                    return new DB2String(inStream.ReadString());
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2String value = (DB2String)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.Value);
                }
            }

            return(true);
        }
    }
    
    /// <summary>
    /// DB2Time uses tags 2 (null) and 3 (value). DB2ToadTime uses 4 (null) and 5 (value). The
    /// payload is TimeSpan ticks as an Int64. For example, a non-null DB2ToadTime writes 3 + 2 = 5,
    /// which falls to the default branch on read and is wrapped again.
    /// </summary>
    [Serializable]
    internal sealed class DB2TimeSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return DB2Time.Null;

                case 3:
                    // Ticks convert back to a TimeSpan exactly, so the time of day round-trips
                    // without loss.
                    return new DB2Time(TimeSpan.FromTicks(inStream.ReadInt64()));


                case 4:
                    return default(DB2ToadTime); //because we share the serializer with DB2ToadTime

                default:
                    // Any tag of 5 or more lands here and is rebuilt as a DB2ToadTime that wraps a
                    // DB2Time.
                    return new DB2ToadTime(new DB2Time(TimeSpan.FromTicks(inStream.ReadInt64())));
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                int offset;

                DB2Time value;

                // The wrapper must be tested before the plain cast below. Casting a DB2ToadTime
                // directly to DB2Time is not what this branch does; it goes through Value.
                if (obj is DB2ToadTime)
                {
                    value = (DB2Time)((DB2ToadTime)obj).Value;

                    // Adding 2 moves the wrapper's tags past the plain DB2Time tags, keeping the
                    // two types apart.
                    offset = 2;
                }
                else
                {
                    value = (DB2Time)obj;

                    offset = 0;
                }

                if (value.IsNull)
                {
                    outStream.Write((byte)(2 + offset));

                }
                else
                {
                    outStream.Write((byte)(3 + offset));
                    // Only the tick count is written, matching ReadInt64 in both value branches of
                    // Deserialize.
                    outStream.Write(value.Value.Ticks);
                }
            }

            return(true);
        }
    }
    
    /// <summary>
    /// The payload is DateTime.ToBinary. This layout keeps only what a DateTime holds,
    /// 100-nanosecond ticks, while the Toad timestamp codec below carries picoseconds separately.
    /// </summary>
    [Serializable]
    internal sealed class DB2TimeStampSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return DB2TimeStamp.Null;
                    
                default:
                    return new DB2TimeStamp(DateTime.FromBinary(inStream.ReadInt64()));
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2TimeStamp value = (DB2TimeStamp)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                    // Returns straight away so that no payload follows the null tag.
                    return(true);
                }
    
                outStream.Write((byte)3);
                outStream.Write(value.Value.ToBinary());
            }

            return true;
        }
    }

    /// <summary>
    /// Tag 2 is null. Tag 3 is a plain timestamp written as a DateTime binary, an Int32 precision
    /// and Int64 picoseconds. Tag 4 is a timestamp with an offset, written as a DateTime binary
    /// plus the offset as text. On read, tag 4 and any higher tag take the default branch.
    /// </summary>
    [Serializable]
    internal sealed class DB2ToadTimeStampSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    return new DB2ToadTimeStamp(DB2TimeStamp.Null);
                    
                case 3:
                    // To avoid loss of precision, we encode the DB2TimeStamp and
                    // it's Nanoseconds separately.
                    DateTime dateTime = DateTime.FromBinary(inStream.ReadInt64());
                    int precision = inStream.ReadInt32();
                    long picos = inStream.ReadInt64();

                    // The DateTime supplies only the year through the seconds. The fractional part
                    // comes entirely from picos and precision, so the DateTime's own sub-second
                    // ticks are dropped here.
                    var dbTimestamp = new DB2TimeStamp(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, picos, precision);
                    return new DB2ToadTimeStamp(dbTimestamp);
                default:
                    // It's a TIMESTAMP WITH TIME ZONE
                    var dt = DateTime.FromBinary(inStream.ReadInt64());
                    // The offset was written with TimeSpan.ToString. For example, +5:30 is stored
                    // as "05:30:00" and TimeSpan.Parse turns it back into the same span.
                    var off = new TimeSpan(TimeSpan.Parse(inStream.ReadString()).Ticks);
                    // The DateTimeOffset constructor throws ArgumentException if the DateTime Kind
                    // restored by FromBinary conflicts with the offset, such as Utc with a
                    // non-zero offset.
                    return new DB2ToadTimeStamp(new DateTimeOffset(dt, off));
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2ToadTimeStamp value = (DB2ToadTimeStamp)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else if (!value.Offset.HasValue)
                {
                    outStream.Write((byte)3);

                    // Precision can be zero so we must encode timestamp and precision
                    // independantly.
                    outStream.Write(value.DTValue.ToBinary());
                    outStream.Write(value.Precision);
                    // The value is converted to Int64 because Deserialize reads this field with
                    // ReadInt64.
                    outStream.Write(Convert.ToInt64(value.PicoSeconds));
                }
                else // Offset.HasValue
                {
                    outStream.Write((byte)4);
                    outStream.Write(value.DTValue.ToBinary());
                    // The offset is written as TimeSpan text, which Deserialize parses back.
                    outStream.Write(value.Offset.Value.ToString());
                }

            }

            return(true);
        }
    }

    
    /// <summary>
    /// Uses the same one-byte tag layout as the DB2Date codec, but reads and writes the wrapper's
    /// DTValue and rebuilds a DB2ToadDate.
    /// </summary>
    [Serializable]
    internal sealed class DB2ToadDateSerialize : FastSerialize
    {
        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case 0:
                    return null;

                case 1:
                    return DBNull.Value;

                case 2:
                    // A null date is wrapped as DB2Date.Null instead of being returned bare, so
                    // callers still receive a DB2ToadDate.
                    return new DB2ToadDate(DB2Date.Null);

                default:
                    return new DB2ToadDate(DateTime.FromBinary(inStream.ReadInt64()));
            }
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write((byte)0);
            }
            else if (obj is DBNull)
            {
                outStream.Write((byte)1);
            }
            else
            {
                DB2ToadDate value = (DB2ToadDate)obj;

                if (value.IsNull)
                {
                    outStream.Write((byte)2);
                }
                else
                {
                    outStream.Write((byte)3);
                    outStream.Write(value.DTValue.ToBinary());
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Named tags mark each case. Values whose precision fits a .NET decimal go as 16 binary bytes,
    /// and wider ones go as text. Unlike the codecs above, an unknown tag is rejected rather than
    /// read as a value.
    /// </summary>
    [Serializable]
    internal sealed class DB2ToadDecimalSerialize : FastSerialize
    {
        private const byte TypeNull    = 0;
        private const byte TypeDBNull  = 1;

        private const byte XformToadDecimalNull    = 2;
        private const byte XformToadDecimalDecimal = 3;
        private const byte XformToadDecimalString  = 4;

        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {
                case TypeNull:
                    return null;

                case TypeDBNull:
                    return DBNull.Value;

                case XformToadDecimalNull:
                    return new DB2ToadDecimal(DB2Decimal.Null);

                case XformToadDecimalDecimal:
                    return new DB2ToadDecimal(inStream.ReadDecimal());

                case XformToadDecimalString:
                    return new DB2ToadDecimal(DB2Decimal.Parse(inStream.ReadString()));
            }

            // Any tag outside 0 to 4 means the stream is not in this layout.
            throw new FormatException();
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write(TypeNull);
                return true;
            }

            if (obj is DBNull)
            {
                outStream.Write(TypeDBNull);
                return true;
            }

            // Throws InvalidCastException for objects other than DB2ToadDecimal.
            DB2ToadDecimal value = (DB2ToadDecimal)obj;

            if (value.IsNull)
            {
                outStream.Write(XformToadDecimalNull);
            }
            else if (value.Value.Precision <= 29)
            {
                // A precision of 29 or less goes as a binary decimal. A wider value, such as
                // DECIMAL(31,2), takes the text branch below.
                outStream.Write(XformToadDecimalDecimal);
                outStream.Write(value.Value.Value);
            }
            else
            {
                outStream.Write(XformToadDecimalString);
                // The text from ToString is what DB2Decimal.Parse reads back, so its format must
                // stay parseable.
                outStream.Write(value.ToString());
            }

            return true;
        }
    }

    /// <summary>
    /// Uses the same tags as the DB2ToadDecimal codec, and Serialize accepts either DB2ToadDecimal
    /// or DB2ToadDecimalFloat. Deserialize always builds a DB2ToadDecimalFloat, so a DB2ToadDecimal
    /// written here reads back as the float type.
    /// </summary>
    [Serializable]
    internal sealed class DB2ToadDecimalFloatSerialize : FastSerialize
    {
        private const byte TypeNull             = 0;
        private const byte TypeDBNull           = 1;

        private const byte XformToadDecimalFloatNull    = 2;
        private const byte XformToadDecimalFloatDecimal = 3;
        private const byte XformToadDecimalFloatString  = 4;

        public override object Deserialize(BinaryReader inStream)
        {
            switch (inStream.ReadByte())
            {                
                case TypeNull:
                    return null;

                case TypeDBNull:
                    return DBNull.Value;

                case XformToadDecimalFloatNull:
                    return new DB2ToadDecimalFloat(DB2DecimalFloat.Null);

                case XformToadDecimalFloatDecimal:
                    return new DB2ToadDecimalFloat(new DB2DecimalFloat(inStream.ReadDecimal()));

                case XformToadDecimalFloatString:
                    return new DB2ToadDecimalFloat(DB2DecimalFloat.Parse(inStream.ReadString()));
            }

            // An unknown tag throws FormatException instead of being read as a value.
            throw new FormatException();
        }

        public override bool Serialize(BinaryWriter outStream, object obj)
        {
            if (obj == null)
            {
                outStream.Write(TypeNull);
                return true;
            }

            if (obj is DBNull)
            {
                outStream.Write(TypeDBNull);
                return true;
            }

            // A DB2ToadDecimal is encoded with the same precision rule and tags, so it needs no
            // codec of its own on this path.
            if (obj is DB2ToadDecimal)
            {
                DB2ToadDecimal value = (DB2ToadDecimal)obj;

                if (value.IsNull)
                {
                    outStream.Write(XformToadDecimalFloatNull);
                }
                else if (value.Value.Precision <= 29)
                {
                    outStream.Write(XformToadDecimalFloatDecimal);
                    outStream.Write(value.Value.Value);
                }
                else
                {
                    outStream.Write(XformToadDecimalFloatString);
                    // Precisions above 29 are sent as text, which is read back through
                    // DB2DecimalFloat.Parse rather than DB2Decimal.Parse.
                    outStream.Write(value.ToString());
                }
            }
            else
            {
                // Any object that is neither wrapper throws InvalidCastException here.
                DB2ToadDecimalFloat value = (DB2ToadDecimalFloat)obj;

                if (value.IsNull)
                {
                    outStream.Write(XformToadDecimalFloatNull);
                }
                else if (value.Value.Precision <= 29)
                {
                    outStream.Write(XformToadDecimalFloatDecimal);
                    // The inner decimal's Value is written with the 16-byte decimal overload,
                    // which ReadDecimal reads back.
                    outStream.Write(value.Value.Value);
                }
                else
                {
                    outStream.Write(XformToadDecimalFloatString);
                    outStream.Write(value.ToString());
                }
            }

            // Serialize returns true on every path that does not throw.
            return true;
        }
    }
}
