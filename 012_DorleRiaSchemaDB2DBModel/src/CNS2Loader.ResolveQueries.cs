/*
 * Builds the catalog queries that list object names on a DB2 server, and provides static entry
 * points that load object trees for one or both compared servers. GetQueryForResolve maps an
 * object kind and a server kind (Db2Luw or Db2Z) to a SELECT against the syscat or sysibm catalog.
 * Where no query is defined for a pair, it returns an empty string. FillNodes and FillNode read
 * options from the root manager's PLSettings into QueryParams and wrap them in LimitationsPack
 * objects on a LimitationParms. They then pass these to FillModel together with the CNS2Database
 * instances cast from the root manager. CreateSnapshot and SwitchType hand their work to a new
 * CNS2Loader and to CNS2ObjType.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections.Generic;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Логика загрузки моделей с СУБД DB2
    /// </summary>
    public sealed partial class CNS2Loader : CNSLoader
    {
        #region Query and their enums

        /// <summary>
        /// Returns the name-listing query for one object kind on one server kind. Any dbInd other
        /// than Db2Luw or Db2Z yields an empty string, and so does any SQLObject value the switch
        /// does not name. Every non-empty query ends inside a WHERE clause, either the neutral 1=1
        /// or a real filter, so an extra AND condition can be appended as text. Most queries use
        /// DISTINCT, so duplicate rows produced by joins collapse to one name.
        /// </summary>
        private static string GetQueryForResolve(SQLObject sqlType, DBInd dbInd)
        {
            // The result stays empty unless a branch assigns it. Because the switch has no default
            // branch, unlisted kinds also return this empty string.
            var strResult = string.Empty;

            switch (sqlType)
            {
                // dbInd is not checked in this branch, so Db2Luw and Db2Z both get the same
                // sysibm.syssynonyms lookup.
                case SQLObject.Synonym:
                    strResult = @"
SELECT s.name FROM sysibm.syssynonyms s WHERE   1=1

";
                    break;

                // Database names exist only for Db2Z, read from sysibm.sysdatabase. On Db2Luw the
                // result stays empty.
                case SQLObject.Database:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = string.Empty;
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = @"SELECT DISTINCT d.name as name
FROM sysibm.sysdatabase d
WHERE 1=1 ";
                    }
                }

                    break;

                // Domain and UserType share one query. On Db2Luw it lists every type name in
                // syscat.datatypes with no filter. Db2Z has no query.
                case SQLObject.Domain:
                case SQLObject.UserType:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT T.TYPENAME FROM syscat.datatypes T WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Reads the same catalog table as the Domain branch. The empty literal for Db2Z
                // has the same value as string.Empty.
                case SQLObject.DataTypes:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT
  
    dt.TYPENAME
FROM syscat.datatypes dt
WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = @"";
                    }
                }

                    break;

                // Lists storage group names only on Db2Z. The inner join to sysibm.sysvolumes
                // drops any group that has no volume row, and DISTINCT reduces a group with
                // several volumes to one name.
                case SQLObject._DataGuards:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = @"SELECT DISTINCT sg.name
FROM sysibm.sysstogroup sg
INNER JOIN sysibm.sysvolumes v
    ON v.sgname = sg.name

WHERE 1=1 ";
                    }
                }

                    break;

                // Table names come from the catalog of the chosen server kind. The two kinds
                // differ a lot in how much they filter.
                case SQLObject._Tables:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        // On Db2Luw there is no type filter, so every syscat.tables row is listed.
                        // The Aliases and NicknameTable branches read this same table but filter
                        // it by type 'A' and 'N'.
                        strResult = "SELECT DISTINCT\tt.tabname FROM syscat.tables t where 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        // The inner join to sysibm.systablespace keeps only tables whose
                        // tablespace row matches on both name and database. The two left outer
                        // joins remove no rows, and DISTINCT collapses any rows they duplicate.
                        // Only the four type codes in the IN list are kept.
                        strResult = @"SELECT DISTINCT t.name
FROM sysibm.systables t
INNER JOIN sysibm.systablespace ts
  ON ts.name = t.tsname
  AND ts.dbname = t.dbname
LEFT OUTER JOIN sysibm.sysauxrels x
  ON  t.type = 'X'
  AND x.auxtbowner = t.creator
  AND x.auxtbname = t.name
LEFT OUTER JOIN sysibm.sysviews v
  ON t.name = v.name 
  AND t.creator = v.creator
  AND v.seqno = 1
WHERE t.type IN ('T','M','X','G') ";
                    }
                }

                    break;

                case SQLObject._Tablespaces:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = "SELECT DISTINCT\tts.tbspace FROM syscat.tablespaces ts WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        // SYSIBM.RTRIM strips trailing blanks from the tablespace name before
                        // DISTINCT is applied.
                        strResult = @"SELECT DISTINCT SYSIBM.RTRIM(ts.name) FROM sysibm.systablespace ts WHERE 1=1
";
                    }
                }

                    break;

                // Buffer pools are listed only on Db2Luw. Db2Z returns empty.
                case SQLObject._Buffers:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT bp.bpname FROM syscat.bufferpools bp WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                case SQLObject.Wrappers:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT w.wrapname FROM syscat.wrappers w WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Index names come from syscat.indexes on Db2Luw, with no filter.
                case SQLObject._Indexes:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT i.indname FROM syscat.indexes i where 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        // On Db2Z the inner join on tbcreator and tbname drops any index whose
                        // table row is not in sysibm.systables.
                        strResult = @"SELECT DISTINCT i.name
FROM sysibm.sysindexes i
INNER JOIN sysibm.systables t 
  ON  t.creator = i.tbcreator
  AND t.name = i.tbname

WHERE 1=1 ";
                    }
                }

                    break;

                // Both branches join the table catalog to the view catalog on owner and name. Only
                // the Db2Z query uses DISTINCT.
                case SQLObject._TableViews:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        // Keeps rows of type V or W that also have a syscat.views row with the
                        // same schema and name.
                        strResult = @"SELECT v.viewname FROM syscat.tables t INNER JOIN syscat.views v ON  v.viewschema = t.tabschema AND v.viewname = t.tabname WHERE t.type IN ('V', 'W')  ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = @"SELECT DISTINCT v.name FROM sysibm.systables t
INNER JOIN sysibm.sysviews v ON t.creator = v.creator and t.name = v.name
WHERE   v.type IN ('V') ";
                    }
                }

                    break;

                // Schemas are derived from syscat.tables, so only schemas that hold at least one
                // row of that table appear. Db2Z has no query.
                case SQLObject.Schema:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT t.tabschema AS tabschema FROM syscat.tables t where 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Procedures and functions share one query. Neither branch filters by the kind
                // asked for, so both kinds get both routine types.
                case SQLObject._Procedures:
                case SQLObject._Functions:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        // Returns two columns, routinename and specificname, rather than a single
                        // name.
                        strResult = "SELECT DISTINCT r.routinename, r.specificname FROM syscat.routines r where 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        // Returns name and schema, keeping routine types F and P. The trailing
                        // empty literal adds nothing to the text.
                        strResult = "SELECT DISTINCT r.name, r.schema " +
                                    "FROM sysibm.sysroutines r " +
                                    "WHERE   r.routinetype IN ('F','P') " +
                                    "";
                    }
                }

                    break;

                // Packages have a query for both server kinds: syscat.packages on Db2Luw and
                // sysibm.syspackage on Db2Z.
                case SQLObject._Packages:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT ps.pkgname FROM syscat.packages ps where 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = @"SELECT DISTINCT pk.name FROM sysibm.syspackage pk WHERE 1=1 ";
                    }
                }

                    break;

                // Aliases are rows of type 'A' in the table catalog on both server kinds.
                case SQLObject.Aliases:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        // The common table expression keeps type 'A' rows and tags each with the
                        // constant alias_type 'T'. The outer select returns the name and that
                        // constant, so this query yields two columns while the Db2Z query yields
                        // one.
                        strResult = @"WITH ALIASES (tabname, tabschema, type, alias_type) as
                            (SELECT t.tabname, t.tabschema, t.type, 'T' AS alias_type FROM syscat.tables t where t.type = 'A') 
                            SELECT DISTINCT tabname, alias_type FROM ALIASES WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = "SELECT DISTINCT t.name FROM sysibm.systables t WHERE t.type = 'A' ";
                    }
                }

                    break;

                // Trigger names come from syscat.triggers on Db2Luw with no filter.
                case SQLObject.Triggers:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = "SELECT DISTINCT\ttr.trigname FROM syscat.triggers tr WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        // On Db2Z a trigger is listed only if a sysibm.syspackage row of type 'T'
                        // has the same name and a collid equal to the trigger schema. The embedded
                        // CR LF pairs only break the text into lines.
                        strResult = "SELECT DISTINCT\ttr.name FROM sysibm.systriggers tr\r\n" +
                                    "INNER JOIN sysibm.syspackage pk\r\n" +
                                    "  ON  pk.name = tr.name\r\n" +
                                    "  AND pk.collid = tr.schema\r\n" +
                                    "  AND pk.type = 'T'\r\n" +
                                    "\r\n" +
                                    "WHERE 1=1 ";
                    }
                }

                    break;

                // Event monitors are listed only on Db2Luw. Db2Z returns empty.
                case SQLObject.EventMonitors:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT em.evmonname FROM syscat.eventmonitors em WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Three kinds share one query, so they all get the same list of type names.
                case SQLObject._UDTs:
                case SQLObject._TableTypes:
                case SQLObject._Types:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        // Neither left outer join filters anything: types with no source type or
                        // hierarchy row are kept, and DISTINCT keeps one row per name.
                        strResult = "SELECT DISTINCT\tdt.typename FROM syscat.datatypes dt \r\n" +
                                    "                                        LEFT OUTER JOIN syscat.datatypes sdt ON sdt.typeid = dt.sourcetypeid \r\n" +
                                    "                                        LEFT OUTER JOIN syscat.hierarchies hi\r\n" +
                                    "                                      ON  hi.sub_schema = dt.typeschema\r\n" +
                                    "                                      AND hi.sub_name = dt.typename \r\n" +
                                    "                                      AND hi.metatype = dt.metatype\r\n" +
                                    "                                        WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        // On Db2Z only metatype 'T' rows are kept, with trailing blanks trimmed by
                        // SYSIBM.RTRIM. This query has no DISTINCT.
                        strResult = @"
SELECT
  SYSIBM.RTRIM(dt.name) as name

FROM sysibm.sysdatatypes dt

WHERE dt.metatype IN ('T')
";
                    }
                }

                    break;

                // Under this kind the Db2Luw query lists database partition group names. The left
                // outer join to syscat.dbpartitiongroupdef can produce one row per definition, and
                // DISTINCT folds those back to one name per group.
                case SQLObject.MDCTables:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT pg.dbpgname
                                        FROM syscat.dbpartitiongroups pg
                                        LEFT OUTER JOIN syscat.dbpartitiongroupdef pgd
                                      ON pgd.dbpgname = pg.dbpgname 
                                        WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Both branches join sequences to data types with a left outer join, so every
                // sequence is listed whether or not a type row matches.
                case SQLObject.Sequences:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = "SELECT DISTINCT\tse.seqname\r\n" +
                                    "                                        FROM syscat.sequences se\r\n" +
                                    "                                        LEFT OUTER JOIN syscat.datatypes dt ON dt.typeid = se.datatypeid \r\n" +
                                    "                                        WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        // The join condition also requires s.sourcetypeid <> 0. This only limits
                        // which type rows attach and does not drop any sequence.
                        strResult = @"SELECT DISTINCT s.name
FROM sysibm.syssequences s
LEFT OUTER JOIN sysibm.sysdatatypes d
    ON  s.sourcetypeid <> 0
    AND d.datatypeid = s.datatypeid

WHERE 1=1 ";
                    }
                }

                    break;

                // Audit policies are listed only on Db2Luw. Db2Z returns empty.
                case SQLObject.AuditPolicies:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT AP.AUDITPOLICYNAME FROM SYSCAT.AUDITPOLICIES AP WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Function mappings are listed only on Db2Luw. Db2Z returns empty.
                case SQLObject.FuncMappings:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT fm.function_mapping FROM syscat.funcmappings fm WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Histogram templates are listed only on Db2Luw. Names starting with SYS are
                // excluded.
                case SQLObject.Histograms:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        // The join keeps one bin per template: for a template with NUMBINS 10,
                        // only the bin with BINID 9 matches. A template with no such bin row is
                        // not listed.
                        strResult = @"SELECT DISTINCT HT.TEMPLATENAME FROM SYSCAT.HISTOGRAMTEMPLATES HT
                                        INNER JOIN SYSCAT.HISTOGRAMTEMPLATEBINS HB 
                                        ON HT.TEMPLATEID = HB.TEMPLATEID AND HT.NUMBINS - 1 = HB.BINID
                                        WHERE HT.TEMPLATENAME NOT LIKE 'SYS%' ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Index extensions are listed only on Db2Luw. Db2Z returns empty.
                case SQLObject.IndexExtension:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT ie.iename FROM syscat.indexextensions ie WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Nicknames are the type 'N' rows of syscat.tables, available only on Db2Luw.
                case SQLObject.NicknameTable:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT t.tabname FROM syscat.tables t WHERE   t.type = 'N' ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Server names come from syscat.servers, available only on Db2Luw.
                case SQLObject.ServerConfig:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT s.servername FROM syscat.servers s WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Role names come from SYSCAT.ROLES, available only on Db2Luw.
                case SQLObject.Roles:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT R.ROLENAME FROM SYSCAT.ROLES R WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // SecLabel and SecurityLabelAssocs share one query. The inner join drops any label
                // whose secpolicyid has no row in syscat.securitypolicies.
                case SQLObject.SecLabel:
                case SQLObject.SecurityLabelAssocs:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT sl.seclabelname
                                        FROM syscat.securitylabels sl
                                        INNER JOIN syscat.securitypolicies sp
                                      ON sp.secpolicyid = sl.secpolicyid
                                        WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Security label component names are listed only on Db2Luw.
                case SQLObject.SecurityLabelComponents:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT slc.compname FROM syscat.securitylabelcomponents slc WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Security policy names are listed only on Db2Luw.
                case SQLObject.SecurityLabelPolicies:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT sp.secpolicyname FROM syscat.securitypolicies sp WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // The derived table left-joins histogram template use with OBJECTTYPE 'b', so
                // service classes without a template are kept. The outer select keeps only the
                // distinct class names.
                case SQLObject.ServiceClasses:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT S.SERVICECLASSNAME FROM(
                                        SELECT S.SERVICECLASSNAME, S.PARENTSERVICECLASSNAME, S.ENABLED, S.AGENTPRIORITY, S.PREFETCHPRIORITY, S.OUTBOUNDCORRELATOR, S.COLLECTAGGACTDATA, S.COLLECTAGGREQDATA, S.COLLECTACTDATA, S.COLLECTACTPARTITION, S.REMARKS,
                                        HT.TEMPLATENAME, HT.HISTOGRAMTYPE
                                        FROM SYSCAT.SERVICECLASSES S 
                                        LEFT JOIN SYSCAT.HISTOGRAMTEMPLATEUSE HT ON HT.OBJECTTYPE = 'b' AND S.SERVICECLASSID = HT.OBJECTID) AS S
                                        WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // The derived table unions service classes, work actions and workloads as a lookup
                // by id. Because it is left-joined, it filters nothing, so only T.DOMAIN <> 'WA'
                // removes rows.
                case SQLObject.Thresholds:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT T.THRESHOLDNAME
                                        FROM SYSCAT.THRESHOLDS T 
                                        LEFT JOIN
                                        ( SELECT SERVICECLASSNAME DN, PARENTSERVICECLASSNAME PN, SERVICECLASSID ID  FROM SYSCAT.SERVICECLASSES
                                        UNION ALL
                                        SELECT ACTIONNAME DN, CAST(NULL as char(1)) AS PN, ACTIONID ID FROM SYSCAT.WORKACTIONS
                                        UNION ALL
                                        SELECT WORKLOADNAME DN, CAST(NULL as char(1)) AS PN, WORKLOADID ID  FROM SYSCAT.WORKLOADS) D
                                        ON T.DOMAINID = D.ID
                                        WHERE T.DOMAIN <> 'WA' ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Through the inner join, only transforms whose funcid matches a routine in
                // syscat.routines are listed.
                case SQLObject.Transforms:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = "SELECT DISTINCT\ttra.typename FROM syscat.transforms tra INNER JOIN syscat.routines r ON r.routineid = tra.funcid WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Context names are listed only on Db2Luw. Db2Z returns empty.
                case SQLObject.Contexts:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT C.CONTEXTNAME FROM SYSCAT.CONTEXTS C WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // A type mapping is listed only when a syscat.datatypes row has the same schema
                // and type name.
                case SQLObject.TypeMapping:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT tm.typename FROM syscat.typemappings tm
                                        INNER JOIN syscat.datatypes dt
                                      ON  dt.typeschema = tm.typeschema
                                      AND dt.typename = tm.typename WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Both branches give an empty string, so this kind never has a query.
                case SQLObject.WebServices:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Variables are listed only on Db2Luw, joined to their data type.
                case SQLObject.Variables:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        // The lines starting with -- are SQL line comments, so the server ignores
                        // them. The AND condition between them is still part of the join. COALESCE
                        // turns a null module name on either side into the same backquote, so two
                        // null module names compare equal.
                        strResult = @"
SELECT DISTINCT V.VARNAME FROM SYSCAT.VARIABLES V
INNER JOIN SYSCAT.DATATYPES DT
    ON V.TYPESCHEMA = DT.TYPESCHEMA
    AND V.TYPENAME = DT.TYPENAME
--#>v97part
    AND COALESCE(V.TYPEMODULENAME, '`') = COALESCE(DT.TYPEMODULENAME, '`')
--#<v97part
WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Workloads whose names start with SYS are excluded.
                case SQLObject.Workloads:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT  wl.workloadname FROM syscat.workloads wl WHERE wl.workloadname NOT LIKE 'SYS%' ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Work action sets are listed only on Db2Luw. Db2Z returns empty.
                case SQLObject.WorkActionSets:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT W.ACTIONSETNAME FROM SYSCAT.WORKACTIONSETS W WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // Work class sets are listed only on Db2Luw. Db2Z returns empty.
                case SQLObject.WorkClassSets:
                {
                    if (dbInd == DBInd.Db2Luw)
                    {
                        strResult = @"SELECT DISTINCT t.workclasssetname FROM syscat.workclasssets t WHERE 1=1 ";
                    }
                    else if (dbInd == DBInd.Db2Z)
                    {
                        strResult = string.Empty;
                    }
                }

                    break;

                // These kinds are named explicitly but assign nothing, so they return the empty
                // string for every server kind.
                case SQLObject._TableCheck:
                case SQLObject._TableForeign:
                case SQLObject._TableKeys:
                case SQLObject._TablePrimaryKey:
                case SQLObject._TableUniqueKey:
                case SQLObject._ForeignKeys:
                case SQLObject._PrimaryKeys:
                case SQLObject._UniqueKeys:
                case SQLObject._Checks:
                case SQLObject.Synonyms:
                case SQLObject.Permissions:
                case SQLObject._IndexColumns:
                case SQLObject.Nicknames:
                case SQLObject.DEF_Constraints:
                case SQLObject.DEF_Domains:
                case SQLObject.DEF_TableColumns:
                case SQLObject.DEF_ViewColumns:
                case SQLObject.DEF_Sequences:
                case SQLObject.NicknameColumn:
                case SQLObject.DEF_IndexColumns:
                case SQLObject.Partitions:
                case SQLObject.DEF_UDTs:
                case SQLObject.DEF_Diff:
                case SQLObject.Models:
                case SQLObject.MiningModels:
                case SQLObject.MiningModelAttributes:
                case SQLObject.MiningModelsColumns:
                case SQLObject.MiningModelsSettings:
                case SQLObject.IndexPartitions:
                case SQLObject.DEF_TableTypes:
                case SQLObject.DarXs:
                case SQLObject.TableProperties:
                {
                    break;
                }
            }

            return strResult;
        }

        #endregion Query and their enums

        /// <summary>
        /// Загрузить дерево объектов указанного сервера
        /// </summary>
        /// <param name="plProgress">отображение процесса загрузки</param>
        /// <param name="idList1">список загружаемых объектов первого сервера</param>
        /// <param name="idList2">список загружаемых объектов второго сервера</param>
        /// <param name="rm">менеджер коллекции деревьев</param>
        /// <param name="qp">параметры построения деревьев</param>
        public static void FillNodes(CNSPLProgress plProgress, IEnumerable<NodeId> idList1,
            IEnumerable<NodeId> idList2, ICNSRootManager rm, QueryParams qp, string goal = null, HashSet<QueryInd> allowedQueries = null)
        {
            // Both servers are cast to CNS2Database. A server object of another type throws
            // InvalidCastException here, while a null server passes through as null.
            var oDb1 = (CNS2Database)rm.ServerFirst;
            var oDb2 = (CNS2Database)rm.ServerSecond;
            var plSettings = rm.PLSettings;
            // A null qp is replaced by a fresh object: Strong is the negation of the
            // WeakStrongEqual option, and LoadNodes is on.
            if (qp == null)
                qp = new QueryParams
                {
                    Strong = !plSettings.GetBoolean(PlOptionIdx.WeakStrongEqual),
                    LoadNodes = true
                };

            // With no id list for either server, the load covers the whole database with children
            // references and the root manager's type list. This changes the caller's qp object
            // when one was passed in.
            if (idList1 == null && idList2 == null)
            {
                qp.FullDb = true;
                qp.LoadChildrenRefs = true;
                qp.LoadBaseRefs = false;
                qp.TypeList = rm.TypeList;
            }
            // These options are read from settings on every call and overwrite any values already
            // set in a supplied qp.
            qp.PermissionsUnderUsers = plSettings.GetBoolean(PlOptionIdx.PermissionsUnderUsers);
            qp.ExcludeSystem = !plSettings.GetBoolean(PlOptionIdx.IncludeSystemObjects);
            qp.ExcludeSystemGrantors = !plSettings.GetBoolean(PlOptionIdx.IncludeSystemGrantors);
            // The ConstraintsForTableOnly option marks the parameters with the specific flag
            // GetConstraintsForTables.
            if (plSettings.GetBoolean(PlOptionIdx.ConstraintsForTableOnly))
                qp.SetSpecific("GetConstraintsForTables");
            // Holds one optional pack per server. A server whose pack is left unset gets nothing
            // to load from FillModel.
            var palimitParams = new LimitationParms();

            // The first server gets a pack when it has ids or when FullDb is set, either by the
            // code above or already by the caller. With both lists null, only this first pack is
            // created, with a null ListId.
            if (idList1 != null || qp.FullDb)
                palimitParams.DictionaryFirst = new LimitationsPack
                {
                    ListId = idList1,
                    QParams = qp,
                    LoadingGoal = goal,
                    AllowedQueries = allowedQueries,
                };

            // The second pack gets qp.Clone() instead of the qp object that the first pack holds.
            if (idList2 != null)
                palimitParams.DictionarySecond = new LimitationsPack
                {
                    ListId = idList2,
                    QParams = qp.Clone(),
                    LoadingGoal = goal,
                    AllowedQueries = allowedQueries
                };

            // Both databases are passed even when only one pack was set.
            FillModel(plProgress, palimitParams, oDb1, oDb2);
        }

        /// <summary>
        /// Loads the given ids for a single server chosen by forFirst. Parameters are always built
        /// fresh from settings, and no full-database mode or loading goal is set.
        /// </summary>
        public static void FillNode(
            ICNSRootManager rm,
            bool forFirst,
            IEnumerable<NodeId> idList,
            HashSet<QueryInd> allowedQueries = null)
        {
            var plSettings = rm.PLSettings;
            // These are the same settings-driven values that FillNodes applies, gathered in one
            // initializer.
            var qp = new QueryParams
            {
                Strong = !plSettings.GetBoolean(PlOptionIdx.WeakStrongEqual),
                LoadNodes = true,
                PermissionsUnderUsers = plSettings.GetBoolean(PlOptionIdx.PermissionsUnderUsers),
                ExcludeSystem = !plSettings.GetBoolean(PlOptionIdx.IncludeSystemObjects),
                ExcludeSystemGrantors = !plSettings.GetBoolean(PlOptionIdx.IncludeSystemGrantors),
            };
            if (plSettings.GetBoolean(PlOptionIdx.ConstraintsForTableOnly))
                qp.SetSpecific("GetConstraintsForTables");
            var palimitParams = new LimitationParms();
            // Only the pack for the chosen server is filled. The other slot of palimitParams stays
            // unset.
            var limitPack = new LimitationsPack
            {
                QParams = qp,
                ListId = idList,
            };
            limitPack.AllowedQueries = allowedQueries;

            // forFirst decides both the slot the pack goes into and which database is passed
            // below, so the two always refer to the same server.
            if (forFirst)
                palimitParams.DictionaryFirst = limitPack;
            else
                palimitParams.DictionarySecond = limitPack;

            // The database for the server not being loaded is passed as null, and a new progress
            // object is created from rm.
            FillModel(new CNSPLProgress(rm), palimitParams,
                forFirst ? (CNS2Database)rm.ServerFirst : null,
                forFirst ? null : (CNS2Database)rm.ServerSecond);
        }

        /// <summary>
        /// Create Model snapshot
        /// </summary>
        /// <param name="oDb"></param>
        /// <param name="plProgress"></param>
        public static void CreateSnapshot(CNS2Database oDb, CNSPLProgress plProgress)
        {
            // Fails before any loader is built. The root manager is read from oDb itself, so a
            // null oDb could not go further.
            if (oDb == null)
                throw new ArgumentNullException("oDb");
            // A new CNS2Loader is built on the database's own root manager for each snapshot.
            new CNS2Loader(oDb.RootManager).CreateSchemaSnapshot(oDb, plProgress);
        }

        /// <summary>
        /// Looks up the registered object type for this server kind and object kind, and returns
        /// its node Type for either pair trees or single trees.
        /// </summary>
        public static Type SwitchType(SQLObject indType, DBInd indServerType, bool bForSingleTree)
        {
            ICNSObjType ct =
                CNS2ObjType.Type(indServerType, indType);
            // When bForSingleTree is false the pair-node type is returned; otherwise the
            // single-node type is returned.
            if (!bForSingleTree)
                return ct.PairNodeType;
            return ct.SingleNodeType;
        }
    }
}
