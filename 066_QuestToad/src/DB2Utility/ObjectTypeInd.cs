/*
 * Kinds of schema object, used to select lists from IObjectsContainer.GetList.
 */
using System;

namespace Quest.Toad.DB2Utility
{

    [Serializable]
    public enum ObjectTypeInd
    {
        Table,
        Column,
        Package,
        Plan,
        Tablespace,
        Index,
    }
}
