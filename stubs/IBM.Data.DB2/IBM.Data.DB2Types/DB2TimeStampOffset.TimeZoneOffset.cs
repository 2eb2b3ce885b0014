// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;

namespace IBM.Data.DB2Types
{
    public partial struct DB2TimeStampOffset
    {
        /// <summary>The value's offset from UTC.</summary>
        public TimeSpan TimeZoneOffset { get { return Offset; } }
    }
}
