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
        MaterializedViewLog,
        // DB2 part (055):
        Tablespace, TABLE, WRAPPER, VIEW, VARIABLE, USER, UNKNOWN, TableSpace, TRUSTEDCONTEXT, TRIGGER, TRANSFORM, TABLESPACE, SYSDATATYPE, SYNONYM, SUBSCRIPTION, STRUCTUREDTYPE, STORAGEGROUP, SERVER, SEQUENCE, SECURITYPOLICY, SECURITYLABELCOMPONENT, SECURITYLABEL, SCHEMA, ROWTYPE, ROWPERMISSION, ROLE, PROCEDURE, PLSQLPACKAGE, PARTITION, Nickname, NICKNAME, MQTABLE, MODULE, MASK, INDEXEXTENSION, INDEX, GROUP, FUNCTIONMAPPING, FUNCTION, FEDERATEDSERVER, DISTINCTTYPE, DBPARTITIONGROUP, DB2_SPACE_USAGE_DB, DATABASE, Clone, CURSORTYPE, CONSTRAINT, COLLECTION, Alias, AUDITPOLICY, ASSOCIATIVEARRAYTYPE, ARRAYTYPE, ALIAS
    }
}
