// Stand-in for the native module of the DB2 admin wrapper: memory for its native block, and the DB2
// client's admin entry points, bound to the client library (not installed here, so those calls throw
// DllNotFoundException as a machine without the DB2 client does).
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DB2DataSourceNameSpace;

public static unsafe class Module1
{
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
}
