// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad.Grid
{
    public partial class GridSettings
    {
        /// <summary>Applies the application's date display settings to a date editor.</summary>
        public void SetDateRepository(RepositoryItem item) { }
    }
}
