// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    /// <summary>An object drawn on the map, with the name printed for it.</summary>
    public partial class VisualVertex
    {
        public VisualVertex(ITrl trl) { Trl = trl; PrintName = trl.Name; }
        public ITrl Trl { get; set; }
        public string PrintName { get; set; }
        public override string ToString() { return PrintName; }
    }
}
