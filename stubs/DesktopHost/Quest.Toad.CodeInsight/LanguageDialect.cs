// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.CodeInsight
{
    /// <summary>The SQL dialect a connection's editor uses (keywords, quoting, statement terminator).</summary>
    public partial class LanguageDialect
    {
        public virtual string Name { get { return "SQL"; } }
    }
}
