// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>A key combination that runs a bar item.</summary>
    public partial class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }
        public Keys Key { get; private set; }
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
    }
}
