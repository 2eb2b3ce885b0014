// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;

namespace IBM.Data.DB2Types
{
    /// <summary>An Informix DATETIME value, or the SQL null.</summary>
    [Serializable]
    public struct DB2DateTime : System.Data.SqlTypes.INullable
    {
        private readonly DateTime value;
        private readonly bool hasValue;

        public DB2DateTime(DateTime value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2DateTime Null = new DB2DateTime();

        public bool IsNull { get { return !hasValue; } }

        public DateTime Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public override string ToString() { return hasValue ? value.ToString("yyyy-MM-dd HH:mm:ss.ffffff", System.Globalization.CultureInfo.InvariantCulture) : "Null"; }
    }
}
