using System.ComponentModel;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.Base
{
    /// <summary>The controller of an editor page that edits a list of items in a grid: the items and the connection.</summary>
    public abstract class GridController<T> : IGridController
    {
        protected GridController(IConnection connection)
        {
            Connection = connection;
            DataSource = new BindingList<T>();
        }

        public IConnection Connection { get; private set; }

        public BindingList<T> DataSource { get; private set; }

        IBindingList IGridController.DataSource
        {
            get { return DataSource; }
        }
    }
}
