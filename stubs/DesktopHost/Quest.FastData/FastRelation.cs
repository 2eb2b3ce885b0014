// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastRelation
    {
        /// <summary>Rows of the child table belong to the parent row whose key columns hold the same values.</summary>
        public FastRelation(string name, FastTable parentTable, FastColumn[] parentColumns, FastTable childTable, FastColumn[] childColumns)
        { Name = name; ParentTable = parentTable; ParentColumns = parentColumns; ChildTable = childTable; ChildColumns = childColumns; }
        public string Name { get; private set; }
        public FastTable ParentTable { get; private set; }
        public FastColumn[] ParentColumns { get; private set; }
        public FastTable ChildTable { get; private set; }
        public FastColumn[] ChildColumns { get; private set; }
    }
}
