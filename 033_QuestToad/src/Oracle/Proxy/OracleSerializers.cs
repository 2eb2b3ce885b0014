/*
 * Registers FastSerialize binary formats for Devart Oracle value types, which FastSerialize can
 * use only after Init has run. Each serializer first writes a marker that separates a C# null,
 * DBNull, the type's own null and a real value, and Deserialize reads the same fields in the same
 * order, so each Serialize and Deserialize pair must change together. OracleBinary and
 * OracleQueueMessageId use Int32 markers -1, -2 and -3, or a byte length for a value. The other
 * types use byte markers 0, 1 and 2, and any other byte means a value follows.
 */
using System;
using System.IO;

using Quest.FastData;
using Quest.Toad.Oracle.Proxy;

using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{

	public static class OracleSerializers
	{
		/// <summary>
		/// Guarded by initLock, so concurrent Init calls register the serializers only once.
		/// </summary>
		private static bool initialized;
		private static readonly object initLock = new object();

		public static void Init()
		{
			lock (initLock)
			{
				if (!initialized)
				{
					// The flag is set before the registrations, so if one of them throws, later
					// Init calls do not try again.
					initialized = true;

					FastSerialize.RegisterTypeSerializer(typeof(OracleBinary), new OracleBinarySerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleDate), new OracleDateSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleTimeStamp), new OracleTimeStampSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleIntervalDS), new OracleIntervalDSSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleIntervalYM), new OracleIntervalYMSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleNumber), new OracleNumberSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleString), new OracleStringSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleQueueMessageId), new OracleQueueMessageIdSerialize());

					// We need to tell the RPC mechanism about, this types but we do not
					// want to serialize them
					FastSerialize.RegisterTypeSerializer(typeof(OracleArrayDataReader), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(NativeOracleArray), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(NativeOracleObject), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(NativeOracleTable), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleArray), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleBFile), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleLob), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleObject), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleRef), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleTable), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleXml), new FastCantSerialize());
					FastSerialize.RegisterTypeSerializer(typeof(OracleCursor), new FastCantSerialize());
				}
			}
		}
	}


	#region OracleBinarySerialize

	/// <summary>
	/// Writes an Int32 length followed by that many bytes. For example, a 3-byte value is written
	/// as 4 little-endian length bytes and then the 3 data bytes. An empty non-null value has
	/// length 0 and reads back as an OracleBinary over an empty array, which is distinct from the
	/// -3 null marker.
	/// </summary>
	[Serializable]
	internal sealed class OracleBinarySerialize : FastSerialize
	{

		public override object Deserialize(BinaryReader inStream)
		{
			int len;

			len = inStream.ReadInt32();
			switch (len)
			{
				case -1:
					{
						return null;
					}
				case -2:
					{
						return DBNull.Value;
					}
				case -3:
					{
						return new OracleBinary();
					}
				default:
					{
                        // BinaryReader.ReadBytes returns fewer bytes than requested if the stream
                        // ends early.
                        var buffer = inStream.ReadBytes(len);
                        return new OracleBinary(buffer);
					}
			}
		}

		public override bool Serialize(BinaryWriter outStream, object obj)
		{
			if (obj == null)
			{
				outStream.Write(-1);
				return true;
			}
			if (obj is DBNull)
			{
				outStream.Write(-2);
				return true;
			}
			// Any object that is not null or DBNull must be an OracleBinary, or the cast throws
			// InvalidCastException.
			var d = (OracleBinary)obj;

			if (d.IsNull)
			{
				outStream.Write(-3);
			}
			else
			{
				var stuff = d.Value;
				outStream.Write(stuff.Length);
				outStream.Write(stuff, 0, stuff.Length);
			}
			return true;
		}

	}

	#endregion

	#region OracleDateSerialize

	/// <summary>
	/// Writes marker 3, then the year as an Int16 and month through second as one byte each. Only
	/// these six fields are written, so no other part of the value round-trips.
	/// </summary>
	[Serializable]
	internal sealed class OracleDateSerialize : FastSerialize
	{

		public override object Deserialize(BinaryReader inStream)
		{
			var type = inStream.ReadByte();

			switch (type)
			{
				case 0:
					{
						return null;
					}
				case 1:
					{
						return DBNull.Value;
					}
				case 2:
					{
						return OracleDate.Null;
					}
				// Any marker byte other than 0 to 2 is treated as a value, not just 3.
				default:
					{
						var Year = (int) inStream.ReadInt16();
						var Month = (int) inStream.ReadByte();
						var Day = (int) inStream.ReadByte();
						var Hour = (int) inStream.ReadByte();
						var Minute = (int) inStream.ReadByte();
						var Second = (int) inStream.ReadByte();

						return new OracleDate(Year, Month, Day, Hour, Minute, Second);
					}
			}
		}

		public override bool Serialize(BinaryWriter outStream, object obj)
		{
			if (obj == null)
			{
				outStream.Write((byte) 0);
			}
			else if (obj is DBNull)
			{
				outStream.Write((byte) 1);
			}
			else
			{

				var d = (OracleDate) obj;
				if (d.IsNull)
				{
					outStream.Write((byte) 2);
				}
				else
				{
					outStream.Write((byte) 3);
					outStream.Write( (short) d.Year );
					outStream.Write((byte)d.Month);
					outStream.Write((byte)d.Day);
					outStream.Write((byte)d.Hour);
					outStream.Write((byte)d.Minute);
					outStream.Write((byte)d.Second);
				}
			}
			return true;
		}

	}

	#endregion

	#region OracleTimeStampSerialize

	/// <summary>
	/// Uses the same layout as OracleDate, followed by Nanosecond as an Int32, TimeZone as a
	/// BinaryWriter length-prefixed string, and TimeStampType as an Int32. TimeStampType determines
	/// which timestamp kind Deserialize rebuilds.
	/// </summary>
	[Serializable]
	internal sealed class OracleTimeStampSerialize : FastSerialize
	{
		public override object Deserialize(BinaryReader inStream)
		{
			var type = inStream.ReadByte();
			switch (type)
			{
				case 0:
					{
						return null;
					}
				case 1:
					{
						return DBNull.Value;
					}
				case 2:
					{
						return OracleTimeStamp.Null;
					}
				default:
					{
						var Year = (int)inStream.ReadInt16();
						var Month = (int)inStream.ReadByte();
						var Day = (int)inStream.ReadByte();
						var Hour = (int)inStream.ReadByte();
						var Minute = (int)inStream.ReadByte();
						var Second = (int)inStream.ReadByte();
						var Nanosecond = inStream.ReadInt32();
						var TimeZone = inStream.ReadString();
						var TimeStampType = (OracleDbType) inStream.ReadInt32();

						return new OracleTimeStamp(Year, Month, Day, Hour, Minute, Second, Nanosecond, TimeZone,
							TimeStampType);
					}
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
				var d = (OracleTimeStamp)obj;

				if (d.IsNull)
				{
					outStream.Write((byte)2);
				}
				else
				{
					outStream.Write((byte)3);
					outStream.Write((short)d.Year);
					outStream.Write((byte)d.Month);
					outStream.Write((byte)d.Day);
					outStream.Write((byte)d.Hour);
					outStream.Write((byte)d.Minute);
					outStream.Write((byte)d.Second);
					outStream.Write(d.Nanosecond);
					// BinaryWriter.Write(string) throws ArgumentNullException for null, so
					// TimeZone must not be null here.
					outStream.Write(d.TimeZone);
					outStream.Write((int)d.TimeStampType);
				}
			}
			return true;
		}

	}

	#endregion

	#region OracleIntervalDSSerialize

	/// <summary>
	/// Days are written as an Int32 and the time parts as single signed bytes, so each time part
	/// must fit in -128 to 127.
	/// </summary>
	[Serializable]
	internal sealed class OracleIntervalDSSerialize : FastSerialize
	{
		public override object Deserialize(BinaryReader inStream)
		{

			var type = inStream.ReadByte();
			switch (type)
			{
				case 0:
					{
						return null;
					}
				case 1:
					{
						return DBNull.Value;
					}
				case 2:
					{
						return OracleIntervalDS.Null;
					}
				default:
					{
						// Reads back Days, three signed bytes and Nanoseconds, in the order
						// Serialize wrote them.
						var Days = inStream.ReadInt32();
						var Hours = (int)inStream.ReadSByte();
						var Minutes = (int)inStream.ReadSByte();
						var Seconds = (int)inStream.ReadSByte();
						var Nanoseconds = inStream.ReadInt32();

						return new OracleIntervalDS(Days, Hours, Minutes, Seconds, Nanoseconds);
					}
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
				var d = (OracleIntervalDS) obj;
				if (d.IsNull)
				{
					outStream.Write((byte)2);
				}
				else
				{
					outStream.Write((byte)3);
					outStream.Write( d.Days );
					// The sbyte casts run unchecked, so an out-of-range part wraps instead of
					// failing; for example, 200 would be written as -56.
					outStream.Write((sbyte)d.Hours);
					outStream.Write((sbyte)d.Minutes);
					outStream.Write( (sbyte) d.Seconds );
					outStream.Write(d.Nanoseconds);
				}
			}
			return true;
		}

	}

	#endregion

	#region OracleIntervalYMSerialize

	/// <summary>
	/// Stores a year-month interval as a single Int64 count of months, which Deserialize passes to
	/// the OracleIntervalYM(Int64) constructor.
	/// </summary>
	[Serializable]
	internal sealed class OracleIntervalYMSerialize : FastSerialize
	{
		public override object Deserialize(BinaryReader inStream)
		{
			var type = inStream.ReadByte();
			switch (type)
			{
				case 0:
					{
						return null;
					}
				case 1:
					{
						return DBNull.Value;
					}
				case 2:
					{
						return OracleIntervalYM.Null;
					}
				default:
					{
						Int64 count = inStream.ReadInt64();
						return new OracleIntervalYM(count);
					}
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
				var d = (OracleIntervalYM)obj;
				if (d.IsNull)
				{
					outStream.Write((byte)2);
				}
				else
				{
					outStream.Write((byte)3);
					// Example: 2 years and 3 months gives 3 + 12 * 2 = 27; the 12L keeps the
					// product in Int64.
					Int64 count = d.Months + (12L * d.Years);
					outStream.Write( count);
				}
			}
			return true;
		}

	}

	#endregion

	#region OracleNumberSerialize

	/// <summary>
	/// The marker byte also carries the length, BinData length plus 3, so values 0 to 2 stay free
	/// for the null markers. Example: 4 bytes of BinData are written as marker 7 and then the 4
	/// bytes, and Deserialize reads 7 - 3 = 4 bytes.
	/// </summary>
	[Serializable]
	internal sealed class OracleNumberSerialize : FastSerialize
	{
		public override object Deserialize(BinaryReader inStream)
		{
			int len;

			len = inStream.ReadByte();
			switch (len)
			{
				case 0:
					{
						return null;
					}
				case 1:
					{
						return DBNull.Value;
					}
				case 2:
					{
						return OracleNumber.Null;
					}
				default:
					{
						return new OracleNumber(inStream.ReadBytes(len-3));
					}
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
				OracleNumber d;
				if (obj is OracleNumber)
				{
					d = (OracleNumber)obj;
				}
				else
				{
					// Non-OracleNumber values such as int or double go through Convert.ToDecimal,
					// which throws for values that cannot be converted.
					d = new OracleNumber(Convert.ToDecimal(obj));
				}

				if (d.IsNull)
				{
					outStream.Write((byte)2);
				}
				else
				{
					var stuff = d.BinData;
					// The byte cast holds only when BinData has at most 252 bytes, since 252 + 3 =
					// 255.
					outStream.Write((byte)(stuff.Length+3));
					outStream.Write(stuff, 0, stuff.Length);
				}
			}
			return true;
		}
	}
	#endregion

	#region OracleStringSerialize

	/// <summary>
	/// A non-null value is written as marker 3 and then a BinaryWriter length-prefixed string,
	/// which ReadString reads back in the default case.
	/// </summary>
	[Serializable]
	internal sealed class OracleStringSerialize : FastSerialize
	{

		public override object Deserialize(BinaryReader inStream)
		{
			var len = inStream.ReadByte();
			switch (len)
			{
				case 0:
					{
						return null;
					}
				case 1:
					{
						return DBNull.Value;
					}
				case 2:
					{
						return OracleString.Null;
					}
				default:
					{
						return new OracleString(inStream.ReadString());
					}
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
				var d = (OracleString)obj;
				if (d.IsNull)
				{
					outStream.Write((byte)2);
				}
				else
				{
					outStream.Write((byte)3);
					outStream.Write(d.Value );
				}
			}
			return true;
		}

	}
	#endregion

	#region OracleQueueMessageIdSerialize

	/// <summary>
	/// Uses the same Int32 layout as OracleBinary, but decides the -3 case by a null Value instead
	/// of IsNull, and reads it back with the parameterless constructor.
	/// </summary>
	[Serializable]
	internal sealed class OracleQueueMessageIdSerialize : FastSerialize
	{

		public override object Deserialize(BinaryReader inStream)
		{
			var len = inStream.ReadInt32();
			switch (len)
			{
				case -1:
					{
						return null;
					}
				case -2:
					{
						return DBNull.Value;
					}
				case -3:
					{
						return new OracleQueueMessageId();
					}
				default:
					{
						var buffer = inStream.ReadBytes(len);
						return new OracleQueueMessageId(buffer);
					}
			}
		}

		public override bool Serialize(BinaryWriter outStream, object obj)
		{
			if (obj == null)
			{
				outStream.Write(-1);
				return true;
			}
			if (obj is DBNull)
			{
				outStream.Write(-2);
				return true;
			}
			var d = (OracleQueueMessageId)obj;

			if (d.Value == null)
			{
				outStream.Write(-3);
			}
			else
			{
				var stuff = d.Value;
				outStream.Write(stuff.Length);
				outStream.Write(stuff, 0, stuff.Length);
			}
			return true;
		}

	}

	#endregion
}
