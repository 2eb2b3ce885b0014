// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.UIStudio.Dock
{
    /// <summary>A docked tool window (a WinForms panel).</summary>
    public partial class ToolWindow : Panel
    {
        public DefaultableBoolean CanClose { get; set; }
        public string Title { get { return Text; } set { Text = value; } }
    }
}
