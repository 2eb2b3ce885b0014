// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    /// <summary>A TrlParser used only to read the parts of a TRL.</summary>
    public partial class TrlReadOnlyParser : TrlParser
    {
        public TrlReadOnlyParser(string trl) : base(trl) { }
        public TrlReadOnlyParser(ITrl trl) : base(trl) { }
        /// <summary>A copy of another parser's location.</summary>
        public TrlReadOnlyParser(TrlParser parser) : base(parser == null ? null : parser.Trl) { }
    }
}
