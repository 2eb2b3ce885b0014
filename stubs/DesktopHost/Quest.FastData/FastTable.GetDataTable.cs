// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>The rows as a DataTable.</summary>
        public System.Data.DataTable GetDataTable() { return ToDataTable(); }
    }
}
