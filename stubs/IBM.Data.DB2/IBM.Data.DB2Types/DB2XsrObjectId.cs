// Stand-in for the IBM Data Server .NET provider (not served): only the members the DB2 part calls.
using System;

namespace IBM.Data.DB2Types
{
    /// <summary>The id of an XML schema registered in the XML schema repository (XSR), or the SQL null.</summary>
    [Serializable]
    public struct DB2XsrObjectId : System.Data.SqlTypes.INullable
    {
        private readonly long value;
        private readonly bool hasValue;

        public DB2XsrObjectId(long value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2XsrObjectId Null = new DB2XsrObjectId();

        public bool IsNull { get { return !hasValue; } }

        public long Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public override string ToString() { return hasValue ? value.ToString() : "Null"; }
    }
}
