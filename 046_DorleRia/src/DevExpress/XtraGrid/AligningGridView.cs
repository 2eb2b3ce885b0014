// Own code: a grid view whose columns line up with its parent view's columns (see AligningGridViewInfo).
namespace DevExpress.XtraGrid.Views.Grid
{
    public class AligningGridView : GridView
    {
        private readonly AligningGridOptionsView m_optionsView = new AligningGridOptionsView();

        public AligningGridView()
        {
        }

        public AligningGridView(GridControl grid) : base(grid)
        {
        }

        public new AligningGridOptionsView OptionsView { get { return m_optionsView; } }

        protected override string ViewName { get { return "MyGridView"; } }
    }
}
