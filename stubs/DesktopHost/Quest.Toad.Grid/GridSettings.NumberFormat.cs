// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grid
{
    public partial class GridSettings
    {
        public string NumberFormat { get; set; }
    }
}
