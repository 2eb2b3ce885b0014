// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A code editor (a multi-line WinForms TextBox in a fixed-width font).</summary>
    public partial class SyntaxEditor : TextBox
    {
        public SyntaxEditor()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            AcceptsTab = true;
            Font = new Font(FontFamily.GenericMonospace, 9f);
            Document = new Document(this);
        }
        public Document Document { get { return _document; } set { _document = AdoptDocument(value); } }
        private Document _document;
    }
}
