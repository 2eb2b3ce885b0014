// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
namespace IBM.Data.DB2
{
    public enum DB2Type { Invalid = 0, SmallInt, Integer, BigInt, Real, Double, Float, Decimal, Numeric, Date, Time, Timestamp, Char, VarChar, LongVarChar, Binary, VarBinary, LongVarBinary, Graphic, VarGraphic, LongVarGraphic, Clob, Blob, DbClob, Xml, DecimalFloat, Boolean,
    // names the DB2 plug-in uses
    Cursor,
    IndexedRows,
    Real370,
    RowId,
    TimestampOffset,
    XmlReference, }
}
