// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>Which of the connection's database sessions a caller wants (all share one session in this host).</summary>
    public enum ConnectionType
    {
        Default, Base, Trl, Background, Foreground, Data, Dedicated, Edit, Execute, General, History, Internal,
        Introspection, Job, ManagedAdo, Metadata, Native, NewConnection, NonPooled, NonTransaction, Perm, Server, Shared,
        Statement,
        // Teradata part:
        StandardConnection,
        Main, Primary, Database, Command,
        // Oracle part (052):
        Custom, Describe, IgnoreErrors, Normal, Oracle, Tunnel,
        // hub client (019):
        External, System, Warehouse, ThreadSingle, Metadatasource, MetaData,
        // SQL Server part (022): the session the explain plan runs on
        OLEDB,
        // SAP ASE/SA part (010):
        AutoCommit, MainConnection, Query, QueryData,
        // DB2 part (055):
        StandardMetadata, Pooled, Read, Open, Target, Standard, Scripting, ParsingOnly, PERMANENT, New, MultiThreaded, Inspecting, Extended, Export, DataSet, DEFAULT, Connection
    }
}
