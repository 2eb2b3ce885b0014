// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTimeEdit
    {
        /// <summary>The format the time is shown and typed in (e.g. HH:mm:ss).</summary>
        public string EditMask { get; set; }
    }
}
