// Stand-in for the desktop host's dimensional viewer document, as the workflow engine drives it.
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.Gui.Module
{
    public interface IDimensionViewerForm : IDocumentForm
    {
        void LoadTableData(FastTable source);
        IList<FastTable> GetAllContainersAsTables();
    }
}
