// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseMap.ViewModel
{
    public partial class VisualVertex
    {
        /// <summary>The kind of object (its node type name, e.g. TABLE, PACKAGE).</summary>
        public string ObjectType { get; set; }
        /// <summary>The fill colour of the vertex, as an HTML colour.</summary>
        public string BackgroundColor { get; set; }
    }
}
