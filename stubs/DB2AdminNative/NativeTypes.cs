// Stand-in for the native types the DB2 admin wrapper names: its DB2DataSource block, ATL's critical
// section and the C runtime's FILE. Only their sizes matter to the managed code.
using System.Runtime.InteropServices;

namespace DB2DataSourceNameSpace
{
    [StructLayout(LayoutKind.Sequential, Size = 416)]
    public struct DB2DataSource
    {
    }
}

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    public struct CComCriticalSection
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
public struct _iobuf
{
}
