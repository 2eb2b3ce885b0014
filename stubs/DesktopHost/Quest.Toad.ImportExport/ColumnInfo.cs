// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ImportExport
{
    /// <summary>A source column taken into an import: its position in the source table and its name in the target.</summary>
    public partial class ColumnInfo
    {
        public ColumnInfo(int index, string name) { Index = index; Name = name; }
        public int Index { get; private set; }
        public string Name { get; private set; }
    }
}
