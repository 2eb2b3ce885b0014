// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.QP5;

namespace Quest.Toad.Parser
{
    /// <summary>A parser that hands the whole script over as one statement.</summary>
    public partial class UnchunkedParserShell : ParserShell
    {
        public UnchunkedParserShell(Shell shell) : base(shell) { }
    }
}
