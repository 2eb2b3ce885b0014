// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastColumn
    {
        /// <summary>The column's name (the same as ColumnName).</summary>
        public string Name
        {
            get { return ColumnName; }
            set { ColumnName = value; }
        }
    }
}
