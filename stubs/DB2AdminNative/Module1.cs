// Stand-in for the native module of the DB2 admin wrapper: memory for its native block, and the DB2
// client's admin entry points, bound to the client library (not installed here, so those calls throw
// DllNotFoundException as a machine without the DB2 client does).
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DB2DataSourceNameSpace;
using DB2AdminNative;

public static unsafe class Module1
{
    /// <summary>
    /// Where C++ operator new throws std::bad_alloc on failure, AllocHGlobal throws
    /// OutOfMemoryException.
    /// </summary>
    public static void* @new(ulong size)
    {
        return (void*)Marshal.AllocHGlobal((IntPtr)(long)size);
    }

    public static void delete(void* block, ulong size)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    /// <summary>Constructs a DB2DataSource in place: the native constructor starts from a zeroed block.</summary>
    public static DB2DataSource* dfz(DB2DataSource* source)
    {
        byte* bytes = (byte*)source;
        for (int i = 0; i < sizeof(DB2DataSource); i++)
        {
            bytes[i] = 0;
        }
        return source;
    }

    public static uint GetCurrentProcessId()
    {
        return (uint)Process.GetCurrentProcess().Id;
    }

    [DllImport("db2app64", EntryPoint = "sqleSetTypeCtx")]
    public static extern int sqleSetTypeCtx(int lOptions);

    [DllImport("db2app64", EntryPoint = "DB2SetCLPEnv_api")]
    public static extern int DB2SetCLPEnv_api(uint processId);

    [DllImport("db2app64", EntryPoint = "sqleatin_api", CharSet = CharSet.Ansi)]
    public static extern int sqleatin_api(string nodeName, string userName, string password, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqledtin_api")]
    public static extern int sqledtin_api(ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqleBeginCtx")]
    public static extern int sqleBeginCtx(ref IntPtr context, int options, IntPtr reserved, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqleEndCtx")]
    public static extern int sqleEndCtx(ref IntPtr context, int options, IntPtr reserved, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqleAttachToCtx")]
    public static extern int sqleAttachToCtx(IntPtr context, IntPtr reserved, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqleDetachFromCtx")]
    public static extern int sqleDetachFromCtx(IntPtr context, IntPtr reserved, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlesetc_api")]
    public static extern int sqlesetc_api(sqle_conn_setting[] settings, ushort count, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqledosd_api", CharSet = CharSet.Ansi)]
    public static extern int sqledosd_api(string path, out ushort handle, out ushort count, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqledgne_api")]
    public static extern int sqledgne_api(ushort handle, out IntPtr entry, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqledcls_api")]
    public static extern int sqledcls_api(ushort handle, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlenops_api")]
    public static extern int sqlenops_api(out ushort handle, out ushort count, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlengne_api")]
    public static extern int sqlengne_api(ushort handle, out IntPtr entry, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlencls_api")]
    public static extern int sqlencls_api(ushort handle, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlegdst_api")]
    public static extern int sqlegdst_api(out short count, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlegdgt_api")]
    public static extern int sqlegdgt_api(ref short count, [In, Out] sql_dir_entry[] entries, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlegdcl_api")]
    public static extern int sqlegdcl_api(ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlegdge_api")]
    public static extern int sqlegdge_api(ref sql_dir_entry entry, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlefrce_api")]
    public static extern int sqlefrce_api(int count, uint[] agentIds, ushort forceMode, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "sqlaintp_api")]
    public static extern int sqlaintp_api(byte[] buffer, short bufferSize, short lineWidth, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "db2CfgGet")]
    public static extern int db2CfgGet(uint version, ref db2Cfg parms, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "db2CfgSet")]
    public static extern int db2CfgSet(uint version, ref db2Cfg parms, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "db2MonitorSwitches")]
    public static extern int db2MonitorSwitches(uint version, ref db2MonitorSwitchesData parms, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "db2GetSnapshot")]
    public static extern int db2GetSnapshot(uint version, ref db2GetSnapshotData parms, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "db2InstanceQuiesce")]
    public static extern int db2InstanceQuiesce(uint version, ref db2InsQuiesceStruct parms, ref sqlca ca);

    [DllImport("db2app64", EntryPoint = "db2UtilityControl")]
    public static extern int db2UtilityControl(uint version, ref db2UtilityControlStruct parms, ref sqlca ca);

    // The client's CLI (ODBC-style) entry points, used to run a query for the wrapper.
    [DllImport("db2app64", EntryPoint = "SQLAllocHandle")]
    public static extern short SQLAllocHandle(short handleType, IntPtr inputHandle, out IntPtr outputHandle);

    [DllImport("db2app64", EntryPoint = "SQLFreeHandle")]
    public static extern short SQLFreeHandle(short handleType, IntPtr handle);

    [DllImport("db2app64", EntryPoint = "SQLConnect", CharSet = CharSet.Ansi)]
    public static extern short SQLConnect(IntPtr hdbc, string dsn, short dsnLength, string user, short userLength, string password, short passwordLength);

    [DllImport("db2app64", EntryPoint = "SQLDisconnect")]
    public static extern short SQLDisconnect(IntPtr hdbc);

    [DllImport("db2app64", EntryPoint = "SQLExecDirect", CharSet = CharSet.Ansi)]
    public static extern short SQLExecDirect(IntPtr hstmt, string statement, int length);

    [DllImport("db2app64", EntryPoint = "SQLNumResultCols")]
    public static extern short SQLNumResultCols(IntPtr hstmt, out short columnCount);

    [DllImport("db2app64", EntryPoint = "SQLFetch")]
    public static extern short SQLFetch(IntPtr hstmt);

    [DllImport("db2app64", EntryPoint = "SQLGetData")]
    public static extern short SQLGetData(IntPtr hstmt, ushort column, short targetType, byte[] buffer, IntPtr bufferLength, out IntPtr lengthOrIndicator);

    [DllImport("db2app64", EntryPoint = "SQLGetDiagRec", CharSet = CharSet.Ansi)]
    public static extern short SQLGetDiagRec(short handleType, IntPtr handle, short record, System.Text.StringBuilder state, out int nativeError, System.Text.StringBuilder message, short bufferLength, out short textLength);
}
