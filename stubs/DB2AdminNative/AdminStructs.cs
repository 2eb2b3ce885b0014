// Stand-in for the DB2 client's admin API data structures (sqlca.h, sqlenv.h, db2ApiDf.h, sqlmon.h, sqlcli.h):
// the layouts the admin wrapper hands to the client's entry points in Module1.
using System;
using System.Runtime.InteropServices;

namespace DB2AdminNative
{
    /// <summary>SQL communication area the client fills in on every call.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct sqlca
    {
        public fixed sbyte sqlcaid[8];
        public int sqlcabc;
        public int sqlcode;
        public short sqlerrml;
        public fixed sbyte sqlerrmc[70];
        public fixed sbyte sqlerrp[8];
        public fixed int sqlerrd[6];
        public fixed sbyte sqlwarn[11];
        public fixed sbyte sqlstate[5];
    }

    /// <summary>One database directory entry (sqledinfo).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct sqledinfo
    {
        public fixed sbyte alias[8];
        public fixed sbyte dbname[8];
        public fixed sbyte drive[215];
        public fixed sbyte intname[8];
        public fixed sbyte nodename[8];
        public fixed sbyte dbtype[20];
        public fixed sbyte comment[30];
        public short com_codepage;
        public sbyte type;
        public ushort authentication;
        public fixed sbyte glbdbname[255];
        public fixed sbyte dceprincipal[1024];
        public short cat_nodenum;
        public short nodenum;
    }

    /// <summary>One node directory entry (sqleninfo).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct sqleninfo
    {
        public fixed sbyte nodename[8];
        public fixed sbyte local_lu[8];
        public fixed sbyte partner_lu[8];
        public fixed sbyte mode[8];
        public fixed sbyte comment[30];
        public ushort com_codepage;
        public ushort adapter;
        public fixed sbyte networkid[8];
        public sbyte protocol;
        public fixed sbyte sym_dest_name[8];
        public ushort security_type;
        public fixed sbyte hostname[255];
        public fixed sbyte service_name[14];
        public fixed sbyte fileserver[48];
        public fixed sbyte objectname[48];
        public fixed sbyte instance_name[8];
        public fixed sbyte computername[15];
        public fixed sbyte system_name[21];
        public fixed sbyte remote_instname[8];
        public sbyte catalog_node_type;
        public ushort os_type;
        public fixed sbyte chgpwd_lu[8];
        public fixed sbyte transpn[64];
        public fixed sbyte lanaddr[12];
    }

    /// <summary>One DCS directory entry (sql_dir_entry).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct sql_dir_entry
    {
        public ushort struct_id;
        public ushort release;
        public ushort codepage;
        public fixed sbyte comment[30];
        public fixed sbyte ldb[8];
        public fixed sbyte tdb[18];
        public fixed sbyte ar[32];
        public fixed sbyte parm[512];
    }

    /// <summary>A SET CLIENT setting (sqle_conn_setting).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct sqle_conn_setting
    {
        public ushort type;
        public ushort value;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct db2CfgParam
    {
        public uint token;
        public IntPtr ptrvalue;
        public uint flags;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct db2Cfg
    {
        public uint numItems;
        public IntPtr paramArray;
        public uint flags;
        public IntPtr dbname;
        public short dbpartitionnum;
        public short member;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct sqlm_recording_group
    {
        public uint input_state;
        public uint output_state;
        public uint start_seconds;
        public uint start_microsec;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct db2MonitorSwitchesData
    {
        public IntPtr piGroupStates;
        public IntPtr poBuffer;
        public uint iBufferSize;
        public uint iReturnData;
        public uint iVersion;
        public int iNodeNumber;
        public IntPtr poOutputFormat;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct sqlm_obj_struct
    {
        public uint agent_id;
        public uint obj_type;
        public fixed sbyte @object[36];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct sqlma
    {
        public uint obj_num;
        public sqlm_obj_struct obj_var;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct db2GetSnapshotData
    {
        public IntPtr piSqlmaData;
        public IntPtr poCollectedData;
        public IntPtr poBuffer;
        public uint iVersion;
        public int iBufferSize;
        public uint iStoreResult;
        public int iNodeNumber;
        public IntPtr poOutputFormat;
        public uint iSnapshotClass;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct db2InsQuiesceStruct
    {
        public IntPtr piInstanceName;
        public IntPtr piUserId;
        public IntPtr piGroupId;
        public uint iImmediate;
        public uint iForce;
        public uint iTimeout;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct db2UtilityControlStruct
    {
        public uint iID;
        public uint iAttribute;
        public IntPtr pioValue;
    }
}
