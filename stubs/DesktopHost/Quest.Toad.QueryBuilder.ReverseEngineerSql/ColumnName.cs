// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.QueryBuilder.ReverseEngineerSql
{
    /// <summary>A column a statement names: its name, the table alias it is read through and its own alias.</summary>
    public class ColumnName
    {
        public string Name { get; set; }
        public string TableAlias { get; set; }
        public string Alias { get; set; }
        public override string ToString() { return Name; }
    }
}
