// Stand-in for DevExpress (not served): the editor ignores an index outside its items (callers check afterwards whether it took effect).

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { if (value >= -1 && value < Items.Count) base.SelectedIndex = value; }
        }
    }
}
