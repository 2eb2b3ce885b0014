// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
    public partial class DB2DataReader
    {
        /// <summary>A DATE column as a DateTime.</summary>
        public DateTime GetDate(int i) { return GetDateTime(i).Date; }

        /// <summary>A TIME column as a TimeSpan.</summary>
        public TimeSpan GetTime(int i) { return GetTimeSpan(i); }

        public TimeSpan GetTimeSpan(int i)
        {
            object value = GetValue(i);
            return value is TimeSpan ? (TimeSpan)value : GetDateTime(i).TimeOfDay;
        }

        public DateTimeOffset GetDateTimeOffset(int i)
        {
            object value = GetValue(i);
            // A DateTime column takes its offset from the DateTimeOffset constructor, which gives
            // the local zone's offset unless the value is UTC. It does not come from a stored time
            // zone as in the IBM client.
            return value is DateTimeOffset ? (DateTimeOffset)value : new DateTimeOffset(GetDateTime(i));
        }

        public DB2Int16 GetDB2Int16(int i) { return IsDBNull(i) ? DB2Int16.Null : new DB2Int16(GetInt16(i)); }
        public DB2Int32 GetDB2Int32(int i) { return IsDBNull(i) ? DB2Int32.Null : new DB2Int32(GetInt32(i)); }
        public DB2Int64 GetDB2Int64(int i) { return IsDBNull(i) ? DB2Int64.Null : new DB2Int64(GetInt64(i)); }
        public DB2Double GetDB2Double(int i) { return IsDBNull(i) ? DB2Double.Null : new DB2Double(GetDouble(i)); }
        public DB2Decimal GetDB2Decimal(int i) { return IsDBNull(i) ? DB2Decimal.Null : new DB2Decimal(GetDecimal(i)); }
        public DB2DecimalFloat GetDB2DecimalFloat(int i) { return IsDBNull(i) ? DB2DecimalFloat.Null : DB2DecimalFloat.Parse(Convert.ToString(GetValue(i), System.Globalization.CultureInfo.InvariantCulture)); }
        public DB2Date GetDB2Date(int i) { return IsDBNull(i) ? DB2Date.Null : new DB2Date(GetDate(i)); }
        public DB2Time GetDB2Time(int i) { return IsDBNull(i) ? DB2Time.Null : new DB2Time(GetTimeSpan(i)); }
        public DB2TimeStamp GetDB2TimeStamp(int i) { return IsDBNull(i) ? DB2TimeStamp.Null : new DB2TimeStamp(GetDateTime(i)); }
        public DB2String GetDB2String(int i) { return IsDBNull(i) ? DB2String.Null : new DB2String(GetString(i)); }
        public DB2Clob GetDB2Clob(int i) { return IsDBNull(i) ? DB2Clob.Null : new DB2Clob(GetString(i)); }
        public DB2Blob GetDB2Blob(int i) { return IsDBNull(i) ? DB2Blob.Null : new DB2Blob((byte[])GetValue(i)); }
        public DB2Binary GetDB2Binary(int i) { return IsDBNull(i) ? DB2Binary.Null : new DB2Binary((byte[])GetValue(i)); }
        public DB2Real GetDB2Real(int i) { return IsDBNull(i) ? DB2Real.Null : new DB2Real(GetFloat(i)); }
        public DB2Real370 GetDB2Real370(int i) { return IsDBNull(i) ? DB2Real370.Null : new DB2Real370(GetFloat(i)); }

        public DB2TimeStampOffset GetDB2TimeStampOffset(int i)
        {
            if (IsDBNull(i))
                return DB2TimeStampOffset.Null;
            DateTimeOffset value = GetDateTimeOffset(i);
            return new DB2TimeStampOffset(value.DateTime, value.Offset);
        }
    }
}
