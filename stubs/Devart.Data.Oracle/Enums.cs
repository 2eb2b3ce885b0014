// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
namespace Devart.Data.Oracle
{
    public enum OracleDbType
    {
        Array, BFile, Blob, Boolean, Char, Clob, Cursor, Date, Double, Float, Integer, IntervalDS, IntervalYM,
        Long, LongRaw, NChar, NClob, NVarChar, Number, Object, Raw, Ref, RowId, Table, TimeStamp, TimeStampLTZ,
        TimeStampTZ, VarChar, Xml, AnyData
    }

    public enum OracleConnectMode { Default, SysDba, SysOper }
}
