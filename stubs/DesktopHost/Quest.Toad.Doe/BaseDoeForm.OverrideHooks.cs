// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>Called after the editor's script ran without error.</summary>
        protected virtual void NotifySuccess() { }

        /// <summary>Shows or hides the pages that belong to the advanced mode.</summary>
        public virtual void SetAdvancedVisibility() { }

        /// <summary>The node type this editor creates and alters.</summary>
        protected virtual Type TrlType => null;
    }
}
