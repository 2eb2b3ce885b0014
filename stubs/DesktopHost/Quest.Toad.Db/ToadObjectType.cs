// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>Kinds of database objects the host knows by name.</summary>
    public enum ToadObjectType
    {
        Unknown, Database, Schema, Table, View, Index, Procedure, Function, Trigger, User, Host, Session, Status, Variable, TklMV,
        Role, StatisticsObject, SAPHanaTable,
        StoredProcedure, ScalarFunction, UDF, Security_Login,
        // Oracle part (052):
        Func, MaterializedView, Oracle_Index, PRIVILEGE, Package, PackageBody, PackageFunction, Proc, PublicSynonim, Sequence, Synonim, Synonym, ToadTable,
        // SAP ASE/SA part (010):
        IdentifierBuiltin, InstanceVariable, Owner, ScheduledJob, SybaseSchedule,
        // Oracle part (052):
        MaterializedViewLog }
}
