// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 XML value (its serialized text) or the SQL null.</summary>
    [Serializable]
    public sealed class DB2Xml : System.Data.SqlTypes.INullable
    {
        private readonly string text;

        public DB2Xml(string text) { this.text = text; }

        public bool IsNull { get { return text == null; } }

        /// <summary>The XML document as text.</summary>
        public string GetString()
        {
            if (text == null)
                throw new InvalidOperationException("The value is null.");
            return text;
        }

        public override string ToString() { return text ?? "NULL"; }
    }
}
