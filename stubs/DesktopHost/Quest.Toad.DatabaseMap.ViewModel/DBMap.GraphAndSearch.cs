// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DatabaseMap.ExportImport;
using Quest.Toad.DatabaseMap.ViewModel.SearchAndFilters;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    public abstract partial class DBMap
    {
        /// <summary>The map's search box and the vertices it can find.</summary>
        public SearchViewModel SearchViewModel { get; } = new SearchViewModel();
        /// <summary>The vertices of the graph, by the location of their object.</summary>
        public Dictionary<string, VisualVertex> Vertices { get; } = new Dictionary<string, VisualVertex>();
        /// <summary>The edges of the graph (from, to).</summary>
        public List<KeyValuePair<string, string>> Edges { get; } = new List<KeyValuePair<string, string>>();

        /// <summary>Sets the name printed on a vertex for its object.</summary>
        protected void SetVertexPrintName(ITrl trl, VisualVertex vertex)
        {
            if (vertex != null)
                vertex.PrintName = GetTrlPrintName(trl);
        }

        /// <summary>Hides the vertices whose object type is switched off in the legend, and shows the others.</summary>
        protected void ApplyObjectFilter()
        {
            foreach (VisualVertex vertex in Vertices.Values)
            {
                string type = GetTrlObjectType(vertex.Trl);
                LegendItem item = LegendItems.FirstOrDefault(x => x.ObjectType == type);
                vertex.IsHidden = item != null && !item.IsChecked;
            }
        }

        /// <summary>A new connection mediator of the saved map's provider (its connection fields are for the caller to fill).</summary>
        protected ConnectMediator GetConnectMediatorFromExportedMap(ExportedMap expMap)
        {
            if (expMap == null || expMap.ConnectionMediator == null)
                return null;
            return Provider.Instance(expMap.ConnectionMediator.ProviderType).CreateMediator();
        }
    }
}
