// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList
{
    public partial class TreeListOptionsView
    {
        private DefaultNodeCheckBoxStyle checkBoxStyle;

        /// <summary>The tree the options belong to (its check boxes show as the options ask).</summary>
        internal System.Windows.Forms.TreeView Owner { get; set; }

        /// <summary>Check shows a check box before every node.</summary>
        public DefaultNodeCheckBoxStyle CheckBoxStyle
        {
            get { return checkBoxStyle; }
            set { checkBoxStyle = value; if (Owner != null) Owner.CheckBoxes = value == DefaultNodeCheckBoxStyle.Check; }
        }

        public LineStyle TreeLineStyle { get; set; }
    }
}
