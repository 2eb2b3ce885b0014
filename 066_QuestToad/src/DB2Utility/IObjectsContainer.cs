/*
 * Gives the objects to process either as an untyped list chosen by ObjectTypeInd or as typed
 * tablespace, table and index lists.
 */
using System.Collections;
using System.Collections.Generic;

namespace Quest.Toad.DB2Utility
{
    public interface IObjectsContainer
    {
        IList GetList(ObjectTypeInd indType);
        IList<ITablespaceState> GetSpaceList();
        IList<ITableState> GetTableList();
        IList<IIndexState> GetIndexList();
    }
}
