using System;
using System.Runtime.Serialization;
using DorleRia.Schema.Common.Pl;


namespace DorleRia.Schema.DB2.DBModel
{
	#region SizeExt

	[DataContract]
	[SimplyComparable]
	public struct SizeExt
	{
		[DataMember]
		private readonly long		m_nValue;
		[DataMember]
		private readonly SizeMarkerInd	m_nSizeMarker;
		[PropertyCompare]
		public long Value
		{
			get
			{
				return m_nValue;
			}
		}
		[PropertyCompare]
		public SizeMarkerInd SizeMarker
		{
			get
			{
				return m_nSizeMarker;
			}
		}
		public SizeExt(long nValue) : this(nValue, SizeMarkerInd.Pages)
		{
		}

		public SizeExt(long nValue, bool nSizeMarker) : this(nValue)
		{
			// Method provided for backward compatibility... Historically
			// it creates DEFAULT size unit and currently it creates Pages unit.
		}

		public SizeExt(long nValue, SizeMarkerInd nSizeMarker)
		{
			m_nValue		= nValue;
			m_nSizeMarker	= nSizeMarker;

		}

		public override string ToString()
		{
			switch (m_nSizeMarker)
			{
				case SizeMarkerInd.Pages:
					return m_nValue.ToString();
				case SizeMarkerInd.Default:
					return CNSTextHelper.IntToKbMb(m_nValue);
				case SizeMarkerInd.Percent:
					return m_nValue.ToString() + " PERCENT";
				default:
					return m_nValue.ToString() + m_nSizeMarker.ToString();
			}
		}

		public override int GetHashCode()
		{
			// Don't account for size marker when calculating hash since
			// grid actions perform value parser before metadata may be cached.
			if(m_nValue == -1 || m_nValue == 0)
			{
				return m_nValue.GetHashCode();
			}
			return m_nValue.GetHashCode() ^ m_nSizeMarker.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// The unchecked cast throws for null or for any object that is not a SizeExt.
			SizeExt objAsSizeExt = (SizeExt)obj;

			if(objAsSizeExt.m_nValue == -1 && m_nValue == -1)
			{
				return true;
			}

			// Example: 0 pages equals 0 K, and -1 equals -1 with any marker, but 5 pages differs
			// from 5 K.
			return objAsSizeExt.m_nValue == m_nValue && (m_nValue == 0 || objAsSizeExt.m_nSizeMarker == m_nSizeMarker);
		}

		public long GetInBytes(int nPageSize)
		{
			// if there is no size marker or a pages marker and the value is positive, treat the value as pages
			if (m_nValue > 0 && (m_nSizeMarker == SizeMarkerInd.Default || m_nSizeMarker == SizeMarkerInd.Pages))
			{
				return m_nValue * nPageSize;
			}

			switch (m_nSizeMarker)
			{
				case SizeMarkerInd.K:
					return m_nValue * 1024;
				case SizeMarkerInd.M:
					return m_nValue * 1024 * 1024;
				case SizeMarkerInd.G:
					// Done in long arithmetic; very large gigabyte values can overflow without a
					// check.
					return m_nValue * 1024 * 1024 * 1024;
				default:
					return m_nValue;
			}
		}

		#region op
		public static implicit operator SizeExt(long arg)
		{
			return new SizeExt(arg);
		}

		public static implicit operator SizeExt(int arg)
		{
			return new SizeExt(Convert.ToInt64(arg));
		}

		public static explicit operator long(SizeExt arg)
		{
			return arg.Value;
		}
		#endregion
	}
	#endregion

}
