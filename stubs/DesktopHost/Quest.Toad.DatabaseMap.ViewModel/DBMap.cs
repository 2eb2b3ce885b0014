// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    /// <summary>A dependency map document: objects dropped on it and the graph built from their dependencies.</summary>
    public abstract partial class DBMap
    {
        public List<LegendItem> LegendItems { get; } = new List<LegendItem>();

        /// <summary>Builds (or extends) the graph for the objects; data holds, per object, the objects it uses and those using it.</summary>
        public bool Build(TrlCollection trls, bool replace, object[] data) { return BuildVisualGraph(trls, replace, data); }

        protected abstract bool BuildVisualGraph(TrlCollection trls, bool replace, object[] data);
    }
}
