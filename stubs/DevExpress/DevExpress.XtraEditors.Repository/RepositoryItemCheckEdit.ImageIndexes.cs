// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        /// <summary>The picture (in Images) shown for a checked value.</summary>
        public int ImageIndexChecked { get; set; } = -1;
        /// <summary>The picture (in Images) shown for an unchecked value.</summary>
        public int ImageIndexUnchecked { get; set; } = -1;
        /// <summary>The pictures the check box shows instead of its box.</summary>
        public object Images { get; set; }
    }
}
