// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad.Grid
{
    public partial class GridSettings
    {
        /// <summary>The text grids show for NULL.</summary>
        public string NullText { get; set; } = "{null}";

        /// <summary>Applies the grid settings to an editor of money values (its null text).</summary>
        public void SetMoneyRepository(RepositoryItem item) { if (item != null) item.NullText = NullText; }
    }
}
