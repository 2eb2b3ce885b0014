// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Registrator
{
    /// <summary>The editors known by name (grids create a column's editor from it).</summary>
    public partial class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();
        public EditorInfoCollection Editors { get; } = new EditorInfoCollection();
    }
}
