// Stand-in for the desktop host's document pages: the type id and the caption on the tab.
using System;

namespace Quest.Toad.Gui
{
    public partial class DocumentForm
    {
        /// <summary>Identifies the kind of document (a page of one kind is reused).</summary>
        public Guid Guid { get; set; }

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
