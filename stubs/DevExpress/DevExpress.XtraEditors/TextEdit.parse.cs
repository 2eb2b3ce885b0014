// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        /// <summary>The registered name of the editor kind.</summary>
        public virtual string EditorTypeName => GetType().Name;

        /// <summary>The value the editor takes from the parsed text.</summary>
        protected virtual object ExtractParsedValue(ConvertEditValueEventArgs e)
        {
            return e.Value;
        }
    }
}
