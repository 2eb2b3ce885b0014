// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Db
{
    public partial class SpecialExecuteContext
    {
        /// <summary>Values the connection keeps between the statements of a run.</summary>
        public Dictionary<string, object> ExtraProperties { get; } = new Dictionary<string, object>();
        /// <summary>The statement was run from an editor (not a script or batch).</summary>
        public bool ExecutedFromEditor { get; set; }
        /// <summary>The statement's bind values.</summary>
        public object[] Parameters { get; set; }
    }
}
