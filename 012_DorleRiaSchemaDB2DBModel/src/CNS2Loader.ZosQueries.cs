/*
 * Builds, once per process, the table of DB2 for z/OS catalog queries that the loader runs to read
 * schema metadata: storage groups, databases, tablespaces, plans, packages, tables, views,
 * routines, keys, authorizations and object-to-object references. Each entry pairs a QueryInd with
 * SQL text over SYSIBM catalog tables, a list of placeholder values and, in many entries, a lower
 * and upper CNSVersion bound. Several QueryInd values appear more than once with different bounds
 * and different column lists. Tables, for example, has three entries: V8_1_1 to V9_1, V9_1 to
 * V10_0, and V10_0 with no upper bound. The SQL marks optional sections with paired "--#>Name" and
 * "--#<Name" lines, such as SystemObjects, ClauseExtension, SchemaCompare, Scripter, v9part and
 * v10part. The static QueriesZOS property creates the array lazily and then hands back the same
 * instance.
 */
using System;
using System.Data.Common;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel {
    // DB2 environment specific layer to handle specific DB2 access data types and routines
    public sealed partial class CNS2Loader : CNSLoader {
		/// <summary>
		/// Read-only static accessor for the z/OS query table. It takes no arguments and depends
		/// only on the static field s_arQueriesZOS, so every caller in the class gets the same
		/// array object after the first read. Callers must treat the array and its QueryParms
		/// entries as shared. Replacing an element or mutating an entry changes what every later
		/// caller sees, because nothing here copies or rebuilds the array once it exists.
		/// </summary>
		private static QueryParms[] QueriesZOS {
			// Lazy getter: the first read pays the cost of allocating every QueryParms and
			// QueryReferenceParms object and running each string.Format call. Later reads skip
			// straight to the return. Nothing in the getter ever sets the field back to null, so
			// the array is built at most once per successful first pass and is never refreshed
			// while the process runs.
			get {
				// A null field means the table has not been built yet. After the assignment below,
				// the field is non-null for good, so this branch is taken only until the array
				// literal has been fully evaluated and stored. If a constructor or a string.Format
				// call inside the literal threw, the field would stay null and the next read would
				// try the whole build again.
				if (s_arQueriesZOS == null) {
					s_arQueriesZOS = new QueryParms[] {
						new QueryParms(QueryInd.StorageGroups,
"SELECT SYSIBM.RTRIM(sg.name) as name, SYSIBM.RTRIM(sg.creator) as creator, SYSIBM.RTRIM(sg.vcatname) as vcatname, SYSIBM.RTRIM(v.volid) as volid\r\n" +
"  FROM sysibm.sysstogroup sg\r\n" +
"  INNER JOIN sysibm.sysvolumes v ON v.sgname = sg.name\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND sg.name <> 'SYSDEFLT'\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V8_1_1, CNSVersion.V9_1, 1),
						new QueryParms(QueryInd.StorageGroups,
"SELECT SYSIBM.RTRIM(sg.name) as name, SYSIBM.RTRIM(sg.creator) as creator, SYSIBM.RTRIM(sg.vcatname) as vcatname, SYSIBM.RTRIM(v.volid) as volid, sg.dataclas, sg.mgmtclas, sg.storclas \r\n" +
"  FROM sysibm.sysstogroup sg\r\n" +
"  INNER JOIN sysibm.sysvolumes v  ON v.sgname = sg.name\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND sg.name <> 'SYSDEFLT'\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.DatabaseSets,
"SELECT SYSIBM.RTRIM(d.name) as name, SYSIBM.RTRIM(d.creator) as creator, SYSIBM.RTRIM(d.stgroup) as stgroup, SYSIBM.RTRIM(d.bpool) as bpool,\r\n" +
"  SYSIBM.RTRIM(d.indexbp) as indexbp, d.type, SYSIBM.RTRIM(d.group_member) as group_member, d.encoding_scheme, \r\n" +
"  d.sbcs_ccsid, d.dbcs_ccsid, d.mixed_ccsid\r\n" +
"  FROM sysibm.sysdatabase d\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND d.stgroup <> ''\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V8_1_1, CNSVersion.V9_1, 1),
						new QueryParms(QueryInd.DatabaseSets,
"SELECT SYSIBM.RTRIM(d.name) as name, SYSIBM.RTRIM(d.creator) as creator, SYSIBM.RTRIM(d.stgroup) as stgroup, SYSIBM.RTRIM(d.bpool) as bpool,\r\n" +
"  SYSIBM.RTRIM(d.indexbp) as indexbp, d.type, SYSIBM.RTRIM(d.group_member) as group_member, d.encoding_scheme, \r\n" +
"  d.sbcs_ccsid, d.dbcs_ccsid, d.mixed_ccsid, d.implicit\r\n" +
"  FROM sysibm.sysdatabase d\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND d.stgroup <> ''\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.DatasetsTemplates, "SELECT * FROM QUEST.QCTEMPLATE_REPO200 FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V8_0, null, 1),
						new QueryParms(QueryInd.Tablespaces,
"SELECT\r\n" +
"--#>SchemaCompare\r\n" +
" DISTINCT \r\n" +
"--#<SchemaCompare\r\n" +
"  SYSIBM.RTRIM(ts.name) as name, SYSIBM.RTRIM(ts.dbname) as dbname, SYSIBM.RTRIM(ts.createdby) as createdby, ts.bpool, ts.lockrule, ts.pgsize,\r\n" +
"  ts.closerule, ts.segsize, ts.lockmax, ts.type, ts.encoding_scheme, ts.maxrows, ts.log, ts.eraserule, ts.dssize,\r\n" +
"  ts.sbcs_ccsid, ts.dbcs_ccsid, ts.mixed_ccsid, ts.status, ts.implicit, ts.partitions, ts.ntables\r\n" +
"  FROM sysibm.systablespace ts\r\n" +
"--#>Scripter\r\n" +
"  LEFT OUTER JOIN sysibm.systables t  ON  ts.partitions > 0 AND t.dbname = ts.dbname AND t.tsname = ts.name AND t.type in ('T','S','X')\r\n" +
"--#<Scripter\r\n" +
"--#>SchemaCompare\r\n" +
"  INNER JOIN SYSIBM.SYSTABLES T ON  t.dbname = ts.dbname AND t.tsname = ts.name AND t.type in ('T','S','X') AND t.creator = {0}\r\n" +
"--#<SchemaCompare\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V8_1_1, CNSVersion.V9_1, 1),
						new QueryParms(QueryInd.Tablespaces,
"SELECT\r\n" +
"--#>SchemaCompare\r\n" +
" DISTINCT \r\n" +
"--#<SchemaCompare\r\n" +
"  SYSIBM.RTRIM(ts.name) as name, SYSIBM.RTRIM(ts.dbname) as dbname, SYSIBM.RTRIM(ts.createdby) as createdby, ts.bpool, ts.lockrule, ts.pgsize,\r\n" +
"  ts.closerule, ts.segsize, ts.lockmax, ts.maxpartitions, ts.type, ts.encoding_scheme,\r\n" +
"  ts.maxrows, ts.log, ts.eraserule, ts.dssize, ts.sbcs_ccsid, ts.dbcs_ccsid, ts.mixed_ccsid, ts.status, ts.implicit, ts.partitions, ts.ntables\r\n" +
"--#>v10part\r\n" +
"  , MEMBER_CLUSTER\r\n" +
"--#<v10part\r\n" +
"  FROM sysibm.systablespace ts\r\n" +
"--#>Scripter\r\n" +
"  LEFT OUTER JOIN sysibm.systables t  ON  ts.partitions > 0 AND ts.type <> 'G' AND t.dbname = ts.dbname AND t.tsname = ts.name AND t.type in ('T','S','X')\r\n" +
"--#<Scripter\r\n" +
"--#>SchemaCompare\r\n" +
"  INNER JOIN SYSIBM.SYSTABLES T ON  t.dbname = ts.dbname AND t.tsname = ts.name AND t.type in ('T','S','X') AND t.creator = {0}\r\n" +
"--#<SchemaCompare\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_1, null, 1),
						new QueryParms(QueryInd.TablespaceParts,
"SELECT SYSIBM.RTRIM(tp.DBNAME) as dbname, SYSIBM.RTRIM(tp.TSNAME) as TSNAME, tp.PARTITION, tp.SPACE, tp.STORTYPE, tp.VCATNAME, tp.STORNAME, tp.PQTY, \r\n" +
"  tp.SECQTYI, tp.FREEPAGE, tp.PCTFREE, tp.GBPCACHE, tp.COMPRESS, tp.TRACKMOD     \r\n" +
"  FROM sysibm.systablepart tp\r\n" +
"  --#>Scripter\r\n" +
"  INNER JOIN sysibm.systablespace ts ON ts.name = tp.tsname AND ts.dbname = tp.dbname\r\n" +
"  LEFT OUTER JOIN sysibm.systables t ON  ts.partitions > 0 AND t.dbname = ts.dbname AND t.tsname = ts.name AND t.type in ('T','S','X')\r\n" +
"--#<Scripter\r\n" +
"--#>SchemaCompare\r\n" +
"  INNER JOIN SYSIBM.SYSTABLES T ON  t.dbname = tp.dbname AND t.tsname = tp.tsname AND t.type in ('T','S','X') AND t.creator = {0}\r\n" +
"--#<SchemaCompare\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY tp.logical_part\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.Plans,
"SELECT SYSIBM.RTRIM(p.name) AS name, SYSIBM.RTRIM(p.creator) as creator, p.binddate, p.validate, p.isolation,\r\n" +
"  p.valid, p.operative, p.bindtime, p.plsize, p.avgsize,  p.acquire, p.release, p.exreference, p.exstructure, p.excost,\r\n" +
"  p.explan, p.expredicate, SYSIBM.RTRIM(p.boundby) as boundby, SYSIBM.RTRIM(p.qualifier) as qualifier, p.cachesize,\r\n" +
"  p.plentries, p.deferprep, SYSIBM.RTRIM(p.currentserver) as currentserver, p.sysentries, p.degree,\r\n" +
"  p.sqlrules, p.disconnect, SYSIBM.RTRIM(p.group_member) as group_member, p.dynamicrules, p.reoptvar,\r\n" +
"  p.keepdynamic, p.pathschemas, p.dbprotocol, SYSIBM.RTRIM(p.opthint) as opthint, p.encoding_ccsid,\r\n" +
"  p.immedwrite, p.relbound, p.catencode,\r\n" +
"--#>v9part\r\n" +
"  p.rounding,\r\n" +
"--#<v9part\r\n" +
"  SYSIBM.RTRIM(p.remarks) as remarks\r\n" +
"  FROM sysibm.sysplan p\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR"),
						new QueryParms(QueryInd.PlansPkList,
"SELECT SYSIBM.RTRIM(pl.planname) AS planname, SYSIBM.RTRIM(pl.name) as name, \r\n" +
"  SYSIBM.RTRIM(pl.collid) as collid, SYSIBM.RTRIM(pl.location) as location\r\n" +
"  FROM sysibm.syspacklist pl\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY pl.seqno\r\n" +
"  FOR READ ONLY WITH UR"),
						new QueryParms(QueryInd.PlansDBRMs,
"SELECT SYSIBM.RTRIM(dbrm.plname) AS plname, SYSIBM.RTRIM(dbrm.name) as name, dbrm.pdsname\r\n" +
"  FROM sysibm.sysdbrm dbrm\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR"),
						new QueryParms(QueryInd.PlansEnvironments,
"SELECT SYSIBM.RTRIM(pls.name) AS name, CASE SYSIBM.RTRIM(pls.system) WHEN 'BATCH   ' then {1} WHEN 'CICS    ' then {2} WHEN 'DB2CALL ' then {3}\r\n" +
"  WHEN 'DLIBATCH' then {4} WHEN 'IMSBMP  ' then {5} WHEN 'IMSMPP  ' then {6} WHEN 'RRSAF   ' then {7} WHEN 'REMOTE  ' then {8} ELSE {0} END AS systemid,\r\n" +
"  pls.enable,  SYSIBM.RTRIM(pls.cname) as cname\r\n" +
"  FROM sysibm.sysplsystem pls\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new string[] {0.ToString(), 1.ToString(), 2.ToString(), 3.ToString(), 4.ToString(), 5.ToString(), 6.ToString(), 7.ToString(), 9.ToString()}),
						new QueryParms(QueryInd.Packages,
"SELECT SYSIBM.RTRIM(pk.location) as location,\t\tSYSIBM.RTRIM(pk.collid) as collid, SYSIBM.RTRIM(pk.name) AS name,\r\n" +
"  SYSIBM.RTRIM(pk.owner) as owner,  SYSIBM.RTRIM(pk.creator) as creator, SYSIBM.RTRIM(pk.qualifier) as qualifier, pk.pksize, pk.avgsize,\r\n" +
"  pk.sysentries, pk.valid, pk.operative, pk.validate, pk.isolation, pk.release, pk.explain, pk.quote, pk.comma, pk.hostlang, pk.charset, pk.mixed,\r\n" +
"  pk.dec31, pk.deferprep, pk.sqlerror, pk.remote, pk.version, pk.pdsname, pk.degree, SYSIBM.RTRIM(pk.group_member) as group_member, pk.dynamicrules, pk.reoptvar,\r\n" +
"  pk.deferprepare, pk.keepdynamic, pk.pathschemas, pk.type, pk.dbprotocol, pk.opthint, pk.encoding_ccsid, pk.immedwrite, pk.relbound, pk.catencode,\r\n" +
"--#>v9part\r\n" +
"  pk.rounding,\r\n" +
"--#<v9part\r\n" +
"  SYSIBM.RTRIM(pk.remarks) as remarks\r\n" +
"  FROM sysibm.syspackage pk\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR"),
						new QueryParms(QueryInd.PackagesEnvironments,
"SELECT SYSIBM.RTRIM(pks.location) as location, SYSIBM.RTRIM(pks.collid) as collid, SYSIBM.RTRIM(pks.name) AS name, pk.version,\r\n" +
"  CASE SYSIBM.RTRIM(pks.system) WHEN 'BATCH   ' then {1} WHEN 'CICS    ' then {2} WHEN 'DB2CALL ' then {3} WHEN 'DLIBATCH' then {4}\r\n" +
"  WHEN 'IMSBMP  ' then {5} WHEN 'IMSMPP  ' then {6} WHEN 'RRSAF   ' then {7} WHEN 'REMOTE  ' then {8}  ELSE {0} END AS systemid,\r\n" +
"  pks.enable, SYSIBM.RTRIM(pks.cname) as cname\r\n" +
"  FROM sysibm.syspksystem pks\r\n" +
"  INNER JOIN sysibm.syspackage pk ON  pk.location = pks.location AND pk.collid = pks.collid AND pk.name = pks.name\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new string[] {0.ToString(), 1.ToString(), 2.ToString(), 3.ToString(), 4.ToString(), 5.ToString(), 6.ToString(), 7.ToString(), 9.ToString()}),
						new QueryParms(QueryInd.Collections,
"SELECT DISTINCT collid\r\n" +
"  FROM\r\n" +
"  (\r\n" +
"  SELECT DISTINCT SYSIBM.RTRIM(collid) as collid FROM sysibm.syspackage\r\n" +
"  UNION ALL\r\n" +
"  SELECT DISTINCT SYSIBM.RTRIM(resa.name) AS collid FROM sysibm.sysresauth resa\r\n" +
"  WHERE resa.obtype = 'C'\r\n" +
"  UNION ALL\r\n" +
"  SELECT DISTINCT SYSIBM.RTRIM(collid) as collid FROM sysibm.sysroutines\r\n" +
"  WHERE collid <> ''\r\n" +
"  ) c\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR"),
						new QueryParms(QueryInd.Roles,
"SELECT SYSIBM.RTRIM(r.name) as name, REMARKS     \r\n" +
"  FROM sysibm.sysroles r\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY name\r\n" +
"  FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.TrustedContexts,
"SELECT SYSIBM.RTRIM(r.name) as name, SYSTEMAUTHID, DEFAULTROLE, OBJECTOWNERTYPE, ENABLED, DEFAULTSECURITYLABEL, ALLOWPUBLIC, AUTHENTICATEPUBLIC, REMARKS\r\n" +
"  FROM sysibm.syscontext r\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY name\r\n" +
"  FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.AttributesOfTrustedContexts,
"SELECT SYSIBM.RTRIM(c.name) as contextname, SYSIBM.RTRIM(a.name) as name, SYSIBM.RTRIM(a.value) as value\r\n" +
"  FROM SYSIBM.SYSCTXTTRUSTATTRS a\r\n" +
"  left join SYSIBM.SYSCONTEXT c on c.CONTEXTID = a.CONTEXTID\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.UsersOfTrustedContexts,
"SELECT SYSIBM.RTRIM(c.name) as contextname, SYSIBM.RTRIM(u.AUTHID) as authid, SYSIBM.RTRIM(u.ROLE) as role, u.AUTHENTICATE, SYSIBM.RTRIM(u.SECURITYLABEL) as SECURITYLABEL\r\n" +
"  FROM SYSIBM.SYSCONTEXTAUTHIDS u\r\n" +
"  left join SYSIBM.SYSCONTEXT c on c.CONTEXTID = u.CONTEXTID\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new string[] {}, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.Datatypes,
"\r\n" +
"--#>SchemaCompare\r\n" +
"  with sss (schema, name) as \r\n" +
"  (select typeschema as schema, typename as name from sysibm.syscolumns where tbcreator = {0}\r\n" +
"  union select typeschema as schema, typename as name from sysibm.sysparms where schema = {0})\r\n" +
"--#<SchemaCompare\r\n" +
"  SELECT SYSIBM.RTRIM(dt.schema) as schema, SYSIBM.RTRIM(dt.owner) as owner, SYSIBM.RTRIM(dt.name) as name, dt.metatype, dt.datatypeid,\r\n" +
"  dt.sourcetypeid, dt.length, dt.scale, dt.subtype, dt.encoding_scheme, dt.remarks\r\n" +
"  FROM sysibm.sysdatatypes dt\r\n" +
"  WHERE dt.metatype IN ('T', 'L')\r\n" +
"--#>SchemaCompare\r\n" +
"  and ((dt.schema, dt.name) in (select * from sss)\r\n" +
"  or dt.schema = {0})\r\n" +
"--#<SchemaCompare\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.Tables,
"SELECT SYSIBM.RTRIM(t.name) as name, SYSIBM.RTRIM(t.creator) as creator, t.type, SYSIBM.RTRIM(t.createdby) as createdby,\r\n" +
"  SYSIBM.RTRIM(t.dbname) as dbname, SYSIBM.RTRIM(t.tsname) as tsname, ts.implicit AS tsimplicit, ts.partitions AS tspartitions, ts.ntables AS tstables, ts.type AS tstype, ts.segsize,\r\n" +
"  ts.sbcs_ccsid AS space_sbcs_ccsid, ts.dbcs_ccsid AS space_dbcs_ccsid, ts.mixed_ccsid AS space_mixed_ccsid,\r\n" +
"  t.obid, SYSIBM.RTRIM(t.edproc) as edproc, SYSIBM.RTRIM(t.valproc) as valproc, t.clustertype, \r\n" +
"  t.remarks, t.status, t.label, t.auditing, SYSIBM.RTRIM(t.location) as location, SYSIBM.RTRIM(t.tbcreator) as tbcreator, SYSIBM.RTRIM(t.tbname) as tbname,\r\n" +
"  t.createdts, t.datacapture, t.encoding_scheme, t.tablestatus, t.relcreated, t.version, t.split_rows, t.security_label,\r\n" +
"  t.partkeycolnum, t.checkflag, SYSIBM.RTRIM(x.tbowner) AS auxowner, x.tbname AS auxname, x.colname AS auxcol, x.partition AS auxpart, v.enable\r\n" +
"  FROM sysibm.systables t\r\n" +
"  INNER JOIN sysibm.systablespace ts ON ts.name = t.tsname AND ts.dbname = t.dbname\r\n" +
"  LEFT OUTER JOIN sysibm.sysauxrels x ON  t.type = 'X' AND x.auxtbowner = t.creator AND x.auxtbname = t.name\r\n" +
"  LEFT OUTER JOIN sysibm.sysviews v ON t.name = v.name  AND t.creator = v.creator AND v.seqno = 1\r\n" +
"--LEFT OUTER JOIN sysibm.sysindexes i\r\n" +
"--\tON t.creator = i.tbcreator\r\n" +
"--\tAND t.name = i.tbname\r\n" +
"  WHERE t.type IN ('T','M','X','G')\r\n" +
"--#>ClauseExtension\r\n" +
"  AND t.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V8_1_1, CNSVersion.V9_1, 1),
						new QueryParms(QueryInd.Tables,
"SELECT SYSIBM.RTRIM(t.name) as name, SYSIBM.RTRIM(t.creator) as creator, t.type, SYSIBM.RTRIM(t.createdby) as createdby,\r\n" +
"  SYSIBM.RTRIM(t.dbname) as dbname, SYSIBM.RTRIM(t.tsname) as tsname, ts.implicit AS tsimplicit, db.implicit AS dbimplicit, \r\n" +
"  ts.partitions AS tspartitions, ts.ntables as tstables, ts.type AS tstype, ts.segsize, ts.sbcs_ccsid AS space_sbcs_ccsid, ts.dbcs_ccsid AS space_dbcs_ccsid,\r\n" +
"  ts.mixed_ccsid AS space_mixed_ccsid,  ts.dssize, t.obid, SYSIBM.RTRIM(t.edproc) as edproc, SYSIBM.RTRIM(t.valproc) as valproc, t.clustertype, \r\n" +
"  t.remarks, t.status, t.label, t.auditing, SYSIBM.RTRIM(t.location) as location, SYSIBM.RTRIM(t.tbcreator) as tbcreator, t.tbname,\r\n" +
"  t.createdts, t.datacapture, t.encoding_scheme, t.tablestatus, t.relcreated, t.version, t.split_rows, t.security_label,\r\n" +
"  t.partkeycolnum, t.append, t.checkflag,\r\n" +
"  SYSIBM.RTRIM(x.tbowner) AS auxowner, x.tbname AS auxname, x.colname AS auxcol, x.partition AS auxpart, v.enable\r\n" +
"  FROM sysibm.systables t\r\n" +
"  INNER JOIN sysibm.systablespace ts ON ts.name = t.tsname AND ts.dbname = t.dbname\r\n" +
"  INNER JOIN sysibm.sysdatabase db ON db.name = t.dbname\r\n" +
"  LEFT OUTER JOIN sysibm.sysauxrels x ON  t.type = 'X' AND x.auxtbowner = t.creator AND x.auxtbname = t.name\r\n" +
"  LEFT OUTER JOIN sysibm.sysviews v ON t.name = v.name  AND t.creator = v.creator AND v.seqno = 1\r\n" +
"  WHERE t.type IN ('T','M','X','G')\r\n" +
"--#>ClauseExtension\r\n" +
"  AND t.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_1, CNSVersion.V10_0, 1),
						new QueryParms(QueryInd.Tables,
"SELECT SYSIBM.RTRIM(t.name) as name, SYSIBM.RTRIM(t.creator) as creator, t.type, SYSIBM.RTRIM(t.createdby) as createdby,\r\n" +
"  SYSIBM.RTRIM(t.dbname) as dbname, SYSIBM.RTRIM(t.tsname) as tsname, ts.implicit AS tsimplicit, db.implicit AS dbimplicit, \r\n" +
"  ts.partitions AS tspartitions, ts.ntables as tstables, ts.type AS tstype, ts.segsize, ts.sbcs_ccsid AS space_sbcs_ccsid, ts.dbcs_ccsid AS space_dbcs_ccsid,\r\n" +
"  ts.mixed_ccsid AS space_mixed_ccsid,  ts.dssize, t.obid, SYSIBM.RTRIM(t.edproc) as edproc, SYSIBM.RTRIM(t.valproc) as valproc, t.clustertype, \r\n" +
"  t.remarks, t.status, t.label, t.auditing, SYSIBM.RTRIM(t.location) as location, SYSIBM.RTRIM(t.tbcreator) as tbcreator, t.tbname,\r\n" +
"  t.createdts, t.datacapture, t.encoding_scheme, t.tablestatus, t.relcreated, t.version, t.split_rows, t.security_label,\r\n" +
"  t.partkeycolnum, t.append, t.checkflag,\r\n" +
"  SYSIBM.RTRIM(x.tbowner) AS auxowner, x.tbname AS auxname, x.colname AS auxcol, x.partition AS auxpart, v.enable\r\n" +
"  , VERSIONING_SCHEMA, VERSIONING_TABLE, TS.LOG, TP.COMPRESS, sysibm.rtrim(ts.bpool)bpool, ts.member_cluster, tp.trackmod, ts.hashspace\r\n" +
"  FROM sysibm.systables t\r\n" +
"  INNER JOIN sysibm.systablespace ts ON ts.name = t.tsname AND ts.dbname = t.dbname\r\n" +
"  INNER JOIN sysibm.sysdatabase db ON db.name = t.dbname\r\n" +
"  LEFT OUTER JOIN sysibm.sysauxrels x ON  t.type = 'X' AND x.auxtbowner = t.creator AND x.auxtbname = t.name\r\n" +
"  LEFT OUTER JOIN sysibm.sysviews v ON t.name = v.name  AND t.creator = v.creator AND v.seqno = 1\r\n" +
"  LEFT OUTER JOIN SYSIBM.SYSTABLEPART TP ON T.PARTKEYCOLNUM = 0 AND T.TSNAME = TP.TSNAME AND T.DBNAME = TP.DBNAME\r\n" +
"  WHERE t.type IN ('T','M','X','G','H')\r\n" +
"--#>ClauseExtension\r\n" +
"  AND t.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V10_0, null, 1),
						new QueryParms(QueryInd.TablesParts,
"SELECT t.name, SYSIBM.RTRIM(t.creator) as creator, tp.logical_part, tp.limitkey\r\n" +
"--#>v10part\r\n" +
"  , hashspace\r\n" +
"--#<v10part\r\n" +
"  FROM sysibm.systables t \r\n" +
"  INNER JOIN sysibm.systablepart tp  ON  tp.tsname = t.tsname AND tp.dbname = t.dbname AND tp.ixname = ''\r\n" +
"  WHERE t.type IN ('T') AND t.partkeycolnum <> 0\r\n" +
"--#>ClauseExtension\r\n" +
"  AND t.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.TableSources,
"SELECT SYSIBM.RTRIM(t.creator) as creator, t.name, v.seqno, v.text, v.pathschemas, v.maintenance \r\n" +
"--#>v10part\r\n" +
"  , statement\r\n" +
"--#<v10part\r\n" +
"  FROM sysibm.systables t\r\n" +
"  INNER JOIN sysibm.sysviews v ON  t.creator = v.creator AND t.name = v.name \r\n" +
"  WHERE t.type = 'M'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND t.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY t.obid, v.seqno\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.Views,
"SELECT v.seqno, SYSIBM.RTRIM(v.creator) as creator, v.name, v.text, v.pathschemas, t.remarks,\r\n" +
"  SYSIBM.COALESCE(ta.screator,t.createdby) AS qualifier\r\n" +
"--#>v10part\r\n" +
", v.statement\r\n" +
"--#<v10part\r\n" +
"  FROM sysibm.systables t\r\n" +
"  INNER JOIN sysibm.sysviews v ON t.creator = v.creator and t.name = v.name\r\n" +
"  LEFT JOIN (select distinct screator, ttname, tcreator from sysibm.systabauth where grantor = screator) ta on t.creator = ta.tcreator and t.name = ta.ttname\r\n" +
"  WHERE v.type IN ('V')\r\n" +
"--#>ClauseExtension\r\n" +
"  AND v.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY creator, v.name, v.seqno\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.Aliases,
"\r\n" +
"WITH ALIASES(CREATOR, NAME, LOCATION, TBCREATOR, TBNAME, LABEL, REMARKS, CREATEDBY, TYPE)\r\n" +
"    AS (SELECT SYSIBM.RTRIM(CREATOR) AS CREATOR, NAME, SYSIBM.RTRIM(LOCATION) AS LOCATION, SYSIBM.RTRIM(TBCREATOR) AS TBCREATOR, \r\n" +
"        TBNAME, LABEL, REMARKS, SYSIBM.RTRIM(CREATEDBY) AS CREATEDBY, 'T' TYPE\r\n" +
"        FROM SYSIBM.SYSTABLES\r\n" +
"        WHERE TYPE = 'A')\r\n" +
"SELECT CREATOR, NAME, LOCATION, TBCREATOR, TBNAME, LABEL, REMARKS, CREATEDBY, TYPE\r\n" +
"FROM ALIASES\r\n" +
"WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND CREATOR = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.Synonyms,
"SELECT SYSIBM.RTRIM(s.creator) as creator, s.name, SYSIBM.RTRIM(s.tbcreator) as tbcreator, s.tbname, SYSIBM.RTRIM(s.createdby) as createdby\r\n" +
"  FROM sysibm.syssynonyms s\r\n" +
"  WHERE   1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND s.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.Sequences,
"SELECT SYSIBM.RTRIM(s.schema) as schema, s.name, SYSIBM.RTRIM(s.owner) as owner, char( s.increment,'.' ) AS increment,\r\n" +
"  char( s.start,'.' ) AS start,  char( s.maxvalue,'.' ) AS maxvalue, char( s.minvalue,'.' ) AS minvalue, s.cycle, s.cache, s.order,\r\n" +
"  s.datatypeid, s.sourcetypeid, s.maxassignedval, s.remarks, s.precision, s.restartwith,\r\n" +
"  SYSIBM.RTRIM(d.schema) AS typeschema, SYSIBM.RTRIM(d.name) AS typename,\r\n" +
"  CASE WHEN s.sourcetypeid = 0 THEN 1 ELSE 0 END AS typeissystem\t\r\n" +
"  FROM sysibm.syssequences s LEFT OUTER JOIN sysibm.sysdatatypes d ON  s.sourcetypeid <> 0 AND d.datatypeid = s.datatypeid\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND s.seqtype = 'S'\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND s.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.MasksPermissions,
"SELECT SYSIBM.RTRIM(SCHEMA) AS SCHEMA, NAME,\r\n" +
"  TBSCHEMA, TBNAME, TBCORRELATION, COLNAME, CONTROL_TYPE, ENABLE, REMARKS, RULETEXT  \r\n" +
"  FROM SYSIBM.SYSCONTROLS\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND SCHEMA = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V10_0, null, 1),
						new QueryParms(QueryInd.Routines,
"SELECT SYSIBM.RTRIM(r.schema) as schema, SYSIBM.RTRIM(r.owner) as owner, r.createdby, SYSIBM.RTRIM(r.name) as name, r.routinetype, \r\n" +
"  SYSIBM.RTRIM(r.specificname) as specificname, r.return_type, r.origin, r.function_type, r.parm_count,\r\n" +
"  --CASE WHEN r.language = '' THEN 'SQL' ELSE r.language END AS language,\r\n" +
"  SYSIBM.RTRIM(R.LANGUAGE) as language,\r\n" +
"  SYSIBM.RTRIM(r.collid) as collid, SYSIBM.RTRIM(r.sourceschema) as sourceschema, SYSIBM.RTRIM(r.sourcespecific) as sourcespecific, r.deterministic, r.external_action, r.null_call, r.cast_function,\r\n" +
"  r.scratchpad, r.scratchpad_length, r.final_call, r.parallel, r.parameter_style, r.fenced, r.sql_data_access,\r\n" +
"  r.dbinfo, r.stayresident, r.asutime, SYSIBM.RTRIM(r.wlm_environment) as wlm_environment, r.wlm_env_for_nested, r.program_type, r.external_security,\r\n" +
"  r.commit_on_return, r.result_sets, r.lobcolumns, r.result_cols, r.external_name, r.parm_signature, r.runopts,\r\n" +
"  r.remarks, r.java_signature, r.class, SYSIBM.RTRIM(r.jarschema) as jarschema, SYSIBM.RTRIM(r.jar_id) as jar_id, r.special_regs, r.max_failure, r.cardinality,\r\n" +
"  r.parameter_ccsid, sysibm.ccsid_encoding(r.parameter_ccsid) AS parameter_ccsid_decoded\r\n" +
"  FROM sysibm.sysroutines r\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND r.origin IN ('E','Q','U')    \r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND r.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V8_1_1, CNSVersion.V9_0, 1),
						new QueryParms(QueryInd.Routines,
"SELECT r.active, r.version, r.text, SYSIBM.RTRIM(r.schema) as schema, SYSIBM.RTRIM(r.owner) as owner, SYSIBM.RTRIM(r.createdby) as createdby, \r\n" +
"  SYSIBM.RTRIM(r.name) as name, r.routinetype, SYSIBM.RTRIM(r.specificname) as specificname, r.return_type, r.origin, r.function_type, r.parm_count,\r\n" +
"  CASE WHEN r.language = '' THEN 'SQL' ELSE SYSIBM.RTRIM(r.language) END AS language,\r\n" +
"  SYSIBM.RTRIM(r.collid) as collid, SYSIBM.RTRIM(r.sourceschema) as sourceschema, SYSIBM.RTRIM(r.sourcespecific) as sourcespecific, r.deterministic,\r\n" +
"  r.external_action, r.null_call, r.cast_function, r.scratchpad, r.scratchpad_length, r.final_call, r.parallel, r.parameter_style,\r\n" +
"  r.fenced, r.sql_data_access, r.dbinfo, r.stayresident, r.asutime, SYSIBM.RTRIM(r.wlm_environment) as wlm_environment, r.wlm_env_for_nested, r.program_type, r.external_security,\r\n" +
"  r.commit_on_return, r.result_sets, r.lobcolumns, r.result_cols, r.external_name, r.parm_signature, r.runopts,\r\n" +
"  r.remarks, r.java_signature, r.class, SYSIBM.RTRIM(r.jarschema) as jarschema, SYSIBM.RTRIM(r.jar_id) as jar_id, r.special_regs, r.max_failure, r.cardinality,\r\n" +
"  r.parameter_ccsid, sysibm.ccsid_encoding(r.parameter_ccsid) AS parameter_ccsid_decoded, r.parameter_varcharform, r.packagepath, r.debug_mode, r.ownertype\r\n" +
"--#>v10part\r\n" +
"  , r.secure\r\n" +
"--#<v10part\r\n" +
"  FROM sysibm.sysroutines r\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND r.origin IN ('E','Q','U','N')\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND r.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.RoutinePackage,
"SELECT p.collid, p.name, p.version, p.owner as packageowner, p.qualifier, p.deferprepare, p.deferprep, p.degree, p.dynamicrules, \r\n" +
"  SYSIBM.CCSID_ENCODING(p.encoding_ccsid) as encoding_ccsid, p.explain, p.immedwrite, p.isolation, p.keepdynamic, p.opthint, \r\n" +
"  p.pathschemas, p.release,p.reoptvar, p.validate, p.rounding\r\n" +
"  FROM sysibm.syspackage p\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND p.collid = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.RoutineSources, "SELECT * FROM (\r\n" +
"  SELECT cast('' as Varchar(8)) as version, cast(NULL as char) as text, r.routinetype, SYSIBM.RTRIM(r.schema) as schema,\r\n" +
"  SYSIBM.RTRIM(r.specificname) as specificname, v.pathschemas,\r\n" +
"  CASE WHEN r.routinetype = 'P' THEN rs.seqno ELSE v.seqno END AS seqno,\r\n" +
"  CASE WHEN r.routinetype = 'P' THEN rs.createstmt ELSE v.text END AS createstmt\r\n" +
"  FROM sysibm.sysroutines r\r\n" +
"  LEFT OUTER JOIN sysibm.sysroutines_src rs ON  rs.seqno <> 0 AND r.routinetype = 'P' AND rs.schema = r.schema AND rs.routinename = r.name\r\n" +
"  LEFT OUTER JOIN sysibm.sysviews v ON  r.routinetype = 'F' AND v.creator = r.schema AND v.name = r.specificname    \r\n" +
"  WHERE  r.origin IN ('E', 'Q') AND r.language IN ('','SQL') AND CASE WHEN r.routinetype = 'P' THEN rs.createstmt ELSE v.text END IS NOT NULL\r\n" +
"--#>ClauseExtension\r\n" +
"  AND r.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  )t\r\n" +
"  ORDER BY t.schema, t.specificname, t.seqno\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V8_1_1, CNSVersion.V9_0, 1),
						new QueryParms(QueryInd.RoutineSources, "SELECT * FROM (\r\n" +
"  SELECT r.version, r.text, r.routinetype, SYSIBM.RTRIM(r.schema) as schema, SYSIBM.RTRIM(r.specificname) as specificname, v.pathschemas,\r\n" +
"  CASE WHEN r.routinetype = 'P' THEN rs.seqno ELSE v.seqno END AS seqno,\r\n" +
"  CASE WHEN r.routinetype = 'P' THEN rs.createstmt ELSE v.text END AS createstmt\r\n" +
"  FROM sysibm.sysroutines r\r\n" +
"  LEFT OUTER JOIN sysibm.sysroutines_src rs ON  rs.seqno <> 0 AND r.routinetype = 'P' AND rs.schema = r.schema AND rs.routinename = r.name\r\n" +
"  LEFT OUTER JOIN sysibm.sysviews v ON  r.routinetype = 'F' AND v.creator = r.schema AND v.name = r.specificname    \r\n" +
"  WHERE  r.origin IN ('E', 'Q', 'N') AND r.language IN ('','SQL') \r\n" +
"  AND ((CASE WHEN r.routinetype = 'P' THEN rs.createstmt ELSE v.text END IS NOT NULL) OR (r.text IS NOT NULL))\t\r\n" +
"--#>ClauseExtension\r\n" +
"  AND r.schema = {0}    \r\n" +
"--#<ClauseExtension\r\n" +
"  ) t\r\n" +
"  ORDER BY t.schema, t.specificname, t.seqno\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.RoutineParams,
"SELECT SYSIBM.RTRIM(p.schema) as schema, SYSIBM.RTRIM(p.owner) as owner, SYSIBM.RTRIM(p.name) as name, SYSIBM.RTRIM(p.specificname) as specificname,\r\n" +
"  p.routinetype, p.cast_function, SYSIBM.RTRIM(p.parmname) as parmname, p.rowtype, p.ordinal, CASE WHEN p.sourcetypeid = 0 THEN 1 ELSE 0 END AS typeissystem,\r\n" +
"  CASE WHEN p.sourcetypeid = 0 THEN null ELSE SYSIBM.RTRIM(p.typeschema) END AS typeschema, CASE WHEN p.sourcetypeid = 0 THEN null ELSE SYSIBM.RTRIM(p.typename) END AS typename, \r\n" +
"  p.datatypeid, p.sourcetypeid, p.locator, p.table, p.table_colno, p.length, p.scale, p.subtype, p.ccsid, sysibm.ccsid_encoding(p.ccsid) AS ccsid_decoded,\r\n" +
"  p.cast_function_id, p.encoding_scheme\r\n" +
"  FROM sysibm.sysroutines r\r\n" +
"  LEFT OUTER JOIN sysibm.sysparms p ON  p.schema = r.schema AND p.specificname = r.specificname AND p.routinetype = r.routinetype   \r\n" +
"  WHERE 1=1 \r\n" +
"--#>SystemObjects\r\n" +
"  AND r.origin IN ('E','Q','U')\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\t\r\n" +
"  AND r.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY p.ordinal\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V8_1_1, CNSVersion.V9_1, 1),
						new QueryParms(QueryInd.RoutineParams,
"SELECT SYSIBM.RTRIM(p.schema) as schema, SYSIBM.RTRIM(p.owner) as owner, SYSIBM.RTRIM(p.name) as name, SYSIBM.RTRIM(p.specificname) as specificname,\r\n" +
"  p.version, p.routinetype, p.cast_function, SYSIBM.RTRIM(p.parmname) as parmname, p.rowtype, p.ordinal, CASE WHEN p.sourcetypeid = 0 THEN 1 ELSE 0 END AS typeissystem,\r\n" +
"  CASE WHEN p.sourcetypeid = 0 THEN null ELSE SYSIBM.RTRIM(p.typeschema) END AS typeschema, CASE WHEN p.sourcetypeid = 0 THEN null ELSE SYSIBM.RTRIM(p.typename) END AS typename, \r\n" +
"  p.datatypeid, p.sourcetypeid, p.locator, p.table, p.table_colno, p.length, p.scale, p.subtype, p.ccsid, sysibm.ccsid_encoding(p.ccsid) AS ccsid_decoded,\r\n" +
"  p.cast_function_id, p.encoding_scheme, r.active\r\n" +
"  FROM sysibm.sysroutines r\r\n" +
"  LEFT OUTER JOIN sysibm.sysparms p ON  p.schema = r.schema AND p.specificname = r.specificname AND p.routinetype = r.routinetype AND p.version = r.version\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND r.origin IN ('E','Q','U','N')\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\t\r\n" +
"  AND r.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY p.ordinal\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.Columns,
"\r\n" +
"SELECT c.name, SYSIBM.RTRIM(c.tbname)tbname, SYSIBM.RTRIM(c.tbcreator) AS tbcreator, c.colno, CASE WHEN c.length2 > 0 THEN c.length2 ELSE c.length END AS truelength,\r\n" +
"  c.length, c.scale, sysibm.smallint(CASE WHEN c.nulls = 'Y' THEN 1 ELSE 0 END) AS nulls, c.colcard, c.default, c.defaultvalue,\r\n" +
"  c.keyseq, c.foreignkey AS subtype, c.remarks, c.label, c.colstatus, c.length2, c.sourcetypeid, CASE WHEN c.sourcetypeid = 0 THEN 1 ELSE 0 END AS typeissystem,\r\n" +
"  CASE WHEN c.sourcetypeid = 0 THEN null ELSE SYSIBM.RTRIM(c.typeschema) END AS typeschema, CASE WHEN c.sourcetypeid = 0 THEN null ELSE c.typename END AS typename, \r\n" +
"  c.createdts, c.partkey_colseq, c.partkey_ordering, c.ccsid, c.hidden, SYSIBM.RTRIM(c.coltype) as coltype,  c.datatypeid,  \r\n" +
"  CASE WHEN t.type = 'V' THEN {1} ELSE {2} END AS parentsqltype,\r\n" +
"  char( s.increment,'.' ) AS increment, char( s.start,'.' ) AS start, char( s.maxvalue,'.' ) AS maxvalue, char( s.minvalue,'.' ) AS minvalue, s.cycle, s.cache, s.order\r\n" +
"--#>v10part\r\n" +
"  , c.period, c.GENERATED_ATTR, c.hashkey_colseq\r\n" +
"--#<v10part\r\n" +
"FROM sysibm.syscolumns c\r\n" +
"  INNER JOIN sysibm.systables t ON  t.creator = c.tbcreator AND t.name = c.tbname\r\n" +
"  LEFT OUTER JOIN sysibm.syssequencesdep sd ON  sd.dtype = 'I' AND sd.dcreator = t.creator AND sd.dname = t.name\r\n" +
"  LEFT OUTER JOIN sysibm.syssequences s ON  s.sequenceid = sd.bsequenceid \r\n\r\n" +
"WHERE   t.type IN ('T','A','X','M','G','V','H')\r\n" +
"  AND DEFAULT <> 'K'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND t.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY c.colno\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}", 41.ToString(), 40.ToString()}),
						new QueryParms(QueryInd.ColumnsFldProc,
"SELECT f.name, f.tbname, SYSIBM.RTRIM(f.tbcreator) as tbcreator, CASE WHEN t.type = 'V' THEN {1} ELSE {2} END AS parentsqltype,\r\n" +
"  SYSIBM.RTRIM(f.fldproc) AS fieldproc, f.parmlist AS fieldprocparmlist\r\n" +
"  FROM sysibm.sysfields f INNER JOIN sysibm.systables t ON  t.creator = f.tbcreator AND t.name = f.tbname\r\n" +
"  WHERE   t.type IN ('T','X','M','G','H')\r\n" +
"--#>ClauseExtension\r\n" +
"  AND t.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}", 41.ToString(), 40.ToString()}),
						new QueryParms(QueryInd.Indexes,
"", new[] { "{0}" }, null, null, 1),
						new QueryParms(QueryInd.IndexParts,
"", new[] { "{0}" }, null, null, 1),
						new QueryParms(QueryInd.IndexXMLPatternsZOS,
"SELECT SYSIBM.RTRIM(q.TBNAME) AS tbname ,q.COLNAME, r.KEYSEQ, SYSIBM.RTRIM(i.name) as name, SYSIBM.RTRIM(i.CREATOR) as creator, \r\n" +
"    r.LENGTH, r.IXNAME, r.DATATYPEID, r.DERIVED_FROM, r.ORDERING\r\n" +
"  FROM sysibm.syskeytargets r\r\n" +
"  INNER JOIN SYSIBM.SYSINDEXES i ON r.KEYSEQ = 1\r\n" +
"  INNER JOIN SYSIBM.SYSXMLRELS q ON q.TBNAME = i.TBNAME\r\n" +
"--#>ClauseExtension\r\n" +
"--#<ClauseExtension\r\n" +
"  AND r.IXNAME = i.NAME AND (i.IX_EXTENSION_TYPE = '' or i.IX_EXTENSION_TYPE = 'V') AND (i.UNIQUERULE <> 'X')\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_0, null, 1),
						new QueryParms(QueryInd.IndexedColumns,
"", new[] { "{0}" }, null, null, 1),
						new QueryParms(QueryInd.Keys,
"\r\n" +
"SELECT tc.constname, SYSIBM.RTRIM(tc.tbcreator) as tbcreator, tc.tbname, tc.type, SYSIBM.RTRIM(tc.ixowner) as ixowner, tc.ixname,\r\n" +
"  kcu.colname, kcu.colseq\r\n" +
"--#>v10part\r\n" +
"  ,kcu.period\r\n" +
"--#<v10part\r\n" +
"  FROM sysibm.systabconst tc\r\n" +
"  INNER JOIN sysibm.syskeycoluse kcu ON  kcu.tbcreator = tc.tbcreator AND kcu.tbname = tc.tbname AND kcu.constname = tc.constname\r\n" +
"  WHERE tc.type in ('P', 'U')\r\n" +
"--#>ClauseExtension\r\n" +
"  AND tc.tbcreator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY tc.tbcreator, tc.tbname, tc.constname, kcu.colseq\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.Triggers,
"SELECT SYSIBM.RTRIM(tr.name) as name, SYSIBM.RTRIM(tr.schema) as schema, tr.seqno, sysibm.nullif(SYSIBM.RTRIM(tr.owner),SYSIBM.RTRIM(tr.schema)) AS owner,\r\n" +
"  sysibm.nullif(SYSIBM.RTRIM(tr.createdby),SYSIBM.RTRIM(tr.schema)) AS createdby, sysibm.nullif(SYSIBM.RTRIM(tr.tbowner),SYSIBM.RTRIM(tr.schema)) AS tbowner,\r\n" +
"  tr.tbname, tr.trigtime, tr.trigevent, tr.granularity,\r\n" +
"    tr.text,\r\n" +
"--#>v10part\r\n" +
"    tr.statement, tr.secure, --used instead of text from version 10\r\n" +
"--#<v10part\r\n" +
"  tr.remarks, pk.pathschemas\r\n" +
"  FROM sysibm.systriggers tr\r\n" +
"  INNER JOIN sysibm.syspackage pk ON  pk.name = tr.name AND pk.collid = tr.schema AND pk.type = 'T'\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND tr.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY tr.seqno\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.Checks,
"SELECT SYSIBM.RTRIM(CH.TBOWNER) AS TBOWNER, SYSIBM.RTRIM(CH.TBNAME) AS TBNAME, CH.CHECKNAME, CH.CHECKCONDITION,\r\n" +
"  CASE WHEN CH2.PATHSCHEMAS  = '' THEN CURRENT PATH  ELSE CH2.PATHSCHEMAS END AS PATHSCHEMAS\r\n" + 
"--#>v10part\r\n" +
"  ,ch.period\r\n" +
"--#<v10part\r\n" +
"  FROM SYSIBM.SYSCHECKS CH\r\n" +
"  LEFT OUTER JOIN SYSIBM.SYSCHECKS2 CH2 ON  CH2.TBOWNER = CH.TBOWNER AND CH2.TBNAME = CH.TBNAME AND CH2.CHECKNAME = CH.CHECKNAME\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ch.tbowner = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.FKeys,
"SELECT SYSIBM.RTRIM(rl.creator) as creator, rl.tbname, SYSIBM.RTRIM(rl.relname) as relname, rl.reftbname, SYSIBM.RTRIM(rl.reftbcreator) as reftbcreator,\r\n" +
"  rl.deleterule, SYSIBM.RTRIM(rl.ixowner) as ixowner, rl.ixname, rl.enforced, rl.checkexistingdata\r\n" +
"  FROM sysibm.sysrels rl\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN (rl.creator, rl.reftbcreator)\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.FKeyColumns,
"SELECT SYSIBM.RTRIM(F.CREATOR) AS CREATOR, SYSIBM.RTRIM(F.TBNAME) AS TBNAME, SYSIBM.RTRIM(F.RELNAME) AS RELNAME, \r\n" +
"  SYSIBM.RTRIM(F.COLNAME) AS COLNAME, SYSIBM.RTRIM(I.TBCREATOR) AS REFTBCREATOR, SYSIBM.RTRIM(I.TBNAME) AS REFTBNAME, SYSIBM.RTRIM(K.COLNAME) REFCOLNAME\r\n" +
"  FROM SYSIBM.SYSRELS rl\r\n" +
"  JOIN SYSIBM.SYSINDEXES I ON I.UNIQUERULE = 'P' AND rl.REFTBNAME = I.TBNAME AND rl.REFTBCREATOR = I.TBCREATOR AND rl.IXOWNER = '' AND rl.IXNAME = ''\r\n" +
"  OR rl.IXOWNER = I.CREATOR AND rl.IXNAME = I.NAME\r\n" +
"  JOIN SYSIBM.SYSFOREIGNKEYS F ON F.CREATOR = rl.CREATOR AND F.TBNAME = rl.TBNAME AND F.RELNAME = rl.RELNAME\r\n" +
"  JOIN SYSIBM.SYSKEYS K ON K.IXNAME = I.NAME AND K.IXCREATOR = I.CREATOR AND K.COLSEQ = F.COLSEQ + 0\r\n" +
"  WHERE 1=1 \r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN (rl.creator, rl.reftbcreator)\r\n" +
"--#<ClauseExtension\r\n" +
"  ORDER BY rl.creator,rl.tbname,rl.relname,k.colseq \r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.UserAuth,
"SELECT SYSIBM.RTRIM(GRANTOR) as grantor, SYSIBM.RTRIM(GRANTEE) as grantee, GRANTEETYPE, BINDADDAUTH, BSDSAUTH, CREATEDBAAUTH, \r\n" +
"  CREATEDBCAUTH, CREATESGAUTH, DISPLAYAUTH, RECOVERAUTH, STOPALLAUTH, STOSPACEAUTH, SYSADMAUTH, SYSOPRAUTH, TRACEAUTH, MON1AUTH, MON2AUTH, CREATEALIASAUTH, \r\n" +
"  CREATETMTABAUTH, SYSCTRLAUTH, BINDAGENTAUTH, ARCHIVEAUTH\r\n" +
"  FROM sysibm.sysuserauth ua\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR"),
						new QueryParms(QueryInd.DBAuth,
"SELECT SYSIBM.RTRIM(DBA.NAME) as name, SYSIBM.RTRIM(DBA.GRANTOR) as grantor, SYSIBM.RTRIM(DBA.GRANTEE) as grantee, DBA.DBADMAUTH, DBA.CREATETABAUTH, DBA.CREATETSAUTH, \r\n" +
"  DBA.DBCTRLAUTH, DBA.DBMAINTAUTH, DBA.DISPLAYDBAUTH, DBA.DROPAUTH, DBA.IMAGCOPYAUTH, DBA.LOADAUTH, DBA.REORGAUTH, DBA.RECOVERDBAUTH, DBA.REPAIRAUTH, \r\n" +
"  DBA.STARTDBAUTH, DBA.STATSAUTH, DBA.STOPAUTH, CASE WHEN dba.grantor = dba.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"  FROM sysibm.sysdbauth dba\r\n" +
"  INNER JOIN sysibm.sysdatabase d ON d.name = dba.name\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = dba.grantor\r\n" +
"  WHERE d.stgroup <> ''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR"),
						new QueryParms(QueryInd.SchemaAuth,
"SELECT SYSIBM.RTRIM(sa.grantor) as grantor, SYSIBM.RTRIM(sa.grantee) as grantee, SYSIBM.RTRIM(sa.schemaname) as schemaname, sa.createinauth, sa.alterinauth, sa.dropinauth,\r\n" +
"  CASE WHEN sa.grantor = sa.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"  FROM sysibm.sysschemaauth sa\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = sa.grantor\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR"),
						new QueryParms(QueryInd.SequenceAuth,
"SELECT sa.grantor, sa.grantee, sa.schema, sa.name, sa.granteetype, sa.alterauth, sa.useauth, sa.collid,\r\n" +
"  CASE WHEN sa.grantor = sa.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"  FROM sysibm.syssequenceauth sa\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = sa.grantor\r\n" +
"  WHERE sa.granteetype = ''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND sa.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.TabAuth,
"SELECT * FROM (\r\n" +
"  SELECT SYSIBM.RTRIM(ta.grantor) as grantor, SYSIBM.RTRIM(ta.grantee) as grantee, ta.granteetype, SYSIBM.RTRIM(ta.dbname) as dbname, \r\n" +
"  SYSIBM.RTRIM(ta.tcreator) as tcreator, ta.ttname, SYSIBM.RTRIM(ta.collid) as collid, t.type,\r\n" +
"  ta.alterauth, ta.deleteauth, ta.indexauth, ta.insertauth, ta.selectauth, ta.triggerauth,\r\n" +
"  CASE WHEN ta.updatecols = '*' THEN ' ' ELSE ta.updateauth END AS updateauth,\r\n" +
"  CASE WHEN ta.refcols = '*' THEN ' ' ELSE ta.referencesauth END AS referencesauth, \r\n" +
"  CASE WHEN ta.grantor = ta.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ta.stname <> ta.ttname OR ta.screator <> ta.tcreator THEN 1 ELSE 0 END AS acquiredfromcreatestatement,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"  FROM sysibm.systabauth ta\r\n" +
"  INNER JOIN sysibm.systables t ON t.type <> 'G' AND t.creator = ta.tcreator AND t.name = ta.ttname\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = ta.grantor\r\n" +
"  WHERE ta.granteetype = ''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ta.tcreator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  ) t\r\n" +
"  WHERE  'Y' IN (t.alterauth, t.deleteauth, t.indexauth, t.insertauth, t.selectauth, t.triggerauth, t.updateauth, t.referencesauth)\r\n" +
"  OR 'G' IN (t.alterauth, t.deleteauth, t.indexauth, t.insertauth, t.selectauth, t.triggerauth, t.updateauth, t.referencesauth)\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.RoutineAuth,
"SELECT SYSIBM.RTRIM(ra.grantor) as grantor, SYSIBM.RTRIM(ra.grantee) as grantee, SYSIBM.RTRIM(ra.schema) as schema, SYSIBM.RTRIM(ra.specificname) as specificname, \r\n" +
"  ra.routinetype, ra.granteetype, ra.executeauth, SYSIBM.RTRIM(ra.collid) as collid,\r\n" +
"  CASE WHEN ra.grantor = ra.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"  FROM sysibm.sysroutineauth ra\r\n" +
"  INNER JOIN sysibm.sysroutines r ON r.specificname = ra.specificname AND r.schema = ra.schema\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = ra.grantor\r\n" +
"  WHERE ra.granteetype = ''\r\n" +
"--#>SystemObjects\r\n" +
"  AND r.origin IN ('E','Q','U','N')\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ra.schema = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.ResAuth,
"SELECT * FROM (\r\n" +
"  SELECT SYSIBM.RTRIM(resa.grantor) as grantor, SYSIBM.RTRIM(resa.grantee) as grantee, SYSIBM.RTRIM(resa.qualifier) as qualifier, \r\n" +
"  SYSIBM.RTRIM(resa.name) as name, case resa.obtype when 'S' then '!' when 'R' then '*' else resa.obtype end as obtype, resa.useauth,\r\n" +
"  CASE WHEN resa.obtype = 'C' AND resa.qualifier = 'PACKADM' THEN useauth ELSE ' ' END AS packadmauth, \r\n" +
"  CASE WHEN resa.obtype = 'C' AND resa.qualifier = ''        THEN useauth ELSE ' ' END AS createauth,\r\n" +
"  CASE WHEN resa.grantor = resa.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"--#>v9part\r\n" +
"  , resa.GRANTEETYPE\r\n" +
"--#<v9part\r\n" +
"  FROM sysibm.sysresauth resa\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = resa.grantor) resa\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND NOT (resa.obtype IN ('R','S') AND resa.name = 'SYSDEFLT')\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND resa.obtype IN ('D','J')\r\n" +
"  AND resa.qualifier = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.PlanAuth,
"\r\n" +
"  SELECT SYSIBM.RTRIM(pla.grantor) as grantor, SYSIBM.RTRIM(pla.grantee) as grantee, SYSIBM.RTRIM(pla.name) AS name, pla.granteetype, pla.bindauth, pla.executeauth,\r\n" +
"  CASE WHEN pla.grantor = pla.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"  FROM sysibm.sysplanauth pla\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = pla.grantor\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.PackageAuth,
"SELECT pk.version, SYSIBM.RTRIM(pka.grantor) as grantor, SYSIBM.RTRIM(pka.grantee) as grantee, SYSIBM.RTRIM(pka.location) as location, \r\n" +
"  SYSIBM.RTRIM(pka.collid) as collid, SYSIBM.RTRIM(pka.name) AS name, pka.granteetype, pka.bindauth, pka.copyauth, pka.executeauth,\r\n" +
"  CASE WHEN pka.grantor = pka.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"  FROM sysibm.syspackauth pka\r\n" +
"  INNER JOIN sysibm.syspackage pk ON  pk.location = pka.location AND pk.collid = pka.collid AND pk.name = pka.name\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = pka.grantor\r\n" +
"  WHERE pka.name IS NOT NULL\r\n" +
"--#>ClauseExtension\r\n" +
"  AND 1=0\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryParms(QueryInd.ColAuth,
"SELECT SYSIBM.RTRIM(ca.grantor) as grantor, SYSIBM.RTRIM(ca.grantee) as grantee, ca.granteetype, SYSIBM.RTRIM(ca.creator) as creator, \r\n" +
"  ca.tname, ca.colname, SYSIBM.RTRIM(ca.collid) as collid,\r\n" +
"  CASE WHEN ca.privilege = ' ' THEN ta.updateauth ELSE ' ' END AS updateauth,\r\n" +
"  CASE WHEN ca.privilege = 'R' THEN ta.referencesauth ELSE ' ' END AS referencesauth,\r\n" +
"  CASE WHEN ca.grantor = ca.grantee THEN 1 ELSE 0 END AS acquiredfromself,\r\n" +
"  CASE WHEN ta.stname <> ta.ttname OR ta.screator <> ta.tcreator THEN 1 ELSE 0 END AS acquiredfromcreatestatement,\r\n" +
"  CASE WHEN ua.sysadmauth <> '' OR ua.sysctrlauth <> '' THEN 1 ELSE 0 END AS grantorisroot\r\n" +
"  FROM sysibm.syscolauth ca\r\n" +
"  INNER JOIN sysibm.systabauth ta ON  ta.tcreator = ca.creator AND ta.ttname = ca.tname AND ta.timestamp = ca.timestamp\r\n" +
"--#>Scripter\r\n" +
"  INNER JOIN sysibm.systables t ON  t.creator = ca.creator AND t.name = ca.tname\r\n" +
"--#<Scripter\r\n" +
"  LEFT OUTER JOIN sysibm.sysuserauth ua ON ua.grantee = ca.grantor\r\n" +
"  WHERE ca.granteetype = ''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ca.creator = {0}\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }),
						new QueryReferenceParms(QueryInd.References_TrustedContext2Role_ZOS, 
							string.Format(
"SELECT\t'{0}' AS dtype, cast(NULL as char) AS dschema, dname, '{1}' AS btype, cast(NULL as char) AS bschema, bname,\r\n" +
"  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM (select c.name as dname, c.defaultrole as bname\r\n" +
"  from sysibm.syscontext c\r\n" +
"  union\r\n" +
"  select c.name as dname, u.role as bname\r\n" +
"  from sysibm.syscontext c\r\n" +
"  inner join SYSIBM.SYSCONTEXTAUTHIDS u on u.CONTEXTID = c.CONTEXTID) s\r\n" +
"  WHERE s.bname <> ''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", '@', 'L'), new[] { "{0}" }, CNSVersion.V9_0, null,
							new[] { "''", "''", "name", "'@'"},
							new[] { "''", "''", "bname", "'L'"},
							new SQLObject[] { SQLObject.Scp_TrustedContext }, new SQLObject[] { SQLObject.Role }
                    ),
						new QueryReferenceParms(QueryInd.References_Aliases,
"SELECT SYSIBM.RTRIM(t1.creator) AS dschema, t1.name AS dname, t1.type AS dtype, SYSIBM.RTRIM(t2.creator) AS bschema, t2.name AS bname, t2.type AS btype,\r\n" +
"  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.systables t1\r\n" +
"  INNER JOIN sysibm.systables t2 ON  t2.creator = t1.tbcreator AND t2.name = t1.tbname\r\n" +
"  WHERE t1.type = 'A' AND t1.creator NOT LIKE 'SYS%' AND t2.creator NOT LIKE 'SYS%'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} in ( t1.creator, t2.creator )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "t1.creator", "''", "t1.name", "t1.type" }, new[] { "t2.creator", "''", "t2.name", "t2.type" },
							new SQLObject[] { SQLObject.Synonym }, new SQLObject[] { SQLObject.Table, SQLObject.View, SQLObject.Ref_Dependencies, SQLObject.Synonym }, true), 
						new QueryReferenceParms(QueryInd.References_Synonyms2Tables_ZOS,
// In DB2/z synonyms cannot point to synonyms
"\r\n" +
"  SELECT SYSIBM.RTRIM(S.CREATOR) AS DSCHEMA, S.NAME AS DNAME, '~' AS DTYPE, SYSIBM.RTRIM(T.CREATOR) AS BSCHEMA, T.NAME AS BNAME, T.TYPE AS BTYPE,\r\n" +
"  SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"  FROM SYSIBM.SYSSYNONYMS S\r\n" +
"  INNER JOIN SYSIBM.SYSTABLES T ON  S.TBCREATOR = T.CREATOR AND S.TBNAME = T.NAME\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( S.CREATOR, T.CREATOR )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "S.CREATOR", "''", "S.NAME", "'~'" }, new[] { "T.CREATOR", "''", "T.NAME", "T.TYPE" },
							new SQLObject[] { SQLObject.Synonym_zOS }, new SQLObject[] { SQLObject.Table, SQLObject.View}), 
						new QueryReferenceParms(QueryInd.References_Routines2Types,
"SELECT SYSIBM.RTRIM(SCHEMA) AS DSCHEMA, SPECIFICNAME AS DNAME, ROUTINETYPE AS DTYPE, SYSIBM.RTRIM(TYPESCHEMA) AS BSCHEMA, TYPENAME AS BNAME, '^' AS BTYPE,\r\n" +
"  SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, NAME AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"  FROM SYSIBM.SYSPARMS\r\n" +
"  WHERE CAST_FUNCTION <> 'Y'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} in ( SCHEMA, TYPESCHEMA )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V8_0, CNSVersion.V9_0, new[] { "schema", "''", "specificname", "routinetype" }, new[] { "typeschema", "''", "typename", "'^'" },
							new SQLObject[] { SQLObject.Procedure, SQLObject.Function }, new SQLObject[] { SQLObject.Data_Type }), 
						new QueryReferenceParms(QueryInd.References_Routines2Types,
"SELECT SYSIBM.RTRIM(SCHEMA) AS DSCHEMA, SPECIFICNAME AS DNAME, ROUTINETYPE AS DTYPE, SYSIBM.RTRIM(TYPESCHEMA) AS BSCHEMA, TYPENAME AS BNAME, '^' AS BTYPE,\r\n" +
"  SMALLINT(0) AS MUTUAL, VERSION AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, NAME AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"  FROM SYSIBM.SYSPARMS\r\n" +
"  WHERE CAST_FUNCTION <> 'Y'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} in ( SCHEMA, TYPESCHEMA )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_0, null, 
							new[] { "schema", "version", "specificname", "routinetype" }, new[] { "typeschema", "''", "typename", "'^'" },
							new SQLObject[] { SQLObject.Procedure, SQLObject.Function }, new SQLObject[] { SQLObject.Data_Type }), 
						new QueryReferenceParms(QueryInd.References_Sequence2Type,
							string.Format(
"SELECT SYSIBM.RTRIM(s.schema) AS dschema, s.name AS dname, 'Q' AS dtype, SYSIBM.RTRIM(d.schema) AS bschema, SYSIBM.RTRIM(d.name) AS bname, '{1}' AS btype,\r\n" +
"  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.syssequences s\r\n" +
"  INNER JOIN sysibm.sysdatatypes d ON d.datatypeid = s.datatypeid\r\n" +
"  WHERE s.sourcetypeid <> 0\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( s.schema, d.schema )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", "{0}", '^'), new[] { "{0}" }, new[] { "s.schema", "''", "s.name", "'Q'" }, new[] { "d.schema", "''", "d.name", "'^'" },
							new SQLObject[] { SQLObject.SEQUENCE }, new SQLObject[] { SQLObject.Data_Type}), 
						new QueryReferenceParms(QueryInd.References_SYSSEQUENCESDEP_ZOS,
"SELECT sd.dschema, sd.dname, sd.dtype, SYSIBM.RTRIM(s.schema) AS bschema, s.name AS bname, 'Q' AS btype,\r\n" +
"  smallint(0) AS mutual, '' AS dver, '' AS bver, dr.parm_count AS dparcount, 0 AS bparcount, dr.name AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.syssequencesdep sd\r\n" +
"  INNER JOIN sysibm.syssequences s ON s.sequenceid = sd.bsequenceid\r\n" +
"  LEFT OUTER JOIN sysibm.sysroutines dr ON  sd.dtype = 'F' AND dr.schema = sd.dschema AND dr.specificname = sd.dname AND dr.routinetype = sd.dtype\r\n" +
"  WHERE s.seqtype = 'S'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} in ( sd.dschema, s.schema)\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "sd.dschema", "''", "sd.dname", "sd.dtype" }, new[] { "s.schema", "''", "s.name", "'Q'" },
							new SQLObject[] { SQLObject.Function, SQLObject.Refs_SysSequencesDep }, new SQLObject[] { SQLObject.SEQUENCE}), 
						new QueryReferenceParms(QueryInd.References_ColumnTypes,
							string.Format(
"SELECT DISTINCT SYSIBM.RTRIM(t.creator) AS dschema, t.name AS dname, t.type AS dtype, SYSIBM.RTRIM(c.typeschema) AS bschema, c.typename AS bname, '{1}' AS btype,\r\n" +
"  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.syscolumns c\r\n" +
"  INNER JOIN sysibm.systables t ON  c.tbname = t.name AND c.tbcreator = t.creator\r\n" +
"  WHERE c.datatypeid < 0\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( t.creator, c.typeschema )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", "{0}", '^'), new[] { "{0}" }, new[] { "t.creator", "''", "t.name", "t.type" }, new[] { "c.typeschema", "''", "c.typename", "'^'" },
							new SQLObject[] { SQLObject.Table, SQLObject.View, SQLObject.Ref_Dependencies }, new SQLObject[] { SQLObject.Data_Type}), 
						new QueryReferenceParms(QueryInd.References_SYSAUXRELS_ZOS,
"SELECT SYSIBM.RTRIM(ar.auxtbowner) AS dschema, ar.auxtbname AS dname, 'X' AS dtype, SYSIBM.RTRIM(ar.tbowner) AS bschema, ar.tbname AS bname, tb.type AS btype,\r\n" +
"  smallint(1) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.sysauxrels ar\r\n" +
"  INNER JOIN sysibm.systables tb ON  tb.name = ar.tbname AND tb.creator = ar.tbowner\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( ar.tbowner, ar.auxtbowner )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "ar.auxtbowner", "''", "ar.auxtbname", "'X'" }, new[] { "ar.tbowner", "''", "ar.tbname", "tb.type" },
							new SQLObject[] { SQLObject.Table}, new SQLObject[] { SQLObject.Table}, true),
						new QueryReferenceParms(QueryInd.References_Index2Table,
"SELECT SYSIBM.RTRIM(i.creator) AS dschema, SYSIBM.RTRIM(i.name) AS dname, 'I' AS dtype, SYSIBM.RTRIM(t.creator) AS bschema, SYSIBM.RTRIM(t.name) AS bname, t.type AS btype,\r\n" +
"  CASE WHEN i.uniquerule = 'P' OR i.uniquerule = 'C' OR i.uniquerule = 'R' OR i.uniquerule = 'G' OR i.indextype = 'P'\r\n" +
"  THEN smallint (0) WHEN i.INDEXTYPE = '2' AND t.partkeycolnum = 0 AND (SELECT count ( * )\r\n" +
"  FROM sysibm.sysindexpart ip\r\n" +
"  WHERE ip.ixcreator = i.creator AND ip.ixname = i.name AND ip.partition <> 0) > 0\r\n" +
"  THEN smallint (1) ELSE smallint (0) END\r\n" +
"  AS mutual, '' AS dver, '' AS bver,\r\n" +
"  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.sysindexes i\r\n" +
"  INNER JOIN sysibm.systables t ON  t.creator = i.tbcreator AND t.name = i.tbname\r\n" +
"  WHERE 1=1\r\n" +
"--#>SystemObjects\r\n" +
"  AND i.creator NOT LIKE 'SYS%' AND i.tbcreator NOT LIKE 'SYS%'\r\n" +
"--#<SystemObjects  \r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} in ( i.creator, t.creator )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "i.creator", "''", "i.name", "'I'" }, new[] { "t.creator", "''", "t.name", "t.type" },
							new SQLObject[] { SQLObject.Index }, new SQLObject[] { SQLObject.Table, SQLObject.Ref_Dependencies }, true), 
						new QueryReferenceParms(QueryInd.References_SYSVIEWDEP_ZOS,
"SELECT SYSIBM.RTRIM(vd.dcreator) AS dschema, vd.dname, vd.dtype, CASE WHEN vd.bschema = '' THEN SYSIBM.RTRIM(vd.bcreator)\r\n" +
"  ELSE SYSIBM.RTRIM(vd.bschema) END AS bschema, vd.bname, vd.btype, smallint(0) AS mutual, '' AS dver, '' AS bver,  \r\n" +
"  0 AS dparcount, r.parm_count AS bparcount, '' AS droutinename, r.name AS broutinename\r\n" +
"  FROM sysibm.sysviewdep vd\r\n" +
"  LEFT OUTER JOIN sysibm.sysroutines r ON  r.schema = vd.bschema AND r.specificname = vd.bname AND r.routinetype = vd.btype\r\n" +
"  WHERE 1=1 \r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} in ( vd.DCREATOR, vd.bschema, vd.bcreator)\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "vd.dcreator", "''", "vd.dname", "vd.dtype" }, new[] { "CASE WHEN vd.bschema = '' THEN vd.bcreator ELSE vd.bschema END", "''", "vd.bname", "vd.btype" },
							new[] { SQLObject.Table, SQLObject.Function, SQLObject.View}, new[] { SQLObject.View, SQLObject.Function, SQLObject.Table}), 
						new QueryReferenceParms(QueryInd.References_SYSPACKDEP_ZOS,
							string.Format(
"SELECT R.SCHEMA AS DSCHEMA, R.SPECIFICNAME AS DNAME, R.ROUTINETYPE AS DTYPE, '' AS DVER, R.PARM_COUNT AS DPARCOUNT, 0 AS BPARCOUNT,\r\n" +
"  R.NAME AS DROUTINENAME, '' AS BROUTINENAME,P.COLLID AS BSCHEMA, P.NAME AS BNAME, P.VERSION AS BVER, 'K' AS BTYPE, SMALLINT(0) AS MUTUAL\r\n" +
"  FROM SYSIBM.SYSROUTINES R\r\n" +
"  JOIN SYSIBM.SYSPACKAGE P ON R.EXTERNAL_NAME = P.NAME AND (R.COLLID = P.COLLID OR R.COLLID = '' AND P.COLLID = 'NULLID')\r\n" +
"  WHERE (R.LANGUAGE <> 'SQL' OR R.LANGUAGE is null)\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( R.SCHEMA, P.COLLID )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", "{0}"), new[] { "{0}" }, new[] { "R.SCHEMA", "", "R.SPECIFICNAME", "R.ROUTINETYPE"},new[] { "P.COLLID", "P.VERSION", "P.NAME", ""}, 
							new SQLObject[] { SQLObject.Procedure, SQLObject.Function }, new SQLObject[] { SQLObject.Package}, false), 
						new QueryReferenceParms(QueryInd.References_SYSPACKDEP_ZOS_Part2,
							string.Format(
"SELECT CASE WHEN PD.BTYPE='O' THEN 'P' WHEN PD.BTYPE='P' THEN 'R'WHEN PD.BTYPE='S' THEN '~' else PD.BTYPE END AS BTYPE,\r\n" +
"  PD.BQUALIFIER AS BSCHEMA, PD.BNAME AS BNAME, '' AS BVER, P.COLLID AS DSCHEMA, P.NAME AS DNAME, P.VERSION AS DVER, CASE WHEN PD.DTYPE = 'T' THEN 'B' ELSE 'K' END AS DTYPE,\r\n" +
"  r.parm_count AS bparcount, 0 AS dparcount, r.name AS broutinename, '' AS droutinename, SMALLINT(0) AS MUTUAL\r\n" +
"  FROM SYSIBM.SYSPACKDEP PD\r\n" +
"  JOIN SYSIBM.SYSPACKAGE P ON PD.DCOLLID = P.COLLID AND PD.DNAME = P.NAME AND PD.DCONTOKEN = P.CONTOKEN\r\n" +
"  left join sysibm.sysroutines r ON R.EXTERNAL_NAME = PD.DNAME AND PD.DTYPE IN ('', 'N') AND (R.COLLID = PD.DCOLLID OR R.COLLID = '' AND PD.DCOLLID = 'NULLID')\r\n" +
"--#>v9part\r\n" +
"  AND (PD.DTYPE <> 'N' OR R.CONTOKEN = PD.DCONTOKEN)\r\n" +
"--#<v9part\r\n" +
"  WHERE (R.LANGUAGE <> 'SQL' OR R.LANGUAGE is null)\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( P.COLLID, PD.BQUALIFIER )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", "{0}"), new[] { "{0}" }, new[] { "P.COLLID", "P.VERSION", "P.NAME", "CASE WHEN PD.DTYPE = 'T' THEN 'B' ELSE 'K' END" },
							new[] { "PD.BQUALIFIER", "", "PD.BNAME", "PD.BTYPE" },
							new SQLObject[] { SQLObject.Package, SQLObject.Trigger }, new SQLObject[] { SQLObject.Synonym, SQLObject.Function, SQLObject.Table, SQLObject.Procedure, SQLObject.Tablespace, SQLObject.SEQUENCE, SQLObject.Synonym_zOS, SQLObject.View}, false), 
						new QueryReferenceParms(QueryInd.References_SQLRoutines_ZOS,
							string.Format(
"SELECT CASE WHEN PD.BTYPE='O' THEN 'P' WHEN PD.BTYPE='P' THEN 'R'WHEN PD.BTYPE='S' THEN '~' else PD.BTYPE END AS BTYPE,\r\n" +
"  PD.BQUALIFIER AS BSCHEMA, PD.BNAME AS BNAME, '' AS BVER, R.SCHEMA AS DSCHEMA, R.NAME AS DNAME, '' AS DVER, R.ROUTINETYPE AS DTYPE,\r\n" +
"  R.PARM_COUNT AS BPARCOUNT, 0 AS DPARCOUNT, R.NAME AS BROUTINENAME, '' AS DROUTINENAME, SMALLINT(0) AS MUTUAL\r\n" +
"  FROM SYSIBM.SYSPACKDEP PD\r\n" +
"  JOIN SYSIBM.SYSPACKAGE P ON PD.DCOLLID=P.COLLID AND PD.DNAME = P.NAME AND PD.DCONTOKEN=P.CONTOKEN\r\n" +
"  join sysibm.sysroutines r ON R.EXTERNAL_NAME = PD.DNAME AND PD.DTYPE IN ('', 'N') AND (R.COLLID = PD.DCOLLID OR R.COLLID = '' AND PD.DCOLLID = 'NULLID')\r\n" +
"--#>v9part\r\n" +
"  AND (PD.DTYPE <> 'N' OR R.CONTOKEN = PD.DCONTOKEN)\r\n" +
"--#<v9part \r\n" +
"  WHERE R.LANGUAGE = 'SQL'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( R.SCHEMA, PD.BQUALIFIER )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", "{0}"), new[] { "{0}" }, new[] { "R.SCHEMA", "", "R.SPECIFICNAME", "R.ROUTINETYPE"},new[] { "PD.BQUALIFIER", "", "PD.BNAME", "PD.BTYPE" }, 
							new SQLObject[] { SQLObject.Procedure, SQLObject.Function }, new SQLObject[] { SQLObject.Synonym, SQLObject.Function, SQLObject.Table, SQLObject.Procedure, SQLObject.Tablespace, SQLObject.SEQUENCE, SQLObject.Synonym_zOS, SQLObject.View}, false), 
						new QueryReferenceParms(QueryInd.References_TRIGDEP_UDB,
"SELECT TBOWNER AS BSCHEMA,TBNAME AS BNAME, 'T' AS BTYPE, '' AS BVER, SCHEMA AS DSCHEMA, NAME AS DNAME, 'B' AS DTYPE, '' AS DVER,\r\n" +
"  0 AS bparcount, 0 AS dparcount, '' AS broutinename, '' AS droutinename, SMALLINT(0) AS MUTUAL \r\n" +
"  FROM SYSIBM.SYSTRIGGERS\r\n" +
"  WHERE 1=1\r\n" +
"  AND TRIGTIME != 'I'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( SCHEMA, TBOWNER )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "SCHEMA", "", "NAME", "'B'" }, new[] { "TBOWNER", "", "TBNAME", "'T'" }, 
							new SQLObject[] { SQLObject.Trigger }, new SQLObject[] { SQLObject.Table }, false), 
						new QueryReferenceParms(QueryInd.References_Trigger2View_ZOS,
"SELECT TBOWNER AS BSCHEMA,TBNAME AS BNAME, 'V' AS BTYPE, '' AS BVER, SCHEMA AS DSCHEMA, NAME AS DNAME, 'B' AS DTYPE, '' AS DVER,\r\n" +
"  0 AS bparcount, 0 AS dparcount, '' AS broutinename, '' AS droutinename, SMALLINT(0) AS MUTUAL \r\n" +
"  FROM SYSIBM.SYSTRIGGERS\r\n" +
"  WHERE 1=1\r\n" +
"  AND TRIGTIME = 'I'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( SCHEMA, TBOWNER )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "SCHEMA", "", "NAME", "'B'" }, new[] { "TBOWNER", "", "TBNAME", "'V'" }, 
							new SQLObject[] { SQLObject.Trigger }, new SQLObject[] { SQLObject.View }, false), 
						new QueryReferenceParms(QueryInd.References_SYSCONSTDEP_ZOS,
"SELECT DISTINCT SYSIBM.RTRIM(cd.dtbcreator) AS dschema, cd.dtbname AS dname, t.type AS dtype,\r\n" +
"  SYSIBM.RTRIM(cd.bschema) as bschema, CASE WHEN r.specificname IS NOT NULL THEN SYSIBM.RTRIM(r.specificname) ELSE cd.bname END AS bname,\r\n" +
"  cd.btype, smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, r.parm_count AS bparcount, CAST(NULL as char(1)) AS droutinename, r.name AS broutinename\r\n" +
"  FROM sysibm.sysconstdep cd\r\n" +
"  INNER JOIN sysibm.systables t ON  t.name = cd.dtbname AND t.creator = cd.dtbcreator\r\n" +
"  LEFT OUTER JOIN sysibm.sysroutines r ON  r.schema = cd.bschema AND r.name = cd.bname AND r.routinetype = cd.btype\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( cd.dtbcreator, cd.bschema )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, 
							new[] { "cd.dtbcreator", "''", "cd.dtbname", "t.type" }, new[] { "cd.bschema", "''", "CASE WHEN r.specificname IS NOT NULL THEN r.specificname ELSE cd.bname END", "cd.btype" }, 
							new[] { SQLObject.Table, SQLObject.Ref_Dependencies, SQLObject.Synonym, SQLObject.View }, new[] { SQLObject.Function, SQLObject.Procedure, SQLObject.TableCheck}), 
						new QueryReferenceParms(QueryInd.References_SourceFunctions_ZOS,
"SELECT SYSIBM.RTRIM(r.schema) AS dschema, SYSIBM.RTRIM(r.specificname) AS dname, r.routinetype AS dtype,\r\n" +
"  SYSIBM.RTRIM(src.schema) AS bschema, SYSIBM.RTRIM(src.specificname) AS bname, src.routinetype AS btype,\r\n" +
"  smallint(0) AS mutual, '' AS dver, '' AS bver, r.parm_count AS dparcount, src.parm_count AS bparcount, r.name AS droutinename, src.name AS broutinename\r\n" +
"  FROM sysibm.sysroutines r\r\n" +
"  INNER JOIN sysibm.sysroutines src ON src.schema = r.sourceschema AND src.specificname = r.sourcespecific\r\n" +
"  WHERE   r.origin IN ('U')\r\n" +
"  AND r.routinetype IN ('F')\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN (r.schema, src.schema)\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "r.schema", "''", "r.specificname", "r.routinetype" }, new[] { "src.schema", "''", "src.specificname", "src.routinetype"}, 
							new SQLObject[] { SQLObject.Function }, new SQLObject[] { SQLObject.Function }), 
						new QueryReferenceParms(QueryInd.References_Table2Space,
"SELECT t.type AS dtype, SYSIBM.RTRIM(t.creator) AS dschema, t.name AS dname, '*' AS btype, SYSIBM.RTRIM(t.dbname) AS bschema, SYSIBM.RTRIM(t.tsname) AS bname,\r\n" +
"  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.systables t\r\n" +
"  INNER JOIN sysibm.systablespace ts ON ts.name = t.tsname AND ts.dbname = t.dbname AND ((ts.partitions = 0 AND ts.type <> 'L') or (ts.type = 'G'))\r\n" +
"  WHERE t.type IN ('T','M','X','G','H')\r\n" +
"--#>SystemObjects\r\n" +
"  AND ts.name NOT LIKE 'SYS%'\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( t.creator = {0} )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "t.creator", "''", "t.name", "t.type" }, new[] { "t.dbname", "''", "t.tsname", "'*'" }, 
							new[] { SQLObject.Table }, new[] { SQLObject.Tablespace}, false), 
						new QueryReferenceParms(QueryInd.References_Table2SpaceMutual,
"SELECT t.type AS dtype, SYSIBM.RTRIM(t.creator) AS dschema, t.name AS dname, '*' AS btype, SYSIBM.RTRIM(t.dbname) AS bschema, SYSIBM.RTRIM(t.tsname) AS bname,\r\n" +
"  smallint(1) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.systables t\r\n" +
"  INNER JOIN sysibm.systablespace ts ON ts.name = t.tsname AND ts.dbname = t.dbname AND (ts.partitions > 0 OR ts.type = 'L')\r\n" +
"  WHERE t.type IN ('T','M','X','G','H')\r\n" +
"--#>SystemObjects\r\n" +
"  AND ts.name NOT LIKE 'SYS%' AND ts.implicit = 'N'\r\n" +
"--#<SystemObjects\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( t.creator = {0} )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, new[] { "t.creator", "''", "t.name", "t.type" }, new[] { "t.dbname", "''", "t.tsname", "'*'" }, 
							new[] { SQLObject.Table }, new[] { SQLObject.Tablespace}, true), 
						new QueryReferenceParms(QueryInd.References_TSpace2StorageGroup_ZOS,
							string.Format(
"SELECT '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename,\r\n" +
"  '{0}' AS dtype, SYSIBM.RTRIM(tp.dbname) AS dschema, SYSIBM.RTRIM(tp.tsname) AS dname, '{1}' AS btype, CAST(NULL as char(1)) AS bschema, tp.storname AS bname,\r\n" +
"  smallint(0) AS mutual\r\n" +
"  FROM sysibm.systablepart tp\r\n" +
"  WHERE tp.stortype = 'I' AND tp.storname <> 'SYSDEFLT'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", '*', '!'), new[] { "{0}" }, null, null, new[] { "tp.dbname", "''", "tp.tsname", "'*'" }, new[] { "''", "''", "tp.storname", "'!'" }, 
							new[] { SQLObject.Tablespace }, new[] { SQLObject.StorageGroup}), 
						new QueryReferenceParms(QueryInd.References_Indexes2StorageGroup_ZOS,
							string.Format(
"SELECT '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename,\r\n" +
"  'I' AS dtype, SYSIBM.RTRIM(ip.ixcreator) AS dschema, ip.ixname AS dname, '{0}' AS btype, CAST(NULL as char(1)) AS bschema, SYSIBM.RTRIM(ip.storname) AS bname,\r\n" +
"  smallint(0) AS mutual\r\n" +
"  FROM sysibm.sysindexpart ip\r\n" +
"  WHERE ip.stortype = 'I' AND ip.storname <> 'SYSDEFLT'\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", '!'), new[] { "{0}" }, null, null, new[] { "ip.ixcreator", "''", "ip.ixname", "'I'" }, new[] { "''", "''", "ip.storname", "'!'" }, 
							new[] { SQLObject.Index }, new[] { SQLObject.StorageGroup}), 
						new QueryReferenceParms(QueryInd.References_Database2StorageGroup_ZOS,
							string.Format(
"SELECT '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename,\r\n" +
"  '{1}' AS dtype, CAST(NULL as char(1)) AS dschema, SYSIBM.RTRIM(db.name) AS dname, '{0}' AS btype, CAST(NULL as char(1)) AS bschema, SYSIBM.RTRIM(db.stgroup) AS bname,\r\n" +
"  smallint(0) AS mutual\r\n" +
"  FROM sysibm.sysdatabase db\r\n" +
"  WHERE db.stgroup <> 'SYSDEFLT' and db.stgroup <> ''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", '!', 'D'), new[] { "{0}" }, null, null, new[] { "''", "''", "db.name", "'D'" }, new[] { "''", "''", "db.stgroup", "'!'" }, 
							new[] { SQLObject.Database }, new[] { SQLObject.StorageGroup}), 
						new QueryReferenceParms(QueryInd.References_DataBase2Tablespace_ZOS,
							string.Format(
"SELECT '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename,\r\n" +
"  '{0}' AS dtype, SYSIBM.RTRIM(tp.dbname) AS dschema, SYSIBM.RTRIM(tp.tsname) AS dname,\r\n" +
"  '{1}' AS btype, CAST(NULL as char(1)) AS bschema, SYSIBM.RTRIM(tp.dbname) AS bname,\r\n" +
"  smallint(0) AS mutual\r\n" +
"  FROM sysibm.systablepart tp\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", '*', 'D'), new[] { "{0}" }, null, null, new[] { "tp.dbname", "''", "tp.tsname", "'*'" }, new[] { "''", "''", "tp.dbname", "'D'" }, 
							new[] { SQLObject.Tablespace }, new[] { SQLObject.Database}), 
						new QueryReferenceParms(QueryInd.References_TSpace2Bufferpool,
							string.Format(
"SELECT '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename,\r\n" +
"  '{0}' AS dtype, SYSIBM.RTRIM(ts.dbname) AS dschema, SYSIBM.RTRIM(ts.name) AS dname, '{1}' AS btype, CAST(NULL as char(1)) AS bschema, SYSIBM.RTRIM(ts.bpool) AS bname,\r\n" +
"  smallint(0) AS mutual\r\n" +
"  FROM sysibm.systablespace ts\r\n" +
"  WHERE ts.bpool <> ''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", '*', 'E'), new[] { "{0}" }, null, null, new[] { "ts.dbname", "''", "ts.name", "'*'" }, new[] { "''", "''", "ts.bpool", "'E'" }, 
							new[] { SQLObject.Tablespace }, new[] { SQLObject.Bufferpool}), 
						new QueryReferenceParms(QueryInd.References_Index2Bufferpool,
							string.Format(
"SELECT '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename,\r\n" +
"  'I' AS dtype, SYSIBM.RTRIM(i.creator) AS dschema, SYSIBM.RTRIM(i.name) AS dname, '{0}' AS btype, CAST(NULL as char(1)) AS bschema, SYSIBM.RTRIM(i.bpool) AS bname,\r\n" +
"   smallint(0) AS mutual\r\n" +
"  FROM sysibm.sysindexes i\r\n" +
"  WHERE i.bpool<>''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", 'E'), new[] { "{0}" }, null, null, new[] { "i.creator", "''", "i.name", "'I'" }, new[] { "''", "''", "i.bpool", "'E'" }, 
							new[] { SQLObject.Index }, new[] { SQLObject.Bufferpool}), 
						new QueryReferenceParms(QueryInd.References_Database2Bufferpool,
							string.Format(
"SELECT '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename,\r\n" +
"  '{1}' AS dtype, CAST(NULL as char(1)) AS dschema, SYSIBM.RTRIM(db.name) AS dname, '{0}' AS btype, CAST(NULL as char(1)) AS bschema, SYSIBM.RTRIM(db.bpool) AS bname,\r\n" +
"  smallint(0) AS mutual\r\n" +
"  FROM sysibm.sysdatabase db\r\n" +
"  WHERE db.bpool<>''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", 'E', 'D'), new[] { "{0}" }, null, null, new[] { "''", "''", "db.name", "'D'" }, new[] { "''", "''", "db.bpool", "'E'" }, 
							new[] { SQLObject.Database }, new[] { SQLObject.Bufferpool}), 
						new QueryReferenceParms(QueryInd.References_Plan2All_ZOS,
							string.Format(
"SELECT T.*, '' AS dver, '' AS bver FROM (SELECT '{0}' AS dtype, CAST(NULL as char(1)) AS dschema, SYSIBM.RTRIM(pd.dname) as dname,\r\n" +
"  CASE pd.btype WHEN 'P' THEN '{1}' WHEN 'R' THEN '{1}' WHEN 'O' THEN 'P' WHEN 'S' THEN '{2}'\tELSE pd.btype END AS btype,\r\n" +
"  pd.bcreator AS bschema, pd.bname, smallint(0) AS mutual, 0 AS dparcount, br.parm_count AS bparcount, CAST(NULL as char(1)) AS droutinename, br.name AS broutinename\r\n" +
"  FROM sysibm.sysplandep pd\r\n" +
"  LEFT OUTER JOIN sysibm.sysroutines br ON  pd.btype = 'O' AND br.schema = pd.bcreator AND br.specificname = pd.bname\r\n" +
"--#>v9part\r\n" +
"  AND (br.origin <> 'N' OR br.active = 'Y')\r\n" +
"--#<v9part\r\n" +
"  ) T\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", '/', '*', '~'), new[] { "{0}" }, null, null, new[] { "dschema", "''", "dname", "dtype" }, new[] { "bschema", "''", "bname", "btype" }, 
							new[] { SQLObject.Plan }, new[] { SQLObject.Synonym, SQLObject.Table, SQLObject.Index, SQLObject.Procedure, SQLObject.Tablespace, SQLObject.SEQUENCE, SQLObject.Synonym_zOS, SQLObject.View, SQLObject.Function}), 
						new QueryReferenceParms(QueryInd.References_Collection2Package_ZOS,
							string.Format(
"SELECT DISTINCT 'K' AS dtype, SYSIBM.RTRIM(p.collid) AS dschema, SYSIBM.RTRIM(p.name) AS dname,\r\n" +
"  '" + "{0}" + "' AS btype, CAST(NULL as char(1)) AS bschema, SYSIBM.RTRIM(p.collid) as bname, smallint(0) AS mutual, p.version AS dver, '' AS bver,\r\n" +
"  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.syspackage p\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", ':'), new[] { "{0}" }, null, null, new[] { "p.collid", "''", "p.name", "'K'" }, new[] { "''", "''", "p.collid", "'" + ':' + "'" }, 
							new[] { SQLObject.Package }, new[] { SQLObject.Collection}), 
						new QueryReferenceParms(QueryInd.References_Collection2Routine_ZOS,
							string.Format(
"SELECT DISTINCT r.routinetype AS dtype, SYSIBM.RTRIM(r.schema) AS dschema, SYSIBM.RTRIM(r.specificname) AS dname,     \r\n" +
"  '" + "{0}" + "' AS btype, CAST(NULL as char(1)) AS bschema, SYSIBM.RTRIM(r.collid) as bname,    \r\n" +
"  smallint(0) AS mutual, '' AS dver, '' AS bver,\r\n" +
"  r.parm_count AS dparcount, 0 AS bparcount, r.name AS droutinename, CAST(NULL as char(1)) AS broutinename\r\n" +
"  FROM sysibm.sysroutines r\r\n" +
"  WHERE r.collid <> ''\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", ':'), new[] { "{0}" }, null, null, new[] { "r.schema", "''", "r.specificname", "r.routinetype" }, new[] { "''", "''", "r.collid", "'" + ':' + "'" }, 
							new[] { SQLObject.Function }, new[] { SQLObject.Collection}), 
						new QueryReferenceParms(QueryInd.References_MaskPermission2Tables,
"SELECT CASE CONTROL_TYPE WHEN 'R' THEN '&' ELSE '#' END AS DTYPE, SYSIBM.RTRIM(SCHEMA) AS DSCHEMA, SYSIBM.RTRIM(NAME) AS DNAME,\r\n" +
"  'T' AS BTYPE, SYSIBM.RTRIM(TBSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(TBNAME) AS BNAME,\r\n" +
"  SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER,\r\n" +
"  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"  FROM SYSIBM.SYSCONTROLS\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V10_0, null, 
							new[] { "SCHEMA", "''", "NAME", "CONTROL_TYPE" }, new[] { "TBSCHEMA", "''", "TBNAME", "'T'" }, 
							new[] { SQLObject.Column, SQLObject.Mask_Controls}, new[] { SQLObject.Table}), 
						new QueryReferenceParms(QueryInd.References_Constraint2Table,
"\r\n" +
"  SELECT CASE WHEN TYPE='P' THEN '3' WHEN TYPE='U' THEN '4' ELSE '0' END AS DTYPE,\r\n" +
"  SYSIBM.RTRIM(TBCREATOR) AS DSCHEMA, SYSIBM.RTRIM(CONSTNAME) AS DNAME,\r\n" +
"  'T' AS BTYPE, SYSIBM.RTRIM(TBCREATOR) AS BSCHEMA, SYSIBM.RTRIM(TBNAME) AS BNAME,\r\n" +
"  SMALLINT(0) AS MUTUAL, TBNAME AS DVER, '' AS BVER,\r\n" +
"  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"  FROM SYSIBM.SYSTABCONST\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, null, null,
							new[] { "TBCREATOR", "TBNAME", "CONSTNAME", "''" }, new[] { "TBCREATOR", "''", "TBNAME", "'T'" }, 
							new[] {SQLObject.Refs_ConstrDep_Check, SQLObject.Refs_ConstrDep_Constraint}, new[] { SQLObject.Table}), 
						new QueryReferenceParms(QueryInd.References_Constraint2Index,
"\r\n" +
"  SELECT CASE WHEN TYPE='P' THEN '3' WHEN TYPE='U' THEN '4' ELSE '0' END AS DTYPE,\r\n" +
"  SYSIBM.RTRIM(TBCREATOR) AS DSCHEMA, SYSIBM.RTRIM(CONSTNAME) AS DNAME,\r\n" +
"  'I' AS BTYPE, SYSIBM.RTRIM(IXOWNER) AS BSCHEMA, SYSIBM.RTRIM(IXNAME) AS BNAME,\r\n" +
"  SMALLINT(0) AS MUTUAL, TBNAME AS DVER, '' AS BVER,\r\n" +
"  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"  FROM SYSIBM.SYSTABCONST\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, null, null,
							new[] { "TBCREATOR", "TBNAME", "CONSTNAME", "''" }, new[] { "IXOWNER", "''", "IXNAME", "'I'" }, 
							new[] { SQLObject.Refs_ConstrDep_Check, SQLObject.Refs_ConstrDep_Constraint}, new[] { SQLObject.Index}), 
						new QueryReferenceParms(QueryInd.References_FK2Table,
"\r\n" +
"  SELECT '1' AS DTYPE, SYSIBM.RTRIM(CREATOR) AS DSCHEMA, SYSIBM.RTRIM(RELNAME) AS DNAME,\r\n" +
"  'T' AS BTYPE, SYSIBM.RTRIM(CREATOR) AS BSCHEMA, SYSIBM.RTRIM(TBNAME) AS BNAME,\r\n" +
"  SMALLINT(0) AS MUTUAL, TBNAME AS DVER, '' AS BVER,\r\n" +
"  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"  FROM SYSIBM.SYSRELS\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, null, null,
							new[] { "CREATOR", "TBNAME", "RELNAME", "''" }, new[] { "CREATOR", "''", "TBNAME", "'T'" }, 
							new[] { SQLObject.FK}, new[] { SQLObject.Table}), 
						new QueryReferenceParms(QueryInd.References_Check2Table,
"\r\n" +
"  SELECT '2' AS DTYPE, SYSIBM.RTRIM(TBOWNER) AS DSCHEMA, SYSIBM.RTRIM(CHECKNAME) AS DNAME,\r\n" +
"  'T' AS BTYPE, SYSIBM.RTRIM(TBOWNER) AS BSCHEMA, SYSIBM.RTRIM(TBNAME) AS BNAME,\r\n" +
"  SMALLINT(0) AS MUTUAL, TBNAME AS DVER, '' AS BVER,\r\n" +
"  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"  FROM SYSIBM.SYSCHECKS\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, null, null,
							new[] { "TBOWNER", "TBNAME", "CHECKNAME", "''" }, new[] { "TBOWNER", "''", "TBNAME", "'T'" }, 
							new[] { SQLObject.Check}, new[] { SQLObject.Table}), 
						new QueryReferenceParms(QueryInd.References_FK2PK,
"\r\n" +
"  SELECT '1' AS DTYPE, SYSIBM.RTRIM(FK.CREATOR) AS DSCHEMA, SYSIBM.RTRIM(FK.RELNAME) AS DNAME,\r\n" +
"  CASE WHEN PK.TYPE='P' THEN '3' WHEN PK.TYPE='U' THEN '4' ELSE '0' END AS BTYPE,\r\n" +
"  SYSIBM.RTRIM(PK.TBCREATOR) AS BSCHEMA, SYSIBM.RTRIM(PK.CONSTNAME) AS BNAME,\r\n" +
"  SMALLINT(0) AS MUTUAL, FK.TBNAME AS DVER, PK.TBNAME AS BVER,\r\n" +
"  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME\r\n" +
"FROM SYSIBM.SYSRELS FK\r\n" +
"JOIN SYSIBM.SYSTABCONST PK\r\n" +
"ON PK.IXNAME <> '' AND PK.IXOWNER = FK.IXOWNER AND PK.IXNAME = FK.IXNAME\r\n" +
"OR FK.IXOWNER = '' AND FK.IXNAME = '' AND FK.REFTBCREATOR = PK.TBCREATOR AND FK.REFTBNAME = PK.TBNAME AND PK.TYPE = 'P'\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND ( 1=0 )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, null, null,
							new[] { "FK.REFTBCREATOR", "FK.REFTBNAME", "FK.RELNAME", "''" }, new[] { "PK.TBCREATOR", "PK.TBNAME", "PK.CONSTNAME", "''" }, 
							new[] { SQLObject.FK}, new[] { 
						SQLObject.Refs_ConstrDep_Constraint, SQLObject.Refs_ConstrDep_Check}), 
						new QueryReferenceParms(QueryInd.References_SYSDEPENDENCIES,
"SELECT BSCHEMA, BNAME, BTYPE, '' AS BVER, DSCHEMA, DNAME,\r\n" +
"CASE WHEN DTYPE = 'X' THEN '&' WHEN DTYPE = 'Y' THEN '#' ELSE DTYPE END DTYPE, '' AS DVER,\r\n" +
"  0 AS bparcount, 0 AS dparcount, '' AS broutinename, '' AS droutinename, SMALLINT(0) AS MUTUAL \r\n" +
"  FROM SYSIBM.SYSDEPENDENCIES\r\n" +
"  WHERE 1=1\r\n" +
"--#>ClauseExtension\r\n" +
"  AND {0} IN ( BSCHEMA, DSCHEMA )\r\n" +
"--#<ClauseExtension\r\n" +
"  FOR READ ONLY WITH UR", new[] { "{0}" }, CNSVersion.V9_0, null,		
							new[] { "DSCHEMA", "", "DNAME", "DTYPE"}, new[] { "BSCHEMA", "", "BNAME", "BTYPE" }, 
							new[] { SQLObject.Function, SQLObject.Index, SQLObject.Column, SQLObject.Mask_Controls },
							new[] {	SQLObject.Synonym, SQLObject.Function, SQLObject.Table, SQLObject.SEQUENCE, SQLObject.Function, SQLObject.Synonym_zOS, SQLObject.View, SQLObject.Generic_Object})
					};
				}
				// Returns the cached array. On the first call it is the instance just assigned
				// above, and on every later call it is that same reference.
				return s_arQueriesZOS;
			}
		}
    }
}
