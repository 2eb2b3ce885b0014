// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Filter
{
    /// <summary>The column a filter property tests, and the expression used when the filter ignores case.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SqlFilterColumnAttribute : Attribute
    {
        public SqlFilterColumnAttribute() { }

        public SqlFilterColumnAttribute(string column) : this(column, null) { }

        public SqlFilterColumnAttribute(string column, string caseInsensitiveColumn)
        {
            Column = column;
            ColumnCs = caseInsensitiveColumn;
        }

        public string Column { get; set; }

        /// <summary>The expression tested when the filter ignores case (e.g. LOWER(TYPE)).</summary>
        public string ColumnCs { get; set; }

        public string CaseInsensitiveColumn => ColumnCs;
    }
}
