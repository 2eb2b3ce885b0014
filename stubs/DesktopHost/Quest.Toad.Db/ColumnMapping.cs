// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    /// <summary>A column of a mapped table: its local name and the remote field it reads.</summary>
    public class ColumnMapping
    {
        public string ColumnName { get; set; }
        public string RemoteFieldName { get; set; }
        public string DataType { get; set; }
        public bool NotNull { get; set; }
        public int Size { get; set; }
        public int Scale { get; set; }
        /// <summary>The filter value a parameterized column is read with.</summary>
        public string DefaultFilter { get; set; }
    }
}
