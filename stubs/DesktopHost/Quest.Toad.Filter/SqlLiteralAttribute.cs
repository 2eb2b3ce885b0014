// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Filter
{
    /// <summary>The SQL literal a filter enum value stands for (e.g. 'Y').</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SqlLiteralAttribute : Attribute
    {
        public SqlLiteralAttribute(string literal) { Literal = literal; }

        public string Literal { get; }
    }
}
