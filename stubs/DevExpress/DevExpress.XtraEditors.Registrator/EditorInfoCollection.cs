// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Registrator
{
    public partial class EditorInfoCollection : List<EditorClassInfo>
    {
        public bool Contains(string name) { return Exists(e => e.Name == name); }
    }
}
