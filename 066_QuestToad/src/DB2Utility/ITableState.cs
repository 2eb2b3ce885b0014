/*
 * Old and new table definitions with change state, linking to the tablespace state and to column
 * and index state lists.
 */
using System.Collections.Generic;

namespace Quest.Toad.DB2Utility
{
    public interface ITableState : IState<ITableParms>, ITypedObject, IProcessibleObject
    {
        ITablespaceState Tablespace {get;}
        IList<IColumnState> Columns {get;}
        IList<IIndexState> Indexes {get;}
    }
}
