/*
 * Table definition with its object id, encoding and schema name. The tablespace appears both as an
 * ITablespaceParms object and as separate long name, name, database and type values, along with
 * the space's CCSIDs.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    public interface ITableParms : INameWSchema, INamedObject, ICloneable, ITypedObject, IProcessibleObject
    {
        short ObjId {get;}
        DB2EncodingTypeInd Encoding {get;}
        ITablespaceParms Tablespace {get;}
        string SchemaName {get;}
        string Statistics_Profile {get;}
        string TablespaceLong {get;}
        string TablespaceName {get;}
        string TablespaceDB {get;}
        TablespaceTypeInd TablespaceType {get;}
        ISpaceDefCCSIDs SpaceCCSIDs {get;}
    }
}
