/*
 * Builds a DB2 script of GRANT statements that recreates the privileges the catalog records for
 * one role, and hands that text to the base class through BackgroundData. The role name comes from
 * the parser and is bound to every placeholder of one large UNION ALL catalog query. The combined
 * result is then walked once per object type, and Y or G flags become plain grants or grants WITH
 * GRANT OPTION. A connection type of exactly "DB2" uses the wide result layout and adds index,
 * module, role and tablespace grants. Any other type is handled as the mainframe layout, where
 * table, column and database rows are first trimmed of unused columns and passed to
 * DBUtil.CondenseGrants. The connection is released whether the build finishes or throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security
{
    /// <summary>
    /// Holds the two catalog query texts at class level and builds the script fresh on each
    /// request. Every section of the build reads columns by name from the query result, so a column
    /// renamed or dropped in either SQL text must also be changed in the matching section below, or
    /// row lookups will fail at run time. Each object-type section emits at most two statements per
    /// result row: one for plain privileges and one for privileges held with grant option.
    /// </summary>
    internal sealed class RoleGrantsScriptTrl : BaseDB2ScriptTrl, ITrlHelpTopic
    {
        // SQL for zOS grants
        private const string RoleGrantsQueryZos =
@"
select 'TABLE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(TCREATOR) as OBJ_SCHEMA, SYSIBM.RTRIM(TTNAME) as NAME,
ALTERAUTH, DELETEAUTH, INDEXAUTH, INSERTAUTH,
REFERENCESAUTH, SELECTAUTH, UPDATEAUTH,
'' as EXECUTEAUTH, '' as BINDAUTH, '' as COPYAUTH,
'' as CREATEINAUTH, '' as ALTERINAUTH, '' as DROPINAUTH, '' as USEAUTH,
'' as READAUTH, '' as WRITEAUTH,
'' as DBADMAUTH, '' as DBCTRLAUTH, '' as DBMAINTAUTH, '' as CREATETABAUTH,
'' as CREATETSAUTH, '' as DISPLAYDBAUTH, '' as DROPAUTH, '' as IMAGCOPYAUTH,
'' as LOADAUTH, '' as RECOVERDBAUTH, '' as REORGAUTH, '' as REPAIRAUTH,
'' as STARTDBAUTH, '' as STATSAUTH, '' as STOPAUTH,
'' as COLNAME
from SYSIBM.SYSTABAUTH
where GRANTOR NOT IN ('SYSIBM', 'SYSADM', 'IBMUSER')
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'L'
UNION ALL
SELECT DISTINCT 'COLUMN' as OBJ_TYPE, SYSIBM.RTRIM(ca.grantor) AS grantor, ca.GRANTORTYPE, SYSIBM.RTRIM(ca.grantee) AS grantee, ca.granteetype,
SYSIBM.RTRIM(ca.creator) AS OBJ_SCHEMA, SYSIBM.RTRIM(ca.TNAME) as NAME,
'' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH, '' as INSERTAUTH,
CASE WHEN ca.privilege = 'R' THEN ta.referencesauth ELSE ' ' END AS REFERENCESAUTH,
'' as SELECTAUTH,
CASE WHEN ca.privilege = ' ' THEN ta.updateauth ELSE ' ' END AS UPDATEAUTH,
'' as EXECUTEAUTH, '' as BINDAUTH, '' as COPYAUTH,
'' as CREATEINAUTH, '' as ALTERINAUTH, '' as DROPINAUTH, '' as USEAUTH,
'' as READAUTH, '' as WRITEAUTH,
'' as DBADMAUTH, '' as DBCTRLAUTH, '' as DBMAINTAUTH, '' as CREATETABAUTH,
'' as CREATETSAUTH, '' as DISPLAYDBAUTH, '' as DROPAUTH, '' as IMAGCOPYAUTH,
'' as LOADAUTH, '' as RECOVERDBAUTH, '' as REORGAUTH, '' as REPAIRAUTH,
'' as STARTDBAUTH, '' as STATSAUTH, '' as STOPAUTH,
ca.colname
FROM SYSIBM.SYSCOLAUTH ca
INNER JOIN SYSIBM.SYSTABAUTH ta
ON ta.tcreator = ca.creator
AND ta.ttname = ca.tname
AND ta.timestamp = ca.timestamp
INNER JOIN sysibm.systables t
ON t.creator = ca.creator AND t.name = ca.tname
LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = ca.grantor
WHERE ca.GRANTEE = ?
UNION ALL
select 'FUNCTION' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(SCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(SPECIFICNAME) as NAME,
'' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH, '' as INSERTAUTH,
'' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
EXECUTEAUTH, '' as BINDAUTH, '' as COPYAUTH,
'' as CREATEINAUTH, '' as ALTERINAUTH, '' as DROPINAUTH, '' as USEAUTH,
'' as READAUTH, '' as WRITEAUTH,
'' as DBADMAUTH, '' as DBCTRLAUTH, '' as DBMAINTAUTH, '' as CREATETABAUTH,
'' as CREATETSAUTH, '' as DISPLAYDBAUTH, '' as DROPAUTH, '' as IMAGCOPYAUTH,
'' as LOADAUTH, '' as RECOVERDBAUTH, '' as REORGAUTH, '' as REPAIRAUTH,
'' as STARTDBAUTH, '' as STATSAUTH, '' as STOPAUTH,
'' as COLNAME
from SYSIBM.SYSROUTINEAUTH
where GRANTOR NOT IN ('SYSIBM', 'SYSADM', 'IBMUSER')
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'L'
and ROUTINETYPE = 'F'
UNION ALL
select 'PROCEDURE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(SCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(SPECIFICNAME) as NAME,
'' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH, '' as INSERTAUTH,
'' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
EXECUTEAUTH, '' as BINDAUTH, '' as COPYAUTH,
'' as CREATEINAUTH, '' as ALTERINAUTH, '' as DROPINAUTH, '' as USEAUTH,
'' as READAUTH, '' as WRITEAUTH,
'' as DBADMAUTH, '' as DBCTRLAUTH, '' as DBMAINTAUTH, '' as CREATETABAUTH,
'' as CREATETSAUTH, '' as DISPLAYDBAUTH, '' as DROPAUTH, '' as IMAGCOPYAUTH,
'' as LOADAUTH, '' as RECOVERDBAUTH, '' as REORGAUTH, '' as REPAIRAUTH,
'' as STARTDBAUTH, '' as STATSAUTH, '' as STOPAUTH,
'' as COLNAME
from SYSIBM.SYSROUTINEAUTH
where GRANTOR NOT IN ('SYSIBM', 'SYSADM', 'IBMUSER')
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'L'
and ROUTINETYPE = 'P'
UNION ALL
select 'PACKAGE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM('') as OBJ_SCHEMA, SYSIBM.RTRIM(NAME) as NAME,
'' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH, '' as INSERTAUTH,
'' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
EXECUTEAUTH, BINDAUTH, COPYAUTH,
'' as CREATEINAUTH, '' as ALTERINAUTH, '' as DROPINAUTH, '' as USEAUTH,
'' as READAUTH, '' as WRITEAUTH,
'' as DBADMAUTH, '' as DBCTRLAUTH, '' as DBMAINTAUTH, '' as CREATETABAUTH,
'' as CREATETSAUTH, '' as DISPLAYDBAUTH, '' as DROPAUTH, '' as IMAGCOPYAUTH,
'' as LOADAUTH, '' as RECOVERDBAUTH, '' as REORGAUTH, '' as REPAIRAUTH,
'' as STARTDBAUTH, '' as STATSAUTH, '' as STOPAUTH,
'' as COLNAME
from SYSIBM.SYSPACKAUTH
where GRANTOR NOT IN ('SYSIBM', 'SYSADM', 'IBMUSER')
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'L'
UNION ALL
select 'SCHEMA' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM('') as OBJ_SCHEMA, SYSIBM.RTRIM(SCHEMANAME) as NAME,
'' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH, '' as INSERTAUTH,
'' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as BINDAUTH, '' as COPYAUTH,
CREATEINAUTH, ALTERINAUTH, DROPINAUTH, '' as USEAUTH,
'' as READAUTH, '' as WRITEAUTH,
'' as DBADMAUTH, '' as DBCTRLAUTH, '' as DBMAINTAUTH, '' as CREATETABAUTH,
'' as CREATETSAUTH, '' as DISPLAYDBAUTH, '' as DROPAUTH, '' as IMAGCOPYAUTH,
'' as LOADAUTH, '' as RECOVERDBAUTH, '' as REORGAUTH, '' as REPAIRAUTH,
'' as STARTDBAUTH, '' as STATSAUTH, '' as STOPAUTH,
'' as COLNAME
from SYSIBM.SYSSCHEMAAUTH
where GRANTOR NOT IN ('SYSIBM', 'SYSADM', 'IBMUSER')
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'L'
UNION ALL
select 'SEQUENCE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(SCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(NAME) as NAME,
ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH, '' as INSERTAUTH,
'' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as BINDAUTH, '' as COPYAUTH,
'' as CREATEINAUTH, '' as ALTERINAUTH, '' as DROPINAUTH, USEAUTH,
'' as READAUTH, '' as WRITEAUTH,
'' as DBADMAUTH, '' as DBCTRLAUTH, '' as DBMAINTAUTH, '' as CREATETABAUTH,
'' as CREATETSAUTH, '' as DISPLAYDBAUTH, '' as DROPAUTH, '' as IMAGCOPYAUTH,
'' as LOADAUTH, '' as RECOVERDBAUTH, '' as REORGAUTH, '' as REPAIRAUTH,
'' as STARTDBAUTH, '' as STATSAUTH, '' as STOPAUTH,
'' as COLNAME
from SYSIBM.SYSSEQUENCEAUTH
where GRANTOR NOT IN ('SYSIBM', 'SYSADM', 'IBMUSER')
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'L'
UNION ALL
select 'VARIABLE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(SCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(NAME) as NAME,
'' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH, '' as INSERTAUTH,
'' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as BINDAUTH, '' as COPYAUTH,
'' as CREATEINAUTH, '' as ALTERINAUTH, '' as DROPINAUTH, '' as USEAUTH,
READAUTH, WRITEAUTH,
'' as DBADMAUTH, '' as DBCTRLAUTH, '' as DBMAINTAUTH, '' as CREATETABAUTH,
'' as CREATETSAUTH, '' as DISPLAYDBAUTH, '' as DROPAUTH, '' as IMAGCOPYAUTH,
'' as LOADAUTH, '' as RECOVERDBAUTH, '' as REORGAUTH, '' as REPAIRAUTH,
'' as STARTDBAUTH, '' as STATSAUTH, '' as STOPAUTH,
'' as COLNAME
from SYSIBM.SYSVARIABLEAUTH
where GRANTOR NOT IN ('SYSIBM', 'SYSADM', 'IBMUSER')
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'L'
UNION ALL
select 'DATABASE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM('') as OBJ_SCHEMA, SYSIBM.RTRIM(NAME) as NAME,
'' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH, '' as INSERTAUTH,
'' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as BINDAUTH, '' as COPYAUTH,
'' as CREATEINAUTH, '' as ALTERINAUTH, '' as DROPINAUTH, '' as USEAUTH,
'' as READAUTH, '' as WRITEAUTH,
DBADMAUTH, DBCTRLAUTH, DBMAINTAUTH, CREATETABAUTH,
CREATETSAUTH, DISPLAYDBAUTH, DROPAUTH, IMAGCOPYAUTH,
LOADAUTH, RECOVERDBAUTH, REORGAUTH, REPAIRAUTH,
STARTDBAUTH, STATSAUTH, STOPAUTH,
'' as COLNAME
from SYSIBM.SYSDBAUTH
where GRANTOR NOT IN ('SYSIBM', 'SYSADM', 'IBMUSER')
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'L'
FOR FETCH ONLY WITH UR";

        // SQL for LUW grants
        private static Sql sqlRoleGrantsScript = new Sql(
typeof(RoleGrantsScriptTrl), "ShowGrantsScript", "Show Grants Script",
@"
select 'TABLE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(TABSCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(TABNAME) as NAME,
CONTROLAUTH, ALTERAUTH, DELETEAUTH, INDEXAUTH,
INSERTAUTH, REFAUTH as REFERENCESAUTH, SELECTAUTH, UPDATEAUTH,
'' as EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.TABAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'COLUMN' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(TABSCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(TABNAME) as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, COLNAME, COLNO, PRIVTYPE,
GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.COLAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'INDEX' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(INDSCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(INDNAME) as NAME,
CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.INDEXAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'FUNCTION' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(SCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(SPECIFICNAME) as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.ROUTINEAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
and ROUTINETYPE = 'F'
UNION ALL
select 'PROCEDURE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(SCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(SPECIFICNAME) as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.ROUTINEAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
and ROUTINETYPE = 'P'
UNION ALL
select 'MODULE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(MODULESCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(MODULENAME) as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.MODULEAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'PACKAGE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(PKGSCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(PKGNAME) as NAME,
CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.PACKAGEAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'ROLE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM('') as OBJ_SCHEMA, SYSIBM.RTRIM(ROLENAME) as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, ROLEID, ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.ROLEAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'SCHEMA' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM('') as OBJ_SCHEMA, SYSIBM.RTRIM(SCHEMANAME) as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
ALTERINAUTH, CREATEINAUTH, DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.SCHEMAAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'SEQUENCE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(SEQSCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(SEQNAME) as NAME,
'' as CONTROLAUTH, ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
USAGEAUTH as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.SEQUENCEAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'TABLESPACE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM('') as OBJ_SCHEMA, SYSIBM.RTRIM(TBSPACE) as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.TBSPACEAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'VARIABLE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(VARSCHEMA) as OBJ_SCHEMA, SYSIBM.RTRIM(VARNAME) as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, VARID, READAUTH, WRITEAUTH,
'' as BINDADDAUTH, '' as CONNECTAUTH, '' as CREATETABAUTH, '' as DBADMAUTH,
'' as EXTERNALROUTINEAUTH, '' as IMPLSCHEMAAUTH, '' as LOADAUTH, '' as NOFENCEAUTH,
'' as QUIESCECONNECTAUTH, '' as LIBRARYADMAUTH, '' as SECURITYADMAUTH, '' as SQLADMAUTH,
'' as WLMADMAUTH, '' as EXPLAINAUTH, '' as DATAACCESSAUTH, '' as ACCESSCTRLAUTH,
'' as CREATESECUREAUTH
from SYSCAT.VARIABLEAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
UNION ALL
select 'DATABASE' as OBJ_TYPE, GRANTOR, GRANTORTYPE, GRANTEE, GRANTEETYPE, SYSIBM.RTRIM('') as OBJ_SCHEMA, SYSIBM.RTRIM('') as NAME,
'' as CONTROLAUTH, '' as ALTERAUTH, '' as DELETEAUTH, '' as INDEXAUTH,
'' as INSERTAUTH, '' as REFERENCESAUTH, '' as SELECTAUTH, '' as UPDATEAUTH,
'' as EXECUTEAUTH, '' as COLNAME, null as COLNO, '' as PRIVTYPE,
'' as GRANTABLE, '' as BINDAUTH, null as ROLEID, '' as ADMIN,
'' as ALTERINAUTH, '' as CREATEINAUTH, '' as DROPINAUTH,
'' as USEAUTH, null as VARID, '' as READAUTH, '' as WRITEAUTH,
BINDADDAUTH, CONNECTAUTH, CREATETABAUTH, DBADMAUTH,
EXTERNALROUTINEAUTH, IMPLSCHEMAAUTH, LOADAUTH, NOFENCEAUTH,
QUIESCECONNECTAUTH, LIBRARYADMAUTH, SECURITYADMAUTH, SQLADMAUTH,
WLMADMAUTH, EXPLAINAUTH, DATAACCESSAUTH, ACCESSCTRLAUTH,
CREATESECUREAUTH
from SYSCAT.DBAUTH
where GRANTOR <> 'SYSIBM' 
and SYSIBM.RTRIM(GRANTEE) = ?
and GRANTEETYPE = 'R'
FOR FETCH ONLY WITH UR", "DB2", "9.7");

        /// <summary>
        /// Goes after each statement's semicolon, so every GRANT ends its line and is followed by
        /// one blank line. For example, "GRANT SELECT ON TABLE S.T TO ROLE R;" is followed by two
        /// Environment.NewLine values before the next statement begins.
        /// </summary>
        private readonly string commSeparator = Environment.NewLine + Environment.NewLine;

        /// <summary>
        /// Starts with a space because it is placed right after the quoted role name and before the
        /// semicolon, giving "... TO ROLE R WITH GRANT OPTION;". Every section that separates G
        /// flags from Y flags uses it for its second statement.
        /// </summary>
        private const string WITH_GR_OPT = " WITH GRANT OPTION";

        /// <summary>
        /// Used only by the role-to-role section, where the ADMIN column decides between this
        /// suffix and an empty string; no other object type appends it.
        /// </summary>
        private const string WITH_ADM_OPT = " WITH ADMIN OPTION";

        /// <summary>
        /// Only stores the display name and attaches the mainframe query text. The catalog query
        /// does not run here; it runs each time BackgroundData is read.
        /// </summary>
        public RoleGrantsScriptTrl(string trl, IConnection connection)
            : base(trl, connection)
        {
            // Sets the caption the tool shows for this script, taken from the shared DB2 caption
            // resources.
            this.Name = DB2Captions.Grants;
            // Registers the mainframe query text under "DB2ZOS" and "10.0" next to the text
            // already registered under "DB2" and "9.7", so sqlRoleGrantsScript.String can choose
            // between them for the current connection. This call runs on every construction
            // against the one static Sql instance.
            sqlRoleGrantsScript.Add(RoleGrantsQueryZos, "DB2ZOS", "10.0");
        }

        /// <summary>
        /// The base class reads this property to get the finished script text; it carries no cached
        /// value.
        /// </summary>
        protected override object BackgroundData
        {
            get
            {
                // Each read of the getter runs the catalog query and rebuilds the whole script, so
                // reading it twice costs two round trips to the database.
                return GetObjectScript();
            }
        }

        /// <summary>
        /// Returns Role grant script for DataObject
        /// </summary>
        private string GetObjectScript()
        {
            // The role name is used twice: raw as the value bound to every query placeholder, and
            // passed through DBUtil.DoubleQuoteIfNotStandard as the grantee after "TO ROLE" in
            // every statement. The query compares it with RTRIM(GRANTEE).
            string roleName = base.Parser.DatabaseObject;

            // Collects statements in a fixed section order: table, column, index, function,
            // procedure, module, package, role, schema, sequence, tablespace, variable, database.
            // Within a section, statements follow the order of the rows in the query result.
            StringBuilder sb = new StringBuilder();
            // Holds the suffix that can follow DBADM in the database section; it is reset to empty
            // before each use, because the variable is declared here and lives across loop
            // iterations.
            string withOptionHandler = string.Empty;
            // Format template shared by every section and reassigned at the start of each one; its
            // placeholder count differs by section, so each string.Format call must pass arguments
            // matching the template set just before it.
            string privilegeList = string.Empty;
            // In the single-privilege sections (index, function, procedure, module, tablespace)
            // this decides whether the current row produces a statement at all; it is set true,
            // then turned false when the flag is neither "Y" nor "G".
            bool withConrtolAuth = false;
            // Plain privilege keywords for the current row; joined with ", " into one GRANT
            // without a suffix.
            List<string> authorizationList = new List<string>();
            // Privilege keywords whose flag is "G"; joined into a second GRANT that ends WITH
            // GRANT OPTION. Both lists are cleared per row in the sections that use them.
            List<string> grantOptionList = new List<string>();
            // Taken before the try block so the finally block can always hand it back through
            // Release, including when the query or the build throws.
            IDbConnection conn = this.Connection.DbWithoutTransaction();
            // Called on the freshly obtained connection before any query runs on it.
            this.Connection.RollbackConnection(conn);
            // Receives every row of the UNION ALL query; each later section picks its own rows
            // from it by OBJ_TYPE.
            FastTable ft = new FastTable();
            // Must equal the number of ? placeholders in the query text that will run. The "DB2"
            // text has thirteen branches (table, column, index, function, procedure, module,
            // package, role, schema, sequence, tablespace, variable, database), each with one
            // placeholder. The mainframe text has nine (table, column, function, procedure,
            // package, schema, sequence, variable, database).
            int paramCount = this.Connection.Type == "DB2" ? 13 : 9;
            string[] parameters = new string[paramCount];
            // Every placeholder filters on the same grantee, so each array slot gets the same role
            // name.
            for (int i = 0; i < parameters.Length; i++)
            {
                parameters[i] = roleName;
            }
            // Chooses the result layout for the whole build. Only the exact string "DB2" counts;
            // any other connection type is read as the mainframe layout.
            bool isDB2 = this.Connection.Type == "DB2";
            // Despite its name, this flag chooses the option suffix: true appends WITH GRANT
            // OPTION in most sections, and WITH ADMIN OPTION in the role section.
            bool withPublic = false;

            // Everything from the query to the last section runs inside this block, so a failure
            // anywhere still reaches the finally block that releases the connection.
            try
            {
                // Fill fast table with results of query
                this.Connection.Adapter(conn, sqlRoleGrantsScript.String(Connection, false), parameters)
                    .Fill(ft);

                #region Extract and process Table grants
                // A separate table gets the table rows so that the mainframe path can drop columns
                // and condense rows without touching ft, which later sections still read by their
                // full column set.
                FastTable ftTableGrants = new FastTable();
                // Takes ft's column set so that each row.ItemArray added below lines up with these
                // columns by position.
                ftTableGrants.Columns.AddRange(ft.Columns.ToArray());
                foreach (FastRow row in ft.Rows)
                {
                    // TrimEnd makes the type match ignore trailing blanks in OBJ_TYPE. Rows of
                    // other types are left for their own sections.
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "TABLE")
                    { ftTableGrants.AddRowAccepted(row.ItemArray); }
                }

                // Runs only for the mainframe layout. The removed columns are ones this section
                // never reads; every column read below (the seven table flags, OBJ_SCHEMA, NAME)
                // must stay out of the removal list.
                if (!isDB2)
                {
                    // Remove unnecessary columns
                    string[] toRemove = new string[] {
                        "OBJ_TYPE", "GRANTORTYPE", "GRANTEETYPE", "EXECUTEAUTH", "BINDAUTH",
                        "COPYAUTH", "CREATEINAUTH", "ALTERINAUTH", "DROPINAUTH", "USEAUTH", "READAUTH", "WRITEAUTH",
                        "DBADMAUTH", "DBCTRLAUTH", "DBMAINTAUTH", "CREATETABAUTH", "CREATETSAUTH", "DISPLAYDBAUTH",
                        "DROPAUTH", "IMAGCOPYAUTH", "LOADAUTH", "RECOVERDBAUTH", "REORGAUTH", "REPAIRAUTH",
                        "STARTDBAUTH", "STATSAUTH", "STOPAUTH" };

                    foreach (string item in toRemove)
                    {
                        // Every name in the list must exist in the mainframe result, or Remove may
                        // fail and the script build will stop with an error.
                        ftTableGrants.Columns.Remove(item);
                    }

                    // Create extra rows where necessary
                    if (ftTableGrants.Rows.Count > 1)
                    {
                        // Runs only when there are at least two table rows, keyed on the NAME
                        // column; a lone row goes straight to script building. AcceptChanges then
                        // commits whatever the condense step changed before the rows are read.
                        DBUtil.CondenseGrants(ftTableGrants, true, true, "NAME");
                        ftTableGrants.AcceptChanges();
                    }
                }

                // Build Table grants script part
                foreach (FastRow row in ftTableGrants.Rows)
                {
                    // Both lists are shared across rows and sections, so they must be emptied
                    // before each row or earlier keywords would repeat in this row's statements.
                    authorizationList.Clear();
                    grantOptionList.Clear();

                    // Placeholders are the privilege list, schema, table name, role, option suffix
                    // and separator.
                    privilegeList = "GRANT {0} ON TABLE {1}.{2} TO ROLE {3}{4};{5}";

                    // Each flag maps one way: "Y" adds the keyword to the plain list, "G" adds it
                    // to the grant-option list, and any other value ("N", blank, empty) adds
                    // nothing. The checks run in a fixed order, so keywords appear as ALTER,
                    // DELETE, INDEX, INSERT, REFERENCES, SELECT, UPDATE, then CONTROL.
                    if (row["ALTERAUTH"].ToString() == "Y")
                    { authorizationList.Add("ALTER"); }
                    else if (row["ALTERAUTH"].ToString() == "G")
                    { grantOptionList.Add("ALTER"); }

                    if (row["DELETEAUTH"].ToString() == "Y")
                    { authorizationList.Add("DELETE"); }
                    else if (row["DELETEAUTH"].ToString() == "G")
                    { grantOptionList.Add("DELETE"); }

                    if (row["INDEXAUTH"].ToString() == "Y")
                    { authorizationList.Add("INDEX"); }
                    else if (row["INDEXAUTH"].ToString() == "G")
                    { grantOptionList.Add("INDEX"); }

                    if (row["INSERTAUTH"].ToString() == "Y")
                    { authorizationList.Add("INSERT"); }
                    else if (row["INSERTAUTH"].ToString() == "G")
                    { grantOptionList.Add("INSERT"); }

                    if (row["REFERENCESAUTH"].ToString() == "Y")
                    { authorizationList.Add("REFERENCES"); }
                    else if (row["REFERENCESAUTH"].ToString() == "G")
                    { grantOptionList.Add("REFERENCES"); }

                    if (row["SELECTAUTH"].ToString() == "Y")
                    { authorizationList.Add("SELECT"); }
                    else if (row["SELECTAUTH"].ToString() == "G")
                    { grantOptionList.Add("SELECT"); }

                    if (row["UPDATEAUTH"].ToString() == "Y")
                    { authorizationList.Add("UPDATE"); }
                    else if (row["UPDATEAUTH"].ToString() == "G")
                    { grantOptionList.Add("UPDATE"); }

                    // CONTROLAUTH exists only in the "DB2" query text; the mainframe text has no
                    // such column, so reading it there would fail.
                    if (isDB2)
                    {
                        if (row["CONTROLAUTH"].ToString() == "Y")
                        { authorizationList.Add("CONTROL"); }
                        else if (row["CONTROLAUTH"].ToString() == "G")
                        { grantOptionList.Add("CONTROL"); }
                    }

                    // Example: ALTERAUTH "Y", SELECTAUTH "G", UPDATEAUTH "Y" on S.T for role R
                    // gives "GRANT ALTER, UPDATE ON TABLE S.T TO ROLE R;" here and "GRANT SELECT
                    // ON TABLE S.T TO ROLE R WITH GRANT OPTION;" below. A row with no Y or G flag
                    // produces no statement.
                    if (authorizationList.Count > 0)
                    {
                        sb.Append(string.Format(privilegeList, String.Join(", ", authorizationList),
                            DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                            DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                            DBUtil.DoubleQuoteIfNotStandard(roleName),
                            System.String.Empty, commSeparator));
                    }
                    // Emitted as a second statement, so a row that holds both kinds of flags
                    // yields two GRANTs.
                    if (grantOptionList.Count > 0)
                    {
                        sb.Append(string.Format(privilegeList, String.Join(", ", grantOptionList),
                            DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                            DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                            DBUtil.DoubleQuoteIfNotStandard(roleName),
                            WITH_GR_OPT, commSeparator));
                    }
                }
                #endregion Extract and process Table grants

                #region Extract and process Column grants
                // Column rows are copied out for the same reason as table rows: the mainframe path
                // changes this table's columns and rows.
                FastTable ftColumnGrants = new FastTable();
                ftColumnGrants.Columns.AddRange(ft.Columns.ToArray());
                foreach (FastRow row in ft.Rows)
                {
                    // Keeps only the column-level grant rows; each carries one column name in
                    // COLNAME.
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "COLUMN")
                    { ftColumnGrants.AddRowAccepted(row.ItemArray); }
                }

                // The mainframe path keeps only what it reads later: OBJ_SCHEMA, NAME, COLNAME,
                // REFERENCESAUTH and UPDATEAUTH, together with the grantor and grantee columns.
                if (!isDB2)
                {
                    // Remove unnecessary columns
                    string[] toRemove = new string[] {
                        "OBJ_TYPE", "GRANTORTYPE", "GRANTEETYPE", "ALTERAUTH", "DELETEAUTH",
                        "INDEXAUTH", "INSERTAUTH", "SELECTAUTH",
                        "EXECUTEAUTH", "BINDAUTH",
                        "COPYAUTH", "CREATEINAUTH", "ALTERINAUTH", "DROPINAUTH", "USEAUTH", "READAUTH", "WRITEAUTH",
                        "DBADMAUTH", "DBCTRLAUTH", "DBMAINTAUTH", "CREATETABAUTH", "CREATETSAUTH", "DISPLAYDBAUTH",
                        "DROPAUTH", "IMAGCOPYAUTH", "LOADAUTH", "RECOVERDBAUTH", "REORGAUTH", "REPAIRAUTH",
                        "STARTDBAUTH", "STATSAUTH", "STOPAUTH" };

                    foreach (string item in toRemove)
                    {
                        ftColumnGrants.Columns.Remove(item);
                    }

                    // Create extra rows where necessary
                    if (ftColumnGrants.Rows.Count > 1)
                    {
                        // Condensing here is keyed on COLNAME rather than NAME, and again only
                        // when two or more column rows exist.
                        DBUtil.CondenseGrants(ftColumnGrants, true, true, "COLNAME");
                        ftColumnGrants.AcceptChanges();
                    }
                }

                // Build grouping column to produce ALL and individual columns
                HashSet<string> schemaAndTable = new HashSet<string>();
                // Builds one "schema.table" key per table. The HashSet drops repeats, so a table
                // with many granted columns still yields at most one plain and one grant-option
                // statement. HashSet enumeration order is not tied to row order.
                foreach (FastRow row in ftColumnGrants.Rows)
                {
                    // The key joins schema and table with a dot; it is split back on the dot when
                    // the statement is written.
                    schemaAndTable.Add(row["OBJ_SCHEMA"].ToString() + "." + row["NAME"].ToString());
                }

                // Build Column grants script part
                foreach (string item in schemaAndTable)
                {
                    // Per-table accumulators are created fresh inside the loop, so no column from
                    // one table leaks into the next table's statements.
                    string oneLine = String.Empty;
                    List<string> selectColumns = new List<string>();
                    List<string> selectGrantOptionColumns = new List<string>();
                    List<string> updateColumns = new List<string>();
                    List<string> updateGrantOptionColumns = new List<string>();
                    // Every column row is scanned again for each table key, so the work grows with
                    // tables times rows; only rows whose key matches the current one are used.
                    foreach (FastRow cRow in ftColumnGrants.Rows)
                    {
                        if (cRow["OBJ_SCHEMA"].ToString() + "." + cRow["NAME"].ToString() == item)
                        {
                            // In the "DB2" layout, PRIVTYPE "R" means a REFERENCES column grant
                            // and "U" an UPDATE one, and GRANTABLE "G" or "N" decides the option.
                            // Any other PRIVTYPE or GRANTABLE value is skipped.
                            if (isDB2)
                            {
                                if (cRow["PRIVTYPE"].ToString() == "R")
                                {
                                    if (cRow["GRANTABLE"].ToString() == "G")
                                    { selectGrantOptionColumns.Add(DBUtil.DoubleQuoteIfNotStandard(cRow["COLNAME"].ToString())); }
                                    else if (cRow["GRANTABLE"].ToString() == "N")
                                    { selectColumns.Add(DBUtil.DoubleQuoteIfNotStandard(cRow["COLNAME"].ToString())); }
                                }
                                else if (cRow["PRIVTYPE"].ToString() == "U")
                                {
                                    if (cRow["GRANTABLE"].ToString() == "G")
                                    { updateGrantOptionColumns.Add(DBUtil.DoubleQuoteIfNotStandard(cRow["COLNAME"].ToString())); }
                                    else if (cRow["GRANTABLE"].ToString() == "N")
                                    { updateColumns.Add(DBUtil.DoubleQuoteIfNotStandard(cRow["COLNAME"].ToString())); }
                                }
                            }
                            else
                            {
                                // In the mainframe layout a column row carries its flag in
                                // REFERENCESAUTH or UPDATEAUTH, with a blank in the other one; a
                                // blank matches neither "Y" nor "G" and adds nothing.
                                if (cRow["REFERENCESAUTH"].ToString() == "Y")
                                { selectColumns.Add(DBUtil.DoubleQuoteIfNotStandard(cRow["COLNAME"].ToString())); }
                                else if (cRow["REFERENCESAUTH"].ToString() == "G")
                                { selectGrantOptionColumns.Add(DBUtil.DoubleQuoteIfNotStandard(cRow["COLNAME"].ToString())); }

                                if (cRow["UPDATEAUTH"].ToString() == "Y")
                                { updateColumns.Add(DBUtil.DoubleQuoteIfNotStandard(cRow["COLNAME"].ToString())); }
                                else if (cRow["UPDATEAUTH"].ToString() == "G")
                                { updateGrantOptionColumns.Add(DBUtil.DoubleQuoteIfNotStandard(cRow["COLNAME"].ToString())); }
                            }
                        }
                    }
                    // Despite the "select" names, these lists produce REFERENCES clauses. Example:
                    // REFERENCES on A and B and UPDATE on C give "REFERENCES (A, B), UPDATE (C)".
                    if (selectColumns.Count > 0)
                    { oneLine += "REFERENCES (" + String.Join(", ", selectColumns) + ")"; }
                    if (updateColumns.Count > 0)
                    {
                        // The comma goes in only when a REFERENCES clause already precedes the
                        // UPDATE clause, so an UPDATE-only grant starts without a leading
                        // separator.
                        if (selectColumns.Count > 0)
                        { oneLine += ", "; }
                        oneLine += "UPDATE (" + String.Join(", ", updateColumns) + ")";
                    }
                    // This statement names the object as schema.table without the TABLE keyword
                    // used in the table section, and carries no option suffix.
                    if (selectColumns.Count > 0 || updateColumns.Count > 0)
                    {
                        sb.Append(string.Format("GRANT {0} ON {1}.{2} TO ROLE {3}{4};{5}",
                            oneLine,
                            DBUtil.DoubleQuoteIfNotStandard(item.Split('.')[0]),
                            DBUtil.DoubleQuoteIfNotStandard(item.Split('.')[1]),
                            DBUtil.DoubleQuoteIfNotStandard(roleName),
                            String.Empty, commSeparator));
                    }
                    // Reuses the same string for the grant-option pass, so it must be emptied
                    // first or the plain clauses would be repeated.
                    oneLine = String.Empty;
                    if (selectGrantOptionColumns.Count > 0)
                    { oneLine += "REFERENCES (" + String.Join(", ", selectGrantOptionColumns) + ")"; }
                    if (updateGrantOptionColumns.Count > 0)
                    {
                        if (selectGrantOptionColumns.Count > 0)
                        { oneLine += ", "; }
                        oneLine += "UPDATE (" + String.Join(", ", updateGrantOptionColumns) + ")";
                    }
                    // Example: UPDATE held with grant option on column C of S.T gives "GRANT
                    // UPDATE (C) ON S.T TO ROLE R WITH GRANT OPTION;".
                    if (selectGrantOptionColumns.Count > 0 || updateGrantOptionColumns.Count > 0)
                    {
                        sb.Append(string.Format("GRANT {0} ON {1}.{2} TO ROLE {3}{4};{5}",
                            oneLine,
                            DBUtil.DoubleQuoteIfNotStandard(item.Split('.')[0]),
                            DBUtil.DoubleQuoteIfNotStandard(item.Split('.')[1]),
                            DBUtil.DoubleQuoteIfNotStandard(roleName),
                            WITH_GR_OPT, commSeparator));
                    }
                }
                #endregion Extract and process Column grants

                #region Extract and process Index grants
                // Index grants come only from the "DB2" query text; the mainframe text has no
                // INDEX branch.
                if (isDB2)
                {
                    foreach (FastRow row in ft.Rows)
                    {
                        if (row["OBJ_TYPE"].ToString().TrimEnd() == "INDEX")
                        {
                            // CONTROL is the only index privilege written; the template has no
                            // privilege-list slot.
                            privilegeList = "GRANT CONTROL ON INDEX {0}.{1} TO ROLE {2}{3};{4}";
                            
                            // Example: CONTROLAUTH "G" sets withPublic true and the statement ends
                            // WITH GRANT OPTION; "Y" gives the plain form; any other value skips
                            // the row.
                            withConrtolAuth = true;
                            if (row["CONTROLAUTH"].ToString() == "Y")
                            { withPublic = false; }
                            else if (row["CONTROLAUTH"].ToString() == "G")
                            { withPublic = true; }
                            else { withConrtolAuth = false; }

                            if (withConrtolAuth)
                            {
                                sb.Append(string.Format(privilegeList,
                                    DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                                    DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                    DBUtil.DoubleQuoteIfNotStandard(roleName),
                                    withPublic ? WITH_GR_OPT : String.Empty,
                                    commSeparator));
                            }
                        }
                    }
                }
                #endregion Extract and process Index grants

                #region Extract and process Function grants
                // Function rows exist in both layouts. In both query texts NAME holds the
                // routine's specific name, which is why the statement uses SPECIFIC FUNCTION.
                foreach (FastRow row in ft.Rows)
                {
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "FUNCTION")
                    {
                        privilegeList = "GRANT EXECUTE ON SPECIFIC FUNCTION {0}.{1} TO ROLE {2}{3};{4}";

                        // Same three-way choice as the index section, driven by EXECUTEAUTH: "Y"
                        // plain, "G" with grant option, anything else no statement.
                        withConrtolAuth = true;
                        if (row["EXECUTEAUTH"].ToString() == "Y")
                        { withPublic = false; }
                        else if (row["EXECUTEAUTH"].ToString() == "G")
                        { withPublic = true; }
                        else { withConrtolAuth = false; }

                        if (withConrtolAuth)
                        {
                            sb.Append(string.Format(privilegeList,
                                DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                withPublic ? WITH_GR_OPT : String.Empty,
                                commSeparator));
                        }
                    }
                }
                #endregion Extract and process Function grants

                #region Extract and process Procedure grants
                // The mainframe query fills FUNCTION and PROCEDURE from the same catalog table,
                // filtered by routine type, so each routine grant there shows up in one section.
                foreach (FastRow row in ft.Rows)
                {
                    // Procedure rows exist in both layouts and follow the function section's
                    // Y/G/other rule on EXECUTEAUTH.
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "PROCEDURE")
                    {
                        // The first placeholder takes an optional SPECIFIC keyword, so this
                        // template has one slot more than the function template.
                        privilegeList = "GRANT EXECUTE ON {0} PROCEDURE {1}.{2} TO ROLE {3}{4};{5}";

                        withConrtolAuth = true;
                        if (row["EXECUTEAUTH"].ToString() == "Y")
                        { withPublic = false; }
                        else if (row["EXECUTEAUTH"].ToString() == "G")
                        { withPublic = true; }
                        else { withConrtolAuth = false; }

                        if (withConrtolAuth)
                        {
                            // On the "DB2" layout this gives "EXECUTE ON SPECIFIC PROCEDURE"; on
                            // the mainframe the slot is empty and the procedure is named without
                            // SPECIFIC.
                            sb.Append(string.Format(privilegeList,
                                isDB2 ? "SPECIFIC" : string.Empty,
                                DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                withPublic ? WITH_GR_OPT : String.Empty,
                                commSeparator));
                        }
                    }
                }
                #endregion Extract and process Procedure grants

                #region Extract and process Module grants
                // Module grants come only from the "DB2" query text.
                if (isDB2)
                {
                    foreach (FastRow row in ft.Rows)
                    {
                        if (row["OBJ_TYPE"].ToString().TrimEnd() == "MODULE")
                        {
                            privilegeList = "GRANT EXECUTE ON MODULE {0}.{1} TO ROLE {2}{3};{4}";

                            withConrtolAuth = true;
                            // EXECUTEAUTH decides the row as in the function section: "Y" plain,
                            // "G" with grant option, otherwise skipped.
                            if (row["EXECUTEAUTH"].ToString() == "Y")
                            { withPublic = false; }
                            else if (row["EXECUTEAUTH"].ToString() == "G")
                            { withPublic = true; }
                            else { withConrtolAuth = false; }

                            if (withConrtolAuth)
                            {
                                sb.Append(string.Format(privilegeList,
                                    DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                                    DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                    DBUtil.DoubleQuoteIfNotStandard(roleName),
                                    withPublic ? WITH_GR_OPT : String.Empty,
                                    commSeparator));
                            }
                        }
                    }
                }
                #endregion Extract and process Module grants

                #region Extract and process Package grants
                // Package rows exist in both layouts but carry different privilege sets, so the
                // privilege list is built per layout.
                foreach (FastRow row in ft.Rows)
                {
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "PACKAGE")
                    {
                        authorizationList.Clear();
                        grantOptionList.Clear();
                        // The second placeholder is either "schema." or empty, so the package name
                        // is qualified only when a schema prefix is supplied.
                        privilegeList = "GRANT {0} ON PACKAGE {1}{2} TO ROLE {3}{4};{5}";

                        // The "DB2" layout offers CONTROL and the mainframe layout offers COPY;
                        // the other layout's query has no matching column to read.
                        if (isDB2)
                        {
                            if (row["CONTROLAUTH"].ToString() == "Y")
                            { authorizationList.Add("CONTROL"); }
                            else if (row["CONTROLAUTH"].ToString() == "G")
                            { grantOptionList.Add("CONTROL"); }
                        }
                        else
                        {
                            if (row["COPYAUTH"].ToString() == "Y")
                            { authorizationList.Add("COPY"); }
                            else if (row["COPYAUTH"].ToString() == "G")
                            { grantOptionList.Add("COPY"); }
                        }

                        // BIND and EXECUTE are read on both layouts, giving keyword order CONTROL
                        // or COPY, then BIND, then EXECUTE.
                        if (row["BINDAUTH"].ToString() == "Y")
                        { authorizationList.Add("BIND"); }
                        else if (row["BINDAUTH"].ToString() == "G")
                        { grantOptionList.Add("BIND"); }

                        if (row["EXECUTEAUTH"].ToString() == "Y")
                        { authorizationList.Add("EXECUTE"); }
                        else if (row["EXECUTEAUTH"].ToString() == "G")
                        { grantOptionList.Add("EXECUTE"); }

                        if (authorizationList.Count > 0)
                        {
                            // The mainframe query returns an empty OBJ_SCHEMA for packages, so the
                            // prefix is added only for the "DB2" layout. Example: BINDAUTH "Y" and
                            // EXECUTEAUTH "Y" on P.K give "GRANT BIND, EXECUTE ON PACKAGE P.K TO
                            // ROLE R;".
                            sb.Append(string.Format(privilegeList, String.Join(", ", authorizationList),
                                isDB2 ? DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()) + "." : String.Empty,
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                System.String.Empty, commSeparator));
                        }
                        if (grantOptionList.Count > 0)
                        {
                            sb.Append(string.Format(privilegeList, String.Join(", ", grantOptionList),
                                isDB2 ? DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()) + "." : String.Empty,
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                WITH_GR_OPT, commSeparator));
                        }
                    }
                }
                #endregion Extract and process Package grants

                #region Extract and process Role grants
                // Roles granted to this role come only from the "DB2" query text.
                if (isDB2)
                {
                    foreach (FastRow row in ft.Rows)
                    {
                        if (row["OBJ_TYPE"].ToString().TrimEnd() == "ROLE")
                        {
                            privilegeList = "GRANT ROLE {0} TO ROLE {1}{2};{3}";

                            // Only ADMIN "Y" adds WITH ADMIN OPTION; every other value gives the
                            // plain form.
                            if (row["ADMIN"].ToString() == "Y")
                            { withPublic = true; }
                            else { withPublic = false; }

                            // Unlike the sections around it, no flag can skip a role row, so each
                            // returned role row yields exactly one statement.
                            sb.Append(string.Format(privilegeList,
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                withPublic ? WITH_ADM_OPT : String.Empty,
                                commSeparator));
                        }
                    }
                }
                #endregion Extract and process Role grants

                #region Extract and process Schema grants
                // Schema rows exist in both layouts; each query puts the schema name in NAME and
                // leaves OBJ_SCHEMA empty.
                foreach (FastRow row in ft.Rows)
                {
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "SCHEMA")
                    {
                        authorizationList.Clear();
                        grantOptionList.Clear();
                        // Only the schema name is written, so this template has one object
                        // placeholder instead of schema and name.
                        privilegeList = "GRANT {0} ON SCHEMA {1} TO ROLE {2}{3};{4}";

                        // Keyword order is ALTERIN, CREATEIN, DROPIN, each sorted by the usual Y/G
                        // rule.
                        if (row["ALTERINAUTH"].ToString() == "Y")
                        { authorizationList.Add("ALTERIN"); }
                        else if (row["ALTERINAUTH"].ToString() == "G")
                        { grantOptionList.Add("ALTERIN"); }

                        if (row["CREATEINAUTH"].ToString() == "Y")
                        { authorizationList.Add("CREATEIN"); }
                        else if (row["CREATEINAUTH"].ToString() == "G")
                        { grantOptionList.Add("CREATEIN"); }

                        if (row["DROPINAUTH"].ToString() == "Y")
                        { authorizationList.Add("DROPIN"); }
                        else if (row["DROPINAUTH"].ToString() == "G")
                        { grantOptionList.Add("DROPIN"); }

                        if (authorizationList.Count > 0)
                        {
                            sb.Append(string.Format(privilegeList, String.Join(", ", authorizationList),
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                System.String.Empty, commSeparator));
                        }
                        if (grantOptionList.Count > 0)
                        {
                            sb.Append(string.Format(privilegeList, String.Join(", ", grantOptionList),
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                WITH_GR_OPT, commSeparator));
                        }
                    }
                }
                #endregion Extract and process Schema grants

                #region Extract and process Sequence grants
                // Sequence rows exist in both layouts. The "DB2" query aliases its usage column to
                // USEAUTH, so one column name serves both layouts here.
                foreach (FastRow row in ft.Rows)
                {
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "SEQUENCE")
                    {
                        authorizationList.Clear();
                        grantOptionList.Clear();
                        privilegeList = "GRANT {0} ON SEQUENCE {1}.{2} TO ROLE {3}{4};{5}";

                        if (row["ALTERAUTH"].ToString() == "Y")
                        { authorizationList.Add("ALTER"); }
                        else if (row["ALTERAUTH"].ToString() == "G")
                        { grantOptionList.Add("ALTER"); }

                        // USEAUTH maps to the USAGE keyword. Example: ALTERAUTH "G" and USEAUTH
                        // "Y" give "GRANT USAGE ON SEQUENCE S.Q TO ROLE R;" and "GRANT ALTER ON
                        // SEQUENCE S.Q TO ROLE R WITH GRANT OPTION;".
                        if (row["USEAUTH"].ToString() == "Y")
                        { authorizationList.Add("USAGE"); }
                        else if (row["USEAUTH"].ToString() == "G")
                        { grantOptionList.Add("USAGE"); }

                        if (authorizationList.Count > 0)
                        {
                            sb.Append(string.Format(privilegeList, String.Join(", ", authorizationList),
                                DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                System.String.Empty, commSeparator));
                        }
                        if (grantOptionList.Count > 0)
                        {
                            sb.Append(string.Format(privilegeList, String.Join(", ", grantOptionList),
                                DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                WITH_GR_OPT, commSeparator));
                        }
                    }
                }
                #endregion Extract and process Sequence grants

                #region Extract and process Tablespace grants
                // Tablespace grants come only from the "DB2" query text; NAME holds the tablespace
                // name and no schema is written.
                if (isDB2)
                {
                    foreach (FastRow row in ft.Rows)
                    {
                        if (row["OBJ_TYPE"].ToString().TrimEnd() == "TABLESPACE")
                        {
                            privilegeList = "GRANT USE OF TABLESPACE {0} TO ROLE {1}{2};{3}";

                            withConrtolAuth = true;
                            // USEAUTH decides the row as in the index section: "Y" plain, "G" with
                            // grant option, anything else skipped.
                            if (row["USEAUTH"].ToString() == "Y")
                            { withPublic = false; }
                            else if (row["USEAUTH"].ToString() == "G")
                            { withPublic = true; }
                            else { withConrtolAuth = false; }

                            if (withConrtolAuth)
                            {
                                sb.Append(string.Format(privilegeList,
                                    DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                    DBUtil.DoubleQuoteIfNotStandard(roleName),
                                    withPublic ? WITH_GR_OPT : String.Empty,
                                    commSeparator));
                            }
                        }
                    }
                }
                #endregion Extract and process Tablespace grants

                #region Extract and process Variable grants
                // Variable rows exist in both layouts and map READAUTH and WRITEAUTH to READ and
                // WRITE, in that order.
                foreach (FastRow row in ft.Rows)
                {
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "VARIABLE")
                    {
                        authorizationList.Clear();
                        grantOptionList.Clear();
                        privilegeList = "GRANT {0} ON VARIABLE {1}.{2} TO ROLE {3}{4};{5}";

                        if (row["READAUTH"].ToString() == "Y")
                        { authorizationList.Add("READ"); }
                        else if (row["READAUTH"].ToString() == "G")
                        { grantOptionList.Add("READ"); }

                        if (row["WRITEAUTH"].ToString() == "Y")
                        { authorizationList.Add("WRITE"); }
                        else if (row["WRITEAUTH"].ToString() == "G")
                        { grantOptionList.Add("WRITE"); }

                        if (authorizationList.Count > 0)
                        {
                            sb.Append(string.Format(privilegeList, String.Join(", ", authorizationList),
                                DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                System.String.Empty, commSeparator));
                        }
                        if (grantOptionList.Count > 0)
                        {
                            sb.Append(string.Format(privilegeList, String.Join(", ", grantOptionList),
                                DBUtil.DoubleQuoteIfNotStandard(row["OBJ_SCHEMA"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()),
                                DBUtil.DoubleQuoteIfNotStandard(roleName),
                                WITH_GR_OPT, commSeparator));
                        }
                    }
                }
                #endregion Extract and process Variable grants

                #region Extract and process Database grants
                // Database rows are copied out so the mainframe trimming and condensing below
                // leave ft unchanged.
                FastTable ftDBGrants = new FastTable();
                ftDBGrants.Columns.AddRange(ft.Columns.ToArray());
                foreach (FastRow row in ft.Rows)
                {
                    if (row["OBJ_TYPE"].ToString().TrimEnd() == "DATABASE")
                    { ftDBGrants.AddRowAccepted(row.ItemArray); }
                }

                // Mainframe trimming drops OBJ_SCHEMA and every non-database flag, keeping NAME
                // and the database flags this section reads.
                if (!isDB2)
                {
                    // Remove unnecessary columns
                    string[] toRemove = new string[] {
                        "OBJ_TYPE", "GRANTORTYPE", "GRANTEETYPE", "OBJ_SCHEMA",
                        "ALTERAUTH", "DELETEAUTH", "INDEXAUTH", "INSERTAUTH", "REFERENCESAUTH", "SELECTAUTH", "UPDATEAUTH",
                        "EXECUTEAUTH", "BINDAUTH", "COPYAUTH",
                        "CREATEINAUTH", "ALTERINAUTH", "DROPINAUTH", "USEAUTH", "READAUTH", "WRITEAUTH" };

                    foreach (string item in toRemove)
                    {
                        ftDBGrants.Columns.Remove(item);
                    }

                    // Create extra rows where necessary
                    if (ftDBGrants.Rows.Count > 1)
                    {
                        // Condensing is keyed on NAME, the database name, and is again skipped for
                        // a single row.
                        DBUtil.CondenseGrants(ftDBGrants, true, true, "NAME");
                        ftDBGrants.AcceptChanges();
                    }
                }
                // Build target SQLs for GRANT...
                privilegeList = "GRANT {0} ON DATABASE {1}TO ROLE {2}{3};{4}";
                // The template built just above has no space between its two placeholders: the
                // database slot carries its own trailing space when filled, and when it is empty
                // the text reads "ON DATABASE TO ROLE".
                foreach (FastRow row in ftDBGrants.Rows)
                {
                    authorizationList.Clear();
                    // Both lists are cleared for each database row so privileges from one row
                    // never carry into the next row's statements.
                    grantOptionList.Clear();

                    // On the "DB2" layout these database flags are checked only for "Y", so they
                    // add to the plain list and never to the grant-option list.
                    if (isDB2)
                    {
                        if (row["CONNECTAUTH"].ToString() == "Y")
                        { authorizationList.Add("CONNECT"); }
                        if (row["QUIESCECONNECTAUTH"].ToString() == "Y")
                        { authorizationList.Add("QUIESCE_CONNECT"); }
                        if (row["ACCESSCTRLAUTH"].ToString() == "Y")
                        { authorizationList.Add("ACCESSCTRL"); }
                        if (row["EXPLAINAUTH"].ToString() == "Y")
                        { authorizationList.Add("EXPLAIN"); }
                        if (row["IMPLSCHEMAAUTH"].ToString() == "Y")
                        { authorizationList.Add("IMPLICIT_SCHEMA"); }
                        if (row["BINDADDAUTH"].ToString() == "Y")
                        { authorizationList.Add("BINDADD"); }
                        if (row["NOFENCEAUTH"].ToString() == "Y")
                        { authorizationList.Add("CREATE_NOT_FENCED_ROUTINE"); }
                        if (row["EXTERNALROUTINEAUTH"].ToString() == "Y")
                        { authorizationList.Add("CREATE_EXTERNAL_ROUTINE"); }
                        if (row["SECURITYADMAUTH"].ToString() == "Y")
                        { authorizationList.Add("SECADM"); }
                        if (row["SQLADMAUTH"].ToString() == "Y")
                        { authorizationList.Add("SQLADM"); }
                        if (row["WLMADMAUTH"].ToString() == "Y")
                        { authorizationList.Add("WLMADM"); }
                        if (row["CREATETABAUTH"].ToString() == "Y")
                        { authorizationList.Add("CREATETAB"); }
                        if (row["CREATESECUREAUTH"].ToString() == "Y")
                        { authorizationList.Add("CREATE_SECURE_OBJECT"); }
                    }
                    else
                    {
                        // The mainframe branch reads these flags from the current database row,
                        // so every iteration emits that database's own privileges.
                        if (row["DBCTRLAUTH"].ToString() == "Y")
                        { authorizationList.Add("DBCTRL"); }
                        else if (row["DBCTRLAUTH"].ToString() == "G")
                        { grantOptionList.Add("DBCTRL"); }

                        if (row["DBMAINTAUTH"].ToString() == "Y")
                        { authorizationList.Add("DBMAINT"); }
                        else if (row["DBMAINTAUTH"].ToString() == "G")
                        { grantOptionList.Add("DBMAINT"); }

                        if (row["CREATETSAUTH"].ToString() == "Y")
                        { authorizationList.Add("CREATETS"); }
                        else if (row["CREATETSAUTH"].ToString() == "G")
                        { grantOptionList.Add("CREATETS"); }

                        if (row["DISPLAYDBAUTH"].ToString() == "Y")
                        { authorizationList.Add("DISPLAYDB"); }
                        else if (row["DISPLAYDBAUTH"].ToString() == "G")
                        { grantOptionList.Add("DISPLAYDB"); }

                        if (row["DROPAUTH"].ToString() == "Y")
                        { authorizationList.Add("DROP"); }
                        else if (row["DROPAUTH"].ToString() == "G")
                        { grantOptionList.Add("DROP"); }

                        if (row["IMAGCOPYAUTH"].ToString() == "Y")
                        { authorizationList.Add("IMAGCOPY"); }
                        else if (row["IMAGCOPYAUTH"].ToString() == "G")
                        { grantOptionList.Add("IMAGCOPY"); }

                        if (row["RECOVERDBAUTH"].ToString() == "Y")
                        { authorizationList.Add("RECOVERDB"); }
                        else if (row["RECOVERDBAUTH"].ToString() == "G")
                        { grantOptionList.Add("RECOVERDB"); }

                        if (row["REORGAUTH"].ToString() == "Y")
                        { authorizationList.Add("REORG"); }
                        else if (row["REORGAUTH"].ToString() == "G")
                        { grantOptionList.Add("REORG"); }

                        if (row["REPAIRAUTH"].ToString() == "Y")
                        { authorizationList.Add("REPAIR"); }
                        else if (row["REPAIRAUTH"].ToString() == "G")
                        { grantOptionList.Add("REPAIR"); }

                        if (row["STARTDBAUTH"].ToString() == "Y")
                        { authorizationList.Add("STARTDB"); }
                        else if (row["STARTDBAUTH"].ToString() == "G")
                        { grantOptionList.Add("STARTDB"); }

                        if (row["STATSAUTH"].ToString() == "Y")
                        { authorizationList.Add("STATS"); }
                        else if (row["STATSAUTH"].ToString() == "G")
                        { grantOptionList.Add("STATS"); }

                        if (row["STOPAUTH"].ToString() == "Y")
                        { authorizationList.Add("STOPDB"); }
                        else if (row["STOPAUTH"].ToString() == "G")
                        { grantOptionList.Add("STOPDB"); }
                    }

                    // LOAD, CREATETAB and DBADM test "Y" and "G" on the current row, so both
                    // outcomes come from the same database row.
                    if (row["LOADAUTH"].ToString() == "Y")
                    { authorizationList.Add("LOAD"); }
                    else if (row["LOADAUTH"].ToString() == "G")
                    { grantOptionList.Add("LOAD"); }

                    if (row["CREATETABAUTH"].ToString() == "Y")
                    { authorizationList.Add("CREATETAB"); }
                    else if (row["CREATETABAUTH"].ToString() == "G")
                    { grantOptionList.Add("CREATETAB"); }

                    // DBADM is handled last so its suffix can be built from the other columns of
                    // the same row before the keyword is added.
                    if (row["DBADMAUTH"].ToString() == "Y")
                    {
                        // Emptied before each DBADM so suffixes from an earlier database row do
                        // not build up.
                        withOptionHandler = String.Empty;
                        if (isDB2)
                        {
                            // Example: DATAACCESSAUTH "Y" and ACCESSCTRLAUTH "N" give the entry
                            // "DBADM WITH DATAACCESS"; both "Y" give "DBADM WITH DATAACCESS WITH
                            // ACCESSCTRL". The mainframe layout never adds a suffix.
                            if (row["DATAACCESSAUTH"].ToString() == "Y")
                            { withOptionHandler += " WITH DATAACCESS"; }
                            if (row["ACCESSCTRLAUTH"].ToString() == "Y")
                            { withOptionHandler += " WITH ACCESSCTRL"; }
                        }
                        // The suffix travels inside the list entry, so it stays next to DBADM when
                        // the list is joined with the other keywords.
                        authorizationList.Add("DBADM" + withOptionHandler);
                    }
                    else if (row["DBADMAUTH"].ToString() == "G")
                    { grantOptionList.Add("DBADM"); }

                    // The database name is taken from the current row on the mainframe, and the
                    // other edition leaves it out of the statement.
                    if (authorizationList.Count > 0)
                    {
                        // On the "DB2" layout the name slot is empty, giving "GRANT CONNECT, DBADM
                        // ON DATABASE TO ROLE R;". On the mainframe, a database D with DBCTRLAUTH
                        // "Y" gives "GRANT DBCTRL ON DATABASE D TO ROLE R;".
                        sb.Append(string.Format(privilegeList, String.Join(", ", authorizationList),
                        isDB2 ? string.Empty : DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()) + " ",
                        DBUtil.DoubleQuoteIfNotStandard(roleName),
                        System.String.Empty, commSeparator));
                    }
                    if (grantOptionList.Count > 0)
                    {
                        // Same statement shape with the grant-option keywords and WITH GRANT
                        // OPTION before the semicolon.
                        sb.Append(string.Format(privilegeList, String.Join(", ", grantOptionList),
                        isDB2 ? string.Empty : DBUtil.DoubleQuoteIfNotStandard(row["NAME"].ToString()) + " ",
                        DBUtil.DoubleQuoteIfNotStandard(roleName),
                        WITH_GR_OPT, commSeparator));
                    }
                }
                #endregion Extract and process Database grants
            }
            catch
            { throw; }
            finally
            {
                // Releases the connection on every path, including when an exception is rethrown
                // by the catch block above.
                this.Connection.Release(conn);
            }

            // StringBuilder.ToString never returns null, so the result is always the text built so
            // far. An exception raised partway is passed on to the caller.
            return sb.ToString() ?? string.Empty;
        }


        /// <summary>
        /// Topic identifier handed out through ITrlHelpTopic; the value is fixed and must match an
        /// entry in the help file named below.
        /// </summary>
        public string HelpTopic
        {
            get { return "1010"; }
        }

        /// <summary>
        /// Name of the compiled help file in which the topic above is looked up.
        /// </summary>
        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

    }
}
