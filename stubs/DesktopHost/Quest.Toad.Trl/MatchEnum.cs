// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Trl
{
    public enum MatchEnum
    {
        None, Simple, Partial, Full,
        /// <summary>No MATCH clause is written. (Unmatched: PostgreSQL's unspecified match, which is simple.)</summary>
        Omit, Unmatched = Simple,
        NONE = None, SIMPLE = Simple, PARTIAL = Partial, FULL = Full, OMIT = Omit, UNMATCHED = Unmatched
    }
}
