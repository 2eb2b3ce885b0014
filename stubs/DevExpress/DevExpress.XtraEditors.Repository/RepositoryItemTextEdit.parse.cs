// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTextEdit
    {
        /// <summary>Turns typed text into the edit value.</summary>
        protected virtual ConvertEditValueEventArgs DoParseEditValue(object val)
        {
            return new ConvertEditValueEventArgs(val);
        }
    }
}
