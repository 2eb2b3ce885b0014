// Stand-in for the IBM Data Server .NET provider (not served): only the members the DB2 part calls.
using System;

namespace IBM.Data.DB2Types
{
    public partial struct DB2TimeStampOffset
    {
        /// <summary>Reads the text as Parse(string) does; the value keeps ticks, the finest precision here.</summary>
        public static DB2TimeStampOffset Parse(string s, int precision)
        {
            try
            {
                return Parse(s);
            }
            catch (FormatException ex)
            {
                throw new DB2FormatException(ex.Message, ex);
            }
        }
    }
}
