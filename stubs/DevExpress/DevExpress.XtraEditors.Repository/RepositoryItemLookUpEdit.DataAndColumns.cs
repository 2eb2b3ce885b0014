// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemLookUpEdit
    {
        /// <summary>
        /// Buttons starts empty in this stub, unlike DevExpress, where it starts with the drop-down
        /// button.
        /// </summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public int DropDownRows { get; set; } = 7;
        public bool PopupSizeable { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowHeader { get; set; } = true;
        public bool ShowLines { get; set; } = true;
    }
}
