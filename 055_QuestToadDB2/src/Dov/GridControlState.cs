using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Keeps a grid's focused row across a reload of its data: SaveViewInfo before the reload,
    /// LoadViewInfo after it. The views are described by level name and key column.
    /// </summary>
    public sealed class GridControlState
    {
        private readonly ViewDescriptor[] views;
        private int focusedRowHandle;

        public GridControlState(ViewDescriptor[] views)
        {
            this.views = views;
        }

        public ViewDescriptor[] Views
        {
            get { return views; }
        }

        public void SaveViewInfo(GridView view)
        {
            focusedRowHandle = view.FocusedRowHandle;
        }

        public void LoadViewInfo(GridView view)
        {
            view.FocusedRowHandle = focusedRowHandle;
        }

        /// <summary>A grid level (empty for the main view) and the column that identifies its rows.</summary>
        public sealed class ViewDescriptor
        {
            public ViewDescriptor(string levelName, string keyFieldName)
            {
                LevelName = levelName;
                KeyFieldName = keyFieldName;
            }

            public string LevelName { get; private set; }
            public string KeyFieldName { get; private set; }
        }
    }
}
