/*
 * Tablespace definition: name, database and a separate real database, type, and its CCSID set.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    public interface ITablespaceParms : INamedObject, ITypedObject, ICloneable, IProcessibleObject
    {
        string Database {get;}
        string RealTablespaceDB {get;}
        TablespaceTypeInd TablespaceType {get;}
        ISpaceDefCCSIDs CCSIDs {get;}
    }
}
