using System.Collections.Generic;

namespace Quest.Toad.DB2.Doe.Security
{
    /// <summary>
    /// Editor of the privileges a user, group or role holds (one row per object).
    /// </summary>
    internal sealed partial class PrivilegesEditorForm : DB2BaseDoeForm
    {
        /// <summary>
        /// The privilege grid's privilege columns: the authority columns of the user authority
        /// lists, the security label access type, and the plain privilege names of the object
        /// lists.
        /// </summary>
        internal static readonly IList<string> editableColumns = new List<string>
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CONTROL", "ALTER", "INDEX", "REFERENCE", "TRIGGER",
            "USAGE", "EXECUTE", "BIND", "PASSTHRU", "CREATEIN", "ALTERIN", "DROPIN", "PACKADM", "DBADM",
            "CREATETAB", "BINDADD", "CONNECT", "CREATE_NOT_FENCED_ROUTINE", "IMPLICIT_SCHEMA", "LOAD",
            "QUIESCE_CONNECT", "CREATE_EXTERNAL_ROUTINE", "SECADM", "SQLADM", "WLMADM", "EXPLAIN", "ACCESSTYPE",
            "ACCESSCTRLAUTH", "ALTERAUTH", "ALTERINAUTH", "ARCHIVEAUTH", "BINDADDAUTH", "BINDAGENTAUTH",
            "BINDAUTH", "BSDSAUTH", "CONNECTAUTH", "CONTROLAUTH", "COPYAUTH", "CREATEALIASAUTH",
            "CREATEDBAAUTH", "CREATEDBCAUTH", "CREATEINAUTH", "CREATESGAUTH", "CREATETABAUTH",
            "CREATETMTABAUTH", "CREATETSAUTH", "DATAACCESSAUTH", "DBADMAUTH", "DBCTRLAUTH", "DBMAINTAUTH",
            "DEBUGSESSIONAUTH", "DELETEAUTH", "DELETEINAUTH", "DISPLAYAUTH", "DISPLAYDBAUTH", "DROPAUTH",
            "DROPINAUTH", "EXECUTEAUTH", "EXECUTEINAUTH", "EXPLAINAUTH", "EXTERNALROUTINEAUTH", "IMAGCOPYAUTH",
            "IMPLSCHEMAAUTH", "INDEXAUTH", "INSERTAUTH", "INSERTINAUTH", "LOADAUTH", "MEMBERAUTH",
            "NOFENCEAUTH", "QUIESCECONNECTAUTH", "RECOVERAUTH", "RECOVERDBAUTH", "REFAUTH", "REORGAUTH",
            "REPAIRAUTH", "SCHEMAADMAUTH", "SELECTAUTH", "SQLADMAUTH", "STARTDBAUTH", "STATSAUTH",
            "STOPALLAUTH", "STOPAUTH", "STOSPACEAUTH", "SYSADMAUTH", "SYSCTRLAUTH", "SYSOPRAUTH", "TRACEAUTH",
            "TRIGGERAUTH", "UPDATEAUTH", "UPDATEINAUTH", "USAGEAUTH", "USEAUTH", "USEOFAUTH", "WLMADMAUTH"
        }.AsReadOnly();
    }
}
