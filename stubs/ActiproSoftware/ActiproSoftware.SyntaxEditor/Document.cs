// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Data;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>The text of a syntax editor.</summary>
    public partial class Document
    {
        private readonly System.Windows.Forms.TextBoxBase _box;
        internal Document(System.Windows.Forms.TextBoxBase box) { _box = box; }
        public string Text { get { return _box.Text; } set { _box.Text = value; } }
        public bool ReadOnly { get { return _box.ReadOnly; } set { _box.ReadOnly = value; } }
    }
}
