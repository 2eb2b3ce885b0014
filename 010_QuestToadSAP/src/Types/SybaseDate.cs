/*
 * Holds a nullable DateTime and a twelve-digit string of its sub-second part, so dates can be
 * ordered, tested for null and converted. Both constructors derive that fraction the same way from
 * the ticks. CompareTo puts nulls first, then compares DateTimeOffsets built from DTValue and
 * Offset, using the fraction strings to break ties. Every IConvertible member delegates to a
 * DateTime copy that becomes DateTime.MinValue when the date is null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;

namespace Quest.Toad.SAP.Types
{
	[Serializable]
	public struct SybaseDate : IComparable, INullable, IConvertible
	{
		private DateTime? date;
		private string m_fraction;
		private int m_precision;
		private const string fractionDefault = "0";
		private readonly TimeSpan? _offSet;

		/// <summary>
		/// Returns a null reference, not a SybaseDate whose IsNull is true.
		/// </summary>
		public static Object Null
		{
			get { return null; }
		}
		public SybaseDate(DateTime date)
		{
			this.date = date;
			m_precision = 12;
			_offSet = null;
			// The remainder is the sub-second ticks, in 100 ns units; times 100000 gives
			// picoseconds. For example, half a second is 5000000 ticks, giving 500000000000, and
			// one tick gives 100000, which the padding turns into 000000100000.
			long tempFraction = date.Ticks % 10000000;
			m_fraction = (tempFraction * 100000).ToString();
			if (m_fraction.Length < 12)
			{
				int padding = 12 - m_fraction.Length;
				for (int i = 0; i < padding; i++)
				{
					m_fraction = "0" + m_fraction;
				}
			}
		}
		public SybaseDate(string str)
		{
			// Parsing follows Convert.ToDateTime rules for the current culture, and it throws on
			// text it cannot read.
			date = Convert.ToDateTime(str);
			m_precision = 12;
			_offSet = null;
			Console.Out.WriteLine(m_precision.ToString());
			long tempFraction = date.Value.Ticks % 10000000;
			m_fraction = (tempFraction * 100000).ToString();
			if (m_fraction.Length < 12)
			{
				int padding = 12 - m_fraction.Length;
				for (int i = 0; i < padding; i++)
				{
					m_fraction = "0" + m_fraction;
				}
			}
		}
		/// <summary>
		/// Short date pattern, so the time of day and the fraction are not shown; a null date
		/// throws here.
		/// </summary>
		public override string ToString()
		{
			return date.Value.ToString("d");

		}
		#region IComparable Members

		public int CompareTo(object obj)
		{
			if (obj is SybaseDate)
			{
				SybaseDate value = (SybaseDate)obj;
				// A null sorts before any value: null against non-null gives 0 - 1 = -1, and two
				// nulls give 0.
				if (IsNull || value.IsNull)
					return (IsNull ? 0 : 1) - (value.IsNull ? 0 : 1);
				// Offset is null from both constructors, so GetDateTimeOffset treats each date as
				// having a zero offset.
				Int32 rc = GetDateTimeOffset().CompareTo(value.GetDateTimeOffset());
				if (rc == 0)
					rc = m_fraction.CompareTo(value.m_fraction);
				return rc;
			}
			throw new InvalidCastException(string.Format("Invalid type {0} in comparison", obj.GetType()));
		}

		#endregion

		#region INullable Members

		public bool IsNull
		{
			get { return !date.HasValue; }
		}

		#endregion

		public TimeSpan? Offset
		{
			get { return _offSet; }
		}
		private DateTimeOffset GetDateTimeOffset()
		{
			// A null date becomes DateTime.MinValue here instead of throwing.
			return new DateTimeOffset(DTValue.Ticks, Offset.GetValueOrDefault(TimeSpan.Zero));
		}
		#region IConvertible Members
		private IConvertible ConvertibleValue
		{
			get
			{
				// A null date converts as DateTime.MinValue, so conversions do not report the
				// null.
				DateTime tempDate = DateTime.MinValue;
				if (date.HasValue)
					tempDate = new DateTime(date.Value.Ticks);
				return tempDate;
			}
		}
		public TypeCode GetTypeCode()
		{
			return ConvertibleValue.GetTypeCode();
		}
		public bool ToBoolean(IFormatProvider provider)
		{
			return ConvertibleValue.ToBoolean(provider);
		}
		public char ToChar(IFormatProvider provider)
		{
			return ConvertibleValue.ToChar(provider);
		}
		public sbyte ToSByte(IFormatProvider provider)
		{
			return ConvertibleValue.ToSByte(provider);
		}
		public byte ToByte(IFormatProvider provider)
		{
			return ConvertibleValue.ToByte(provider);
		}
		public short ToInt16(IFormatProvider provider)
		{
			return ConvertibleValue.ToInt16(provider);
		}
		public ushort ToUInt16(IFormatProvider provider)
		{
			return ConvertibleValue.ToUInt16(provider);
		}
		public int ToInt32(IFormatProvider provider)
		{
			return ConvertibleValue.ToInt32(provider);
		}
		public uint ToUInt32(IFormatProvider provider)
		{
			return ConvertibleValue.ToUInt32(provider);
		}
		public long ToInt64(IFormatProvider provider)
		{
			return ConvertibleValue.ToInt64(provider);
		}
		public ulong ToUInt64(IFormatProvider provider)
		{
			return ConvertibleValue.ToUInt64(provider);
		}
		public float ToSingle(IFormatProvider provider)
		{
			return ConvertibleValue.ToSingle(provider);
		}
		public double ToDouble(IFormatProvider provider)
		{
			return ConvertibleValue.ToDouble(provider);
		}
		public decimal ToDecimal(IFormatProvider provider)
		{
			return ConvertibleValue.ToDecimal(provider);
		}
		public DateTime ToDateTime(IFormatProvider provider)
		{
			return ConvertibleValue.ToDateTime(provider);
		}
		public string ToString(IFormatProvider provider)
		{
			return ConvertibleValue.ToString(provider);
		}
		public object ToType(Type conversionType, IFormatProvider provider)
		{
			return ConvertibleValue.ToType(conversionType, provider);
		}
		#endregion
		public static explicit operator DateTime(SybaseDate obj)
		{

			// Keeps the date and the time of day to the millisecond. Any sub-millisecond ticks are
			// dropped.
			return new DateTime(obj.date.Value.Year, obj.date.Value.Month, obj.date.Value.Day, obj.date.Value.Hour, obj.date.Value.Minute,
				obj.date.Value.Second, obj.date.Value.Millisecond);
		}
		public static explicit operator SybaseDate(string str)
		{
			return new SybaseDate(str);
		}
		public DateTime DTValue
		{
			get
			{
				// Unlike Value, this never throws and maps a null date to DateTime.MinValue.
				return date.GetValueOrDefault(DateTime.MinValue);
			}
		}
		public DateTime Value
		{
			get
			{
				// Throws InvalidOperationException when the date is null.
				return date.Value;
			}
		}
	}
}
