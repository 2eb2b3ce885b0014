/*
 * Index definition: owning table parameters, schema, and settable index space name and database.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    public interface IIndexParms : INamedObject, ITypedObject, ICloneable, IProcessibleObject
    {
        ITableParms Table {get;}
        string Schema {get;}
        string IndexSpace {get; set;}
        string IndexSpaceDB {get; set;}
    }
}
