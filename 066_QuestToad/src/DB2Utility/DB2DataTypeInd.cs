/*
 * Enumerates DB2 column data types, with underscore-prefixed entries for none, structured and
 * user-defined types. Members take implicit values from their order, so inserting or reordering
 * entries changes their numbers.
 */
using System;

namespace Quest.Toad.DB2Utility
{

    [Serializable]
    public enum DB2DataTypeInd
    {
        _None,
        _Structured,
        _User_defined,
        Smallint, Integer, Bigint,
        Decimal, Decfloat, Real, Double, Float,
        Boolean,
        Character, Varchar, Long_varchar,
        Xml,
        Blob, Clob, DBClob,
        Date, Time, Timestamp, Timestamp__With__Time__Zone,
        Graphic, Vargraphic, Long_vargraphic,
        Datalink,
        Reference,
        RowID,
        DB2SecurityLabel,
        Binary, Varbinary,
        /// <summary>
        /// This alias and the next share the numeric values of Blob and Clob, so either spelling
        /// yields the same value.
        /// </summary>
        BLOB = Blob,
        CLOB = Clob,
    }
}
