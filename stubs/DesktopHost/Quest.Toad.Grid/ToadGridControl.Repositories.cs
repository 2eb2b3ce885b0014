// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        private RepositoryGenerator repositoryGenerator;

        /// <summary>Makes the grid's cell editors.</summary>
        public RepositoryGenerator RepositoryGenerator
        {
            get { return repositoryGenerator ?? (repositoryGenerator = new RepositoryGenerator()); }
        }

        /// <summary>Adds an editor to the grid's editors, so columns can use it.</summary>
        public void RegisterRepository(RepositoryItem item)
        {
            if (!GridControl.RepositoryItems.Contains(item))
                GridControl.RepositoryItems.Add(item);
        }

        /// <summary>Shows the view as the grid's main view.</summary>
        public void SetGridMainView(BaseView view)
        {
            GridControl.MainView = view;
        }
    }
}
