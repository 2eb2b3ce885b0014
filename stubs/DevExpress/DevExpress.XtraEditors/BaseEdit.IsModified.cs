// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors
{
    public partial class BaseEdit
    {
        /// <summary>Whether the value was changed by the user since it was set.</summary>
        public bool IsModified { get; set; }
    }
}
