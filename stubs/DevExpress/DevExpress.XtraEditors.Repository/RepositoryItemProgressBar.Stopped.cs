// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemProgressBar
    {
        /// <summary>Whether a marquee progress bar stops moving.</summary>
        public bool Stopped { get; set; }
    }
}
