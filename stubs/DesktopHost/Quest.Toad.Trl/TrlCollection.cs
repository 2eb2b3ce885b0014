// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Toad.Trl
{
    /// <summary>A list of browser nodes.</summary>
    public partial class TrlCollection : List<ITrl>
    {
        public TrlCollection() { }
        public TrlCollection(IEnumerable<ITrl> trls) : base(trls) { }
    }
}
