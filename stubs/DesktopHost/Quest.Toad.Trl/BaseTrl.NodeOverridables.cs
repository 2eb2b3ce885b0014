// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Trl
{
    public partial class BaseTrl
    {
        /// <summary>Whether the node lives inside a schema.</summary>
        public virtual bool InSchema => false;

        /// <summary>The name shown for the node.</summary>
        public virtual string DisplayName => Name;

        /// <summary>Called when the node's query has finished.</summary>
        protected virtual void Done(object sender, EventArgs args) { }
    }
}
