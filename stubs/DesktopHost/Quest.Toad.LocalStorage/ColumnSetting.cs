// Stand-in for the desktop host's Local Storage: how one source column is stored.
namespace Quest.Toad.LocalStorage
{
    public class ColumnSetting
    {
        public string SourceColumnName { get; set; }
        public string DestinationColumnName { get; set; }
        public string DataType { get; set; }
        public bool Include { get; set; } = true;
    }
}
