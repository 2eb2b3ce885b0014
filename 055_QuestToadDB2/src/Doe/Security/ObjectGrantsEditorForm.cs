using System.Collections.Generic;

namespace Quest.Toad.DB2.Doe.Security
{
    /// <summary>
    /// Editor of the grants on an object (who holds which privilege on it).
    /// </summary>
    internal sealed partial class ObjectGrantsEditorForm : DB2BaseDoeForm
    {
        /// <summary>
        /// The grant grid's privilege columns (the grantee, grantor and type columns are not
        /// editable): the names the object grant lists give their privilege columns.
        /// </summary>
        internal static readonly IList<string> EditableColumns = new List<string>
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
