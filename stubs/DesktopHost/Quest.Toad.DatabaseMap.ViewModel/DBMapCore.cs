// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.DatabaseMap.ViewModel.SearchAndFilters;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    /// <summary>The common map: its vertices and edges, the objects dragged onto it, and the checks a database plug-in supplies.</summary>
    public abstract partial class DBMapCore : DBMap
    {
        protected List<ITrl> draggedTrls = new List<ITrl>();

        public List<ITrl> DraggedTrls { get { return draggedTrls; } }

        protected virtual bool CompareTrls(ITrl trl1, ITrl trl2)
        {
            return trl1.Parser.Type == trl2.Parser.Type && trl1.Parser.Schema == trl2.Parser.Schema && trl1.Parser.DatabaseObject == trl2.Parser.DatabaseObject;
        }
        protected abstract bool VerifyTrlDropped(ITrl trl);
        protected abstract bool VerifyTrlRenamed(ITrl oldTrl, ITrl newTrl);
    }
}
