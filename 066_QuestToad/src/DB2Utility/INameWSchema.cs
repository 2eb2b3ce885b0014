/*
 * Adds a schema to a named, cloneable object, as used for UDT names.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    public interface INameWSchema : INamedObject, ICloneable
    {
        string Schema {get;}
    }
}
