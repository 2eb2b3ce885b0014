using System;
using Quest.FastData;
using Quest.Toad.NativeOdbc;

namespace Quest.Toad.NativeOdbc {
  /// <summary>
  /// ODBC connection that corrects column type codes reported by the PostgreSQL driver.
  /// </summary>
  public class NativeOdbcPostgresConnection : NativeOdbcConnection {

    private readonly bool _returnExtraResultSetInfo;

    public NativeOdbcPostgresConnection(string connectionString, bool returnExtraResultSetInfo,bool isMultithreadingEnabled) : base(connectionString, returnExtraResultSetInfo,isMultithreadingEnabled) {      
      _returnExtraResultSetInfo = returnExtraResultSetInfo;
    }

    /// <summary>
    /// The clone is a NativeOdbcPostgresConnection with the same type corrections and the same
    /// extra result set info setting.
    /// </summary>
    public override object Clone() {
      return new NativeOdbcPostgresConnection(connectionString, _returnExtraResultSetInfo, _isMultithreadingEnabled);
    }

    /// <summary>
    /// Driver return datatype names instead of id
    /// So here we need repair these data types
    /// ESP-5917
    /// </summary>
    /// <param name="columns"></param>
    protected override void ReclifyColumnsDataTypeInfo(FastTable columns) {
      foreach(FastRow row in columns.Rows) {
        try {
          // DATA_TYPE holds the numeric ODBC type code; TYPE_NAME carries the PostgreSQL type name
          // used to correct it.
          var dataType = (OdbcAPI.SQL_DATA_TYPES)Enum.ToObject(typeof(OdbcAPI.SQL_DATA_TYPES), row["DATA_TYPE"]);
          var typeName = row["TYPE_NAME"].ToString().ToLower(); // bool or INTERVAL in sql

          //Actually, we think, psqlODBC driver has bug
          // what driver may incorrect report about reg type maybe
          // we need pfrom opinion by type name
          switch (dataType) {
            case OdbcAPI.SQL_DATA_TYPES.SQL_VARCHAR:
              // Boolean columns come back as varchar and are remapped to a bit type.
              if (typeName == "bool") {
                row["DATA_TYPE"] = OdbcAPI.SQL_DATA_TYPES.SQL_BIT;
              }
              break;
            case OdbcAPI.SQL_DATA_TYPES.SQL_WVARCHAR:
              switch (typeName) {
                case "interval":
                  row["DATA_TYPE"] = OdbcAPI.SQL_DATA_TYPES.SQL_INTERVAL;
                  break;
                case "timetz":
                  row["DATA_TYPE"] = OdbcAPI.SQL_DATA_TYPES.SQL_TYPE_TIME;

                  break;
                // Range types have no ODBC equivalent, so they are marked unknown.
                case "daterange":
                case "int4range":
                case "int8range":
                case "numrange":
                case "tsrange":
                case "tstzrange":
                  row["DATA_TYPE"] = OdbcAPI.SQL_DATA_TYPES.SQL_UNKNOWN_TYPE;
                  break;
                // Text search types may be long, so they are treated as long wide text.
                case "tsquery":
                case "tsvector":
                  row["DATA_TYPE"] = OdbcAPI.SQL_DATA_TYPES.SQL_WLONGVARCHAR;
                  break;
              }
              break;
          }
        }
        catch {
          // there is no need in fail in this situation, just give up reclification
        }
      }
    }
  }
}
