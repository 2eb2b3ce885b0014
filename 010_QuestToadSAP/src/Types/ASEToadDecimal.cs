using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Globalization;
using Sybase.Data.AseClient;
namespace Quest.Toad.SAP.Types
{
	[Serializable]
	public struct ASEToadDecimal : IComparable, IFormattable, ISerializable
	{
		private readonly Sybase.Data.AseClient.AseDecimal _value;
		/// <summary>
		/// Creates a ASEToadDecimal using an ASEDecimal.
		/// </summary>
		/// <param name="value"></param>
		public ASEToadDecimal(AseDecimal value) : this()
		{
			_value = (AseDecimal)value;
		}
		/// <summary>
		/// Creates a ASEToadDecimal using a decimal.
		/// </summary>
		/// <param name="value"></param>
		public ASEToadDecimal(Decimal value)
		{
			AseDecimal outValue;
			// The parse result is ignored. If TryParse fails, the out value is left at its
			// default.
			Sybase.Data.AseClient.AseDecimal.TryParse(value.ToString(CultureInfo.InvariantCulture), out outValue);
			_value = outValue;
		}
		/// <summary>
		/// Implementation of ISerializable
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public ASEToadDecimal(SerializationInfo info, StreamingContext context)
		{
			// Reads the string written by GetObjectData, so both must use the same key and text
			// form.
			_value = Sybase.Data.AseClient.AseDecimal.Parse(info.GetString("_value"));
		}
		/// <summary>
		/// Accessor for IsNull
		/// </summary>
		public bool IsNull
		{
			get { return _value.IsNull; }
		}
		/// <summary>
		/// Accessor for _value.
		/// </summary>
		public AseDecimal Value
		{
			get { return _value; }
		}
		#region IComparable Members
		/// <summary>
		/// IComparable pass-through
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		int IComparable.CompareTo(Object obj)
		{
			if (obj is ASEToadDecimal)
			{
				ASEToadDecimal value = (ASEToadDecimal)obj;
				return CompareTo(value);
			}
			throw new InvalidCastException(string.Format("Invalid type {0} in comparison", obj.GetType()));
		}
		private int CompareTo(ASEToadDecimal other)
		{
			// A null value sorts before any non-null value, and two nulls compare as equal.
			if (IsNull || other.IsNull)
				return (IsNull ? 0 : 1) - (other.IsNull ? 0 : 1);
			try
			{
				// At precision 29 or below, both strings are converted to decimal and compared
				// numerically.
				if (_value.Precision <= 29 && other.Value.Precision <= 29)
				{
					decimal compareValue = Convert.ToDecimal(_value.ToString(), CultureInfo.InvariantCulture);
					decimal compareToValue = Convert.ToDecimal(other.Value.ToString(), CultureInfo.InvariantCulture);
					return compareValue.CompareTo(compareToValue);
				}
			}
			catch (AseException)
			{
			}
			catch (OverflowException)
			{
			}
			// Reached when either precision exceeds 29 or the decimal conversion throws, so values
			// beyond the range of decimal are still ordered.
			return CompareDecimalsByParts(_value.ToString(), other.Value.ToString());
		}
		/// <summary>
		/// Compares decimal values given as strings by parts.
		/// </summary>
		/// <param name="value1"></param>
		/// <param name="value2"></param>
		/// <returns></returns>
		internal static int CompareDecimalsByParts(String value1, String value2)
		{
			try
			{
				String tValue1 = value1;
				String tValue2 = value2;
				Boolean isNegative = false;
				// Signs are settled first. Mixed signs return at once, and two negatives are
				// stripped and the result is reversed at the end.
				if (tValue1[0] == '-')
				{
					if (tValue2[0] == '-')
					{
						isNegative = true;
						tValue1 = tValue1.Substring(1, tValue1.Length - 1);
						tValue2 = tValue2.Substring(1, tValue2.Length - 1);
					}
					else
					{
						return -1;
					}
				}
				else
				{
					if (tValue2[0] == '-')
						return 1;
				}
				// Compares the first ten characters as one number and, on a tie, the rest as
				// another. Strings of ten characters or fewer are compared whole here. Because the split
				// is by character position, different lengths or a decimal point inside the prefix
				// can affect the result.
				String tempValue = tValue1.Length > 10 ? tValue1.Substring(0, 10) : tValue1;
				String tempCompareTo = tValue2.Length > 10 ? tValue2.Substring(0, 10) : tValue2;
				Decimal intValue = decimal.Parse(tempValue);
				Decimal intCompareToValue = decimal.Parse(tempCompareTo);
				Int32 rc = intValue.CompareTo(intCompareToValue);
				if (rc == 0)
				{
					tempValue = tValue1.Length > 10 ? tValue1.Substring(10) : "0";
					tempCompareTo = tValue2.Length > 10 ? tValue2.Substring(10) : "0";
					intValue = decimal.Parse(tempValue);
					intCompareToValue = decimal.Parse(tempCompareTo);
					rc = intValue.CompareTo(intCompareToValue);
				}
				return isNegative ? -rc : rc;
			}
			catch (Exception e)
			{
				// Any parse or index failure, including on an empty string, is wrapped in this
				// exception.
				throw new ApplicationException("Error comparing DB2Decimal values.", e);
			}
		}
		/// <summary>
		/// Redefined to be able to call CompareTo directly.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			ASEToadDecimal temp;
			if (obj == null)
			{
				return false;
			}
			// Decimals and other values go through the same ordering as CompareTo. Other objects
			// are parsed with invariant culture, and those that do not parse are unequal.
			if (obj is decimal)
			{
				temp = new ASEToadDecimal((decimal)obj);
			}
			else if (obj is ASEToadDecimal)
			{
				temp = (ASEToadDecimal)obj;
			}
			else
			{
				decimal result;
				if (!decimal.TryParse(obj.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out result))
				{
					return false;
				}
				temp = new ASEToadDecimal(result);
			}
			return CompareTo(temp) == 0;
		}
		/// <summary>
		/// Also redefined since if you redefine Equals you must also redefine GetHashCode.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// This hashes the underlying AseDecimal, so values that Equals treats as equal may not
			// share a hash.
			return _value.GetHashCode();
		}
		#endregion
		/// <summary>
		/// ToString implementation as in TOAD.
		/// </summary>
		/// <param name="format"></param>
		/// <param name="formatProvider"></param>
		/// <returns></returns>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			try
			{
				// At precision 29 or below, commas become periods. The format and provider
				// arguments are not used.
				if (_value.Precision <= 29)
					return _value.ToString().Replace(",", ".");
			}
			catch
			{
				return ToString();
			}
			return ToString();
		}
		/// <summary>
		/// Same as in TOAD except for the replacement
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			try
			{
				if (_value.Precision <= 29)
					return _value.ToString().Replace(",", ".");
			}
			catch
			{
			}
			return _value.ToString();
		}
		/// <summary>
		/// Casts an ASEToadDecimal object to a Decimal for casting
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static implicit operator decimal(ASEToadDecimal value)
		{
			// Uses the current culture and throws when the value is outside the range of decimal.
			return Convert.ToDecimal(value.Value.ToString());
		}
		/// <summary>
		/// Casts an ASEToadDecimal object to an AseDecimal for casting
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static implicit operator AseDecimal(ASEToadDecimal value)
		{
			return value._value;
		}
		/// <summary>
		/// Implicitly converts AseDecimal to ASEToadDecimal.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static implicit operator ASEToadDecimal(AseDecimal value)
		{
			return new ASEToadDecimal(value);
		}
		#region ISerializable Members
		/// <summary>
		/// GetObjectData implementation to handle serialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Stores the value as text so that digits beyond the range of decimal are kept.
			info.AddValue("_value", _value.ToString());
		}
		#endregion
	};
}
