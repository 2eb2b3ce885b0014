/*
 * Column data type: optional schema-qualified UDT name, type and base type, settable precision and
 * scale, subtype.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    public interface IDatatype : ICloneable
    {
        INameWSchema UDTName {get;}
        DB2DataTypeInd TypeInd {get; set;}
        DB2DataTypeInd BaseTypeInd {get; set;}
        int Precision {get; set;}
        int Scale {get; set;}
        DB2SubtypeInd Subtype {get;}
    }
}
