// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Lets a handler set the text shown for an editor's value.</summary>
    public class QueryDisplayTextEventArgs : EventArgs
    {
        public QueryDisplayTextEventArgs(object editValue, string displayText)
        {
            EditValue = editValue;
            DisplayText = displayText;
        }

        public object EditValue { get; private set; }
        public string DisplayText { get; set; }
    }
}
