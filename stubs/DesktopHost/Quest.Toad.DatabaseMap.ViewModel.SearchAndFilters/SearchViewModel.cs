// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.ObjectModel;
using Quest.Toad.DatabaseMap.ViewModel;

namespace Quest.Toad.DatabaseMap.ViewModel.SearchAndFilters
{
    /// <summary>The map's search box: the vertices it can find.</summary>
    public partial class SearchViewModel
    {
        public ObservableCollection<VisualVertex> AvailableVertexes { get; } = new ObservableCollection<VisualVertex>();
    }
}
