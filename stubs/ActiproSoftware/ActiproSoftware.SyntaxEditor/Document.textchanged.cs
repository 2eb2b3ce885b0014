// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class Document
    {
        private DocumentModificationEventHandler textChanged;

        /// <summary>Raised after the text changed (typed or set).</summary>
        public event DocumentModificationEventHandler TextChanged
        {
            add
            {
                if (textChanged == null)
                    _box.TextChanged += OnBoxTextChanged;
                textChanged += value;
            }
            remove
            {
                textChanged -= value;
                if (textChanged == null)
                    _box.TextChanged -= OnBoxTextChanged;
            }
        }

        private void OnBoxTextChanged(object sender, EventArgs e)
        {
            textChanged?.Invoke(this, new DocumentModificationEventArgs(this));
        }
    }
}
