/*
 * Column definition: datatype, nullability, default text and kind, identity and generated-always
 * flags.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    public interface IColumnParms : INamedObject, ITypedObject, ICloneable
    {
        IDatatype Datatype {get;}
        bool NotNullable {get;}
        string DataDefault {get;}
        bool Identity {get;}
        bool GeneratedAlways {get;}
        Enum Default {get;}
    }
}
