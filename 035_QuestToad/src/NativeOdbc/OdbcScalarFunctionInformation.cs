/*
 * Reports which scalar function groups and timestamp intervals a connection's driver supports by
 * reading a 32-bit info value per property through OdbcDriverManager and casting it to an OdbcAPI
 * enum. Nothing is cached and no lock is taken, so every property read queries the driver again,
 * including the seven reads inside ToString.
 */
using System;

namespace Quest.Toad.NativeOdbc
{
    public sealed class OdbcScalarFunctionInformation
    {

        private readonly OdbcHandle _connectionHandle;

        public OdbcScalarFunctionInformation(OdbcHandle connectionHandle)
        {
            _connectionHandle = connectionHandle;
        }
        /// <summary>
        /// The cast only reinterprets the 32-bit value, so bits with no named enum member stay set
        /// in the result.
        /// </summary>
        public OdbcAPI.CONVERT_FUNCTIONS ConvertFunctions
        {
            get {
                return (OdbcAPI.CONVERT_FUNCTIONS)OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CONVERT_FUNCTIONS);
            }
        }
        public OdbcAPI.NUMERIC_FUNCTIONS NumericFunctions
        {
            get { return (OdbcAPI.NUMERIC_FUNCTIONS)OdbcDriverManager.GetUInt32Data(_connectionHandle,OdbcAPI.GETINFOFLAGS.SQL_NUMERIC_FUNCTIONS); }
        }
        public OdbcAPI.STRING_FUNCTIONS StringFunctions
        {
            get { return (OdbcAPI.STRING_FUNCTIONS)OdbcDriverManager.GetUInt32Data(_connectionHandle,OdbcAPI.GETINFOFLAGS.SQL_STRING_FUNCTIONS); }
        }
        public OdbcAPI.SYSTEM_FUNCTIONS SystemFunctions
        {
            get { return (OdbcAPI.SYSTEM_FUNCTIONS)OdbcDriverManager.GetUInt32Data(_connectionHandle,OdbcAPI.GETINFOFLAGS.SQL_SYSTEM_FUNCTIONS); }
        }
        /// <summary>
        /// TimestampAdd and TimestampDiff share the TIMEDATE_INTERVALS enum but come from different
        /// info flags.
        /// </summary>
        public OdbcAPI.TIMEDATE_INTERVALS TimestampAdd
        {
            get { return (OdbcAPI.TIMEDATE_INTERVALS)OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_TIMEDATE_ADD_INTERVALS); }
        }
        public OdbcAPI.TIMEDATE_INTERVALS TimestampDiff
        {
            get { return (OdbcAPI.TIMEDATE_INTERVALS)OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_TIMEDATE_DIFF_INTERVALS); }
        }
        public OdbcAPI.TIMEDATE_FUNCTIONS TimeDateFunctions
        {
            get { return (OdbcAPI.TIMEDATE_FUNCTIONS)OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_TIMEDATE_FUNCTIONS); }
        }

        /// <summary>
        /// Prints the date/time functions before the two timestamp interval lines rather than in
        /// declaration order, and each line costs one driver query.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder results = new System.Text.StringBuilder();
            results.Append ("Convert Functions: ");
            results.AppendLine(ConvertFunctions.ToString ());
            results.Append ("Numeric Functions: ");
            results.AppendLine(NumericFunctions.ToString ());
            results.Append ("String Functions: ");
            results.AppendLine(StringFunctions.ToString ());
            results.Append ("System Functions: ");
            results.AppendLine(SystemFunctions.ToString ());
            results.Append ("DateTime Functions: ");
            results.AppendLine(TimeDateFunctions.ToString ());
            results.Append ("Timestamp Add: ");
            results.AppendLine(TimestampAdd.ToString ());
            results.Append ("Timestamp Diff: ");
            results.AppendLine(TimestampDiff.ToString ());
            return results.ToString ();
        }


    }
}
