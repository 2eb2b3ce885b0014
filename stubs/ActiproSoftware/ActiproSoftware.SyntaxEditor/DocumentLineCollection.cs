// Stand-in for ActiproSoftware SyntaxEditor (not served): the lines of a document.
using System.Collections.ObjectModel;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class DocumentLineCollection : Collection<DocumentLine>
    {
    }
}
