// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Linq;
using Quest.Toad.Trl;

namespace Quest.Toad.Presentation
{
    /// <summary>Makes the view (e.g. the ITrlShow) of a node for the view types it supports.</summary>
    public abstract class ViewFactory
    {
        protected abstract object ImplementView(Type type, ITrl trl, object context);
        protected abstract Type[] GetSupportedTypes();

        public bool Supports(Type type) { return GetSupportedTypes().Contains(type); }

        /// <summary>The view of the node, or null when the type is not supported.</summary>
        public object CreateView(Type type, ITrl trl, object context)
        {
            return Supports(type) ? ImplementView(type, trl, context) : null;
        }
    }
}
