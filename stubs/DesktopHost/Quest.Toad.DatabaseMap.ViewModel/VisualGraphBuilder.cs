// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    /// <summary>Collects vertices and edges for a map and applies them to it in one go.</summary>
    public partial class VisualGraphBuilder
    {
        private readonly DBMap map;
        private readonly bool replace;
        private readonly List<KeyValuePair<string, string>> edges = new List<KeyValuePair<string, string>>();

        public VisualGraphBuilder(DBMap map, bool replace) { this.map = map; this.replace = replace; }

        public Dictionary<string, VisualVertex> Vertices { get; } = new Dictionary<string, VisualVertex>();

        public VisualVertex AddVertex(ITrl trl)
        {
            VisualVertex v;
            if (!Vertices.TryGetValue(trl.Location, out v)) Vertices[trl.Location] = v = new VisualVertex(trl);
            return v;
        }

        public void AddEdge(string from, string to)
        {
            var e = new KeyValuePair<string, string>(from, to);
            if (!edges.Contains(e)) edges.Add(e);
        }

        public void ApplyGraphChanges()
        {
            if (replace) { map.Vertices.Clear(); map.Edges.Clear(); }
            foreach (var v in Vertices) { map.Vertices[v.Key] = v.Value; if (!map.SearchViewModel.AvailableVertexes.Contains(v.Value)) map.SearchViewModel.AvailableVertexes.Add(v.Value); }
            foreach (var e in edges) if (!map.Edges.Contains(e)) map.Edges.Add(e);
        }
    }
}
