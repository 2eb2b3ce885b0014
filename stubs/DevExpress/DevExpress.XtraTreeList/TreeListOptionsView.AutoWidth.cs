// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList
{
    public partial class TreeListOptionsView
    {
        /// <summary>Whether the columns are stretched to the tree's width.</summary>
        public bool AutoWidth { get; set; } = true;
    }
}
