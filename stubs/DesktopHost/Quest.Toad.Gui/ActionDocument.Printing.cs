// Stand-in for the desktop host's action documents: printing and page setup, which a document may offer.
using System.Drawing.Printing;

namespace Quest.Toad.Gui
{
    public partial class ActionDocument
    {
        /// <summary>The document to print, or null when the document does not print.</summary>
        public virtual PrintDocument GetPrintDocument()
        {
            return null;
        }

        public virtual void DoPageSetup()
        {
        }
    }
}
