// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A list (a WinForms ListBox).</summary>
    public partial class ListBoxControl : BaseListBoxControl
    {
    }
}
