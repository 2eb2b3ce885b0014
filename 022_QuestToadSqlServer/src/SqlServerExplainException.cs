using System;

namespace Quest.Toad.SqlServer
{
    /// <summary>An explain plan could not be made (no plan came back, or a plan file is missing).</summary>
    [Serializable]
    public class SqlServerExplainException : Exception
    {
        public SqlServerExplainException(string message)
            : base(message)
        {
        }
    }
}
