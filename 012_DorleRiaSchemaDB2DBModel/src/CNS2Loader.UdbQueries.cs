/*
 * Builds and keeps one static table of DB2 catalog queries for CNS2Loader. Each entry ties a
 * QueryInd value to SQL text and an array of format arguments, and most also give lower and upper
 * CNSVersion bounds and a trailing number. QueryReferenceParms entries also carry two four-part
 * expression sets for the dependent and base object, plus the SQLObject kinds allowed on each
 * side. Optional SQL sections sit between "--#>Name" and "--#<Name" marker lines. Most WHERE
 * clauses start with 1=1, so each optional section can begin with AND whether or not earlier
 * conditions exist.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;
using DorleRia.General.Sys;

namespace DorleRia.Schema.DB2.DBModel
{
	public sealed partial class CNS2Loader : CNSLoader
	{
		#region Queries
		/// <summary>
		/// Static property that returns the whole query table. The same QueryInd often appears more
		/// than once, with version bounds that meet. Threshold, for example, has three entries
		/// bounded (V9_5, V9_7), (V9_7, V10_0) and (V10_0, null); each later text adds columns the
		/// earlier one lacks, such as CHECKINTERVAL, VIOLATIONRECORDLOGGED, REMAPSERVICECLASSNAME
		/// and finally STATEMENTTEXT. Snap_Get_Tbsp_Part is split the same way: snap_get_tbsp_part
		/// up to V9_0, SYSIBMADM.SNAPTBSP_PART from V9_1 to V10_5, and MON_GET_TABLESPACE from
		/// V10_5 on. Entries keep the order in which they are written, so a new variant belongs
		/// next to its siblings.
		/// </summary>
		static QueryParms[] QueriesUDB
		{
			// The getter returns every entry whatever the server version; it checks none of the
			// CNSVersion bounds and opens no connection. It only produces descriptors, so choosing
			// among entries that share a QueryInd, and running their SQL, is left to whoever reads
			// the array. In a QueryReferenceParms entry, the expression arrays repeat the SELECT's
			// own expressions word for word; ColumnTypes, for example, lists "CASE WHEN
			// dt.metatype = 'T' THEN '^' ELSE dt.metatype END", which is what its formatted btype
			// column becomes. Editing one side alone leaves the two out of step.
			get
			{
				// A null field means the table has not been built yet. The getter assigns the
				// field once and never resets it, so every later call skips this block. Those
				// calls also skip the string.Format work done inside the initializer, such as
				// filling the '^', '*', 'E', 'C' and 'J' type markers into the reference queries.
				if (s_arQueriesUDB == null)
				{
					// One shared argument array whose single element is the text "{0}". Formatting
					// a query with it turns "{0}" back into "{0}", so the schema placeholder
					// survives for a later substitution. The string.Format calls below rely on the
					// same trick for their other markers. In References_Sequence2Type, the
					// arguments "{0}" and '^' turn "'{1}' AS btype" into "'^' AS btype", while
					// "se.seqschema = {0}" stays as written. Tables and Columns pass longer arrays
					// built the same way. In Tables, {1} to {4} become the integer values of
					// UDBTableKind Base, TYPED, View and Staging.
					string[] arClauseExtension = new string[] { "{0}" };
					// Named marker sections mark optional text. ClauseExtension holds the schema
					// filter, or "AND 1=0", which returns no rows for as long as it stays in the
					// text. SystemObjects and ExcludeSystemGrantors hold conditions that drop
					// catalog-owned objects and SYSIBM grants. v9part, v95part, v97part, v10part
					// and the v9only/v95only sections hold columns and joins that only some
					// catalog levels have. Every query ends in FOR READ ONLY (or FOR FETCH ONLY)
					// WITH UR. In DB2 this declares a read-only cursor at uncommitted-read
					// isolation, so the catalog rows read can include changes other sessions have
					// not committed.
					s_arQueriesUDB = new QueryParms[]
					{
						new QueryParms(QueryInd.Databases,
							@"SELECT PARTITION_NUMBER FROM TABLE(SNAPSHOT_SWITCHES(-2)) AS SELECT FOR READ ONLY WITH UR"
						, new string[0], null, CNSVersion.V9_1, 1) ,
						new QueryParms(QueryInd.Databases, 
							@"SELECT DBPARTITIONNUM as PARTITION_NUMBER FROM SYSCAT.DBPARTITIONGROUPDEF WHERE DBPGNAME = 'IBMDEFAULTGROUP'"
							, new string[0], CNSVersion.V9_1, null, 1) ,
						new QueryParms(QueryInd.DatabasesPaths,
							@"SELECT TYPE, PATH FROM SYSIBMADM.DBPATHS WHERE TYPE IN ('DB_STORAGE_PATH', 'DBPATH') FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_0, null, 1) ,
						new QueryParms(QueryInd.DatabasesPaths,
							@"SELECT 'DBPATH' as type, db_storage_path path FROM TABLE(SNAP_GET_STO_PATHS('',-2)) AS STO_PATHS
  FETCH FIRST 1 ROWS ONLY FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V8_2_2, CNSVersion.V9_0, 1) ,
						new QueryParms(QueryInd.DatabasesTS,
							@"SELECT TS.TBSPACE, TS.EXTENTSIZE, TS.PREFETCHSIZE, TS.OVERHEAD, TS.TRANSFERRATE, SN.FS_CACHING, SN.TBSP_USING_AUTO_STORAGE, SN.TBSP_AUTO_RESIZE_ENABLED,
  SNPART.TBSP_INITIAL_SIZE, SNPART.TBSP_INCREASE_SIZE, SNPART.TBSP_INCREASE_SIZE_PERCENT, SNPART.TBSP_MAX_SIZE
  FROM SYSCAT.TABLESPACES TS
  JOIN SYSIBMADM.SNAPTBSP SN
  ON TS.TBSPACE IN ('SYSCATSPACE','USERSPACE1','TEMPSPACE1') AND SN.TBSP_NAME = TS.TBSPACE
  JOIN SYSIBMADM.SNAPTBSP_PART SNPART
  ON SNPART.TBSP_NAME = TS.TBSPACE FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_0, null, 1) ,
						new QueryParms(QueryInd.DatabasesTS,
							@"SELECT TS.TBSPACE, TS.EXTENTSIZE, TS.PREFETCHSIZE, TS.OVERHEAD, TS.TRANSFERRATE,
  SN.FS_CACHING, SN.TBSP_USING_AUTO_STORAGE, SN.TBSP_AUTO_RESIZE_ENABLED,
  SNPART.TBSP_INITIAL_SIZE, SNPART.TBSP_INCREASE_SIZE, SNPART.TBSP_INCREASE_SIZE_PERCENT, SNPART.TBSP_MAX_SIZE
  FROM SYSCAT.TABLESPACES TS
  JOIN table(SNAP_GET_TBSP('',-2)) SN
  ON TS.TBSPACE IN ('SYSCATSPACE','USERSPACE1','TEMPSPACE1') AND SN.TBSP_NAME = TS.TBSPACE
  JOIN table(SNAP_GET_TBSP_PART('',-2)) SNPART
  ON SNPART.TBSP_NAME = TS.TBSPACE FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V8_2_2, CNSVersion.V9_0, 1) ,
						new QueryParms(QueryInd.DatabasesTSContainers,
							@"SELECT TBSP_NAME, CONTAINER_NAME, TOTAL_PAGES, container_type
  FROM SYSIBMADM.SNAPCONTAINER TSCONT
  WHERE TSCONT.TBSP_NAME IN ('SYSCATSPACE','USERSPACE1','TEMPSPACE1') 
  ORDER BY TSCONT.DBPARTITIONNUM, TSCONT.CONTAINER_ID FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_0, null, 1) ,
						new QueryParms(QueryInd.DatabasesTSContainers,
							@"SELECT TBSP_NAME, CONTAINER_NAME, TOTAL_PAGES,
  CASE WHEN CONTAINER_TYPE = 0 THEN 'PATH' WHEN CONTAINER_TYPE = 2 OR CONTAINER_TYPE = 6 THEN 'FILE' ELSE 'DISK' END AS CONTAINER_TYPE
  FROM TABLE(SNAP_GET_CONTAINER('',-2)) TSCONT
  WHERE TSCONT.TBSP_NAME IN ('SYSCATSPACE','USERSPACE1','TEMPSPACE1') FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V8_2_2, CNSVersion.V9_0, 1) ,
						new QueryParms(QueryInd.DBPartitionGroups,
							@"SELECT pg.dbpgname, pg.remarks, pgd.dbpartitionnum
  FROM syscat.dbpartitiongroups pg
  LEFT OUTER JOIN syscat.dbpartitiongroupdef pgd ON pgd.dbpgname = pg.dbpgname WHERE 1=1
--#>SystemObjects
  AND pg.definer <> 'SYSIBM'
--#<SystemObjects
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
 FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.Bufferpools,
							@"SELECT bp.bpname, bp.dbpgname, bp.npages, bp.pagesize, bp.estore, bp.numblockpages, bp.blocksize, bp.ngname
  FROM syscat.bufferpools bp WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.BufferpoolsDbPartitions,
							@"SELECT DISTINCT bp.bpname, bpdp.dbpartitionnum, bpdp.npages
  FROM syscat.bufferpooldbpartitions bpdp
  INNER JOIN syscat.bufferpools bp
  ON bp.bufferpoolid = bpdp.bufferpoolid WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.Tablespaces,
							@"SELECT SYSIBM.RTRIM(ts.tbspace) as tbspace,ts.tbspacetype,ts.datatype,ts.extentsize,ts.prefetchsize,ts.overhead,
  ts.transferrate,ts.pagesize,ts.dbpgname,
  ts.bufferpoolid,ts.drop_recovery,ts.ngname,ts.definer,ts.remarks,
--#>v10part
  ts.datatag, ts.sgname,
--#<v10part
  bp.bpname
  FROM syscat.tablespaces ts
  INNER JOIN syscat.bufferpools bp
  ON bp.bufferpoolid = ts.bufferpoolid
  AND (bp.dbpgname IS NULL OR bp.dbpgname = ts.dbpgname)
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.Exists_SNAP_GET_functions,
							@"VALUES ( CASE WHEN (SELECT COUNT(*) FROM syscat.routines
  WHERE routineschema = 'SYSPROC' AND specificname IN ('SNAP_GET_TBSP', 'SNAP_GET_TBSP_PART')) = 2 THEN 1 ELSE 0 END )
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V8_2_2, CNSVersion.V9_0, 0) ,
						new QueryParms(QueryInd.Spaces_DbPartitionNums,
							@"SELECT DISTINCT dbpgd.dbpartitionnum FROM syscat.tablespaces ts INNER JOIN syscat.dbpartitiongroupdef dbpgd
  ON dbpgd.dbpgname = ts.dbpgname 
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  FOR FETCH ONLY WITH UR"
							, new string[0], null, CNSVersion.V9_0, 0) ,
						new QueryParms(QueryInd.Snap_Get_Tbsp,
							@"SELECT sgt.tbsp_name, sgt.fs_caching, sgt.tbsp_using_auto_storage, sgt.tbsp_auto_resize_enabled
  FROM TABLE(snap_get_tbsp('',-2)) AS sgt
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V8_2_2, CNSVersion.V9_0, 1) ,
						new QueryParms(QueryInd.Snap_Get_Tbsp,
							@"SELECT sgt.tbsp_name, sgt.fs_caching, sgt.tbsp_using_auto_storage, sgt.tbsp_auto_resize_enabled
  FROM SYSIBMADM.SNAPTBSP sgt
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_1, null, 1) ,
						new QueryParms(QueryInd.Snap_Get_Tbsp_Part,
							@"SELECT sgtp.tbsp_name, sgtp.tbsp_num_containers, sgtp.dbpartitionnum,
  sgtp.tbsp_initial_size, sgtp.tbsp_max_size, sgtp.tbsp_increase_size, sgtp.tbsp_increase_size_percent
  FROM TABLE(snap_get_tbsp_part('',-2)) AS sgtp
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V8_2_2, CNSVersion.V9_0, 1) ,
						new QueryParms(QueryInd.Snap_Get_Tbsp_Part,
							@"SELECT sgtp.tbsp_name, sgtp.tbsp_num_containers, sgtp.dbpartitionnum,
  sgtp.tbsp_initial_size, sgtp.tbsp_max_size, sgtp.tbsp_increase_size, sgtp.tbsp_increase_size_percent
  FROM SYSIBMADM.SNAPTBSP_PART sgtp
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_1, CNSVersion.V10_5, 1) ,
						new QueryParms(QueryInd.Snap_Get_Tbsp_Part,
							@"SELECT sgtp.tbsp_name, sgtp.tbsp_num_containers, sgtp.dbpartitionnum,
  sgtp.tbsp_initial_size, sgtp.tbsp_max_size, sgtp.tbsp_increase_size, sgtp.tbsp_increase_size_percent
  FROM TABLE(MON_GET_TABLESPACE('',-2)) as sgtp
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V10_5, null, 1) ,
						new QueryParms(QueryInd.TablespaceParts,
							@"SELECT tablespace_name, container_name, container_type, total_pages, usable_pages, accessible, stripe_set, -1 AS partition
  FROM TABLE(snapshot_container('',-2)) AS sc
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V8_0, CNSVersion.V9_0, 1) ,
						new QueryParms(QueryInd.TablespaceParts,
							@"SELECT tbsp_name as tablespace_name, container_name, container_type, total_pages, usable_pages, accessible, stripe_set, -1 AS partition
  FROM SYSIBMADM.SNAPCONTAINER sc
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  ORDER BY SC.DBPARTITIONNUM, SC.CONTAINER_ID
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_0, null, 1) ,
						new QueryParms(QueryInd.Wrappers,
							@"SELECT w.wrapname, w.wraptype, w.wrapversion, w.library, w.remarks
  FROM syscat.wrappers w
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.RServers,
							@"SELECT s.wrapname, s.servername, s.servertype, s.serverversion, s.remarks
  FROM syscat.servers s
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.EventMonitors,
							@"SELECT em.evmonname, em.definer, em.target_type, em.target, em.maxfiles, em.maxfilesize, em.buffersize,
  em.io_mode, em.write_mode, em.autostart, em.dbpartitionnum, em.remarks, em.monscope, em.evmon_activates, em.nodenum
--#>v10part
  , EM.MEMBER
--#<v10part
  FROM syscat.eventmonitors em
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.Events,
							@"SELECT e.evmonname, e.type, e.filter
  FROM syscat.events e
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.EventTables,
							@"
SELECT et.evmonname, et.logical_group, sysibm.rtrim(et.tabschema)tabschema, et.tabname, et.pctdeactivate, t.tbspace
--#>v10part
  , TABOPTIONS
--#<v10part
  FROM syscat.eventtables et
  INNER JOIN syscat.tables t ON  t.tabschema = et.tabschema AND t.tabname = et.tabname
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.EventTableColumns,
							@"SELECT et.evmonname, et.logical_group, c.colname, case when c.typename='CLOB' then 0 else 1 end trunc
  FROM syscat.eventtables et 
  INNER JOIN syscat.columns c ON  c.tabschema = et.tabschema AND c.tabname = et.tabname
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], null, CNSVersion.V10_0, 1) ,
						new QueryParms(QueryInd.EventTableColumns,
							@"SELECT et.evmonname, et.logical_group, c.colname
  FROM syscat.eventtables et 
  INNER JOIN syscat.columns c ON  c.tabschema = et.tabschema AND c.tabname = et.tabname
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V10_0, null, 1) ,
						new QueryParms(QueryInd.TypeMappings,
							@"SELECT tm.*,
  CASE WHEN dt.metatype = 'S' THEN 1 ELSE 0 END AS typeissystem, dt.metatype AS localmetatype
  FROM syscat.typemappings tm
  INNER JOIN syscat.datatypes dt ON  dt.typeschema = tm.typeschema AND dt.typename = tm.typename
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.FunctionMappings,
							@"SELECT fm.function_mapping, fm.funcschema, r.routinemodulename, fm.funcname, fm.specificname, fm.wrapname, fm.servername,
  fm.servertype, fm.serverversion, fm.remarks
  FROM syscat.funcmappings fm
  LEFT OUTER JOIN syscat.routines r ON r.routineid = fm.funcid
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_7, null, 1) ,
						new QueryParms(QueryInd.FunctionMappings,
							@"SELECT fm.function_mapping, fm.funcschema, fm.funcname, fm.specificname, fm.wrapname, fm.servername,
  fm.servertype, fm.serverversion, fm.remarks
  FROM syscat.funcmappings fm
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], null, CNSVersion.V9_7, 1) ,
						new QueryParms(QueryInd.SecurityLabelComponents,
							@"SELECT slc.compname, slc.comptype, slc.create_time, slc.remarks
  FROM syscat.securitylabelcomponents slc
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", null, CNSVersion.V9_0, null, 1
							) ,
						new QueryParms(QueryInd.SecurityLabelComponentElements,
							@"SELECT SLC.COMPNAME, SLCE.ELEMENTVALUE, SLCE.PARENTELEMENTVALUE
  FROM SYSCAT.SECURITYLABELCOMPONENTELEMENTS SLCE
  INNER JOIN  SYSCAT.SECURITYLABELCOMPONENTS SLC ON SLC.COMPID = SLCE.COMPID
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  ORDER BY SLCE.ELEMENTVALUEENCODING DESC
  FOR READ ONLY WITH UR", null, CNSVersion.V9_0, null, 1
							) ,
						new QueryParms(QueryInd.SecurityPolicies,
							@"SELECT sp.secpolicyname, sp.notauthwriteseclabel, sp.create_time, sp.remarks
--#>v95part
, SP.GROUPAUTHS, SP.ROLEAUTHS
--#<v95part
  FROM syscat.securitypolicies sp
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", null, CNSVersion.V9_0, null, 1
							) ,
						new QueryParms(QueryInd.SecurityPolicyComponentRules,
							@"SELECT sp.secpolicyname, slc.compname
  FROM syscat.securitypolicies sp
  INNER JOIN syscat.securitypolicycomponentrules spcr ON spcr.secpolicyid = sp.secpolicyid
  INNER JOIN syscat.securitylabelcomponents slc ON slc.compid = spcr.compid
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  ORDER BY spcr.secpolicyid, spcr.ordinal
  FOR READ ONLY WITH UR", null, CNSVersion.V9_0, null, 1
							) ,
						new QueryParms(QueryInd.SecurityPoliciesDictionary,
							@"SELECT DISTINCT sp.secpolicyid,
  CASE WHEN spcr.ordinal = 1 THEN sp.secpolicyname ELSE '' END AS secpolicyname, slc.compname, spcr.ordinal
  FROM syscat.securitylabels sl
  INNER JOIN syscat.securitypolicies sp ON sp.secpolicyid = sl.secpolicyid
  INNER JOIN syscat.securitypolicycomponentrules spcr ON spcr.secpolicyid = sp.secpolicyid
  INNER JOIN syscat.securitylabelcomponents slc ON slc.compid = spcr.compid
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  ORDER BY sp.secpolicyid, spcr.ordinal 
  FOR READ ONLY WITH UR", null, CNSVersion.V9_0, null, 1
							) ,
						new QueryParms(QueryInd.SecurityLabels,
							@"SELECT sl.seclabelname, sp.secpolicyid, sp.secpolicyname, sl.create_time, sl.remarks,
  CASE sl.secpolicyid
  {0}	ELSE ''
  END AS seclabeltochar
  FROM syscat.securitylabels sl
  INNER JOIN syscat.securitypolicies sp ON sp.secpolicyid = sl.secpolicyid
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", null, CNSVersion.V9_0, null, 1
							) ,
						new QueryParms(QueryInd.AuditPolicies,
							@"SELECT SYSIBM.RTRIM(AP.AUDITPOLICYNAME) AS NAME, AUDITSTATUS, CONTEXTSTATUS, VALIDATESTATUS, CHECKINGSTATUS, SECMAINTSTATUS,
  OBJMAINTSTATUS, SYSADMINSTATUS, EXECUTESTATUS, EXECUTEWITHDATA, ERRORTYPE, REMARKS
  FROM SYSCAT.AUDITPOLICIES AP
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  ORDER BY NAME
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.Roles,
							@"SELECT SYSIBM.RTRIM(R.ROLENAME) AS NAME, REMARKS
  FROM SYSCAT.ROLES R
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  ORDER BY NAME
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.TrustedContexts,
							@"SELECT SYSIBM.RTRIM(C.CONTEXTNAME) AS NAME, SYSIBM.RTRIM(SYSTEMAUTHID) AS SYSTEMAUTHID, SYSIBM.RTRIM(DEFAULTCONTEXTROLE) AS DEFAULTROLE, ENABLED, REMARKS
  FROM SYSCAT.CONTEXTS C
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  ORDER BY NAME
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.AttributesOfTrustedContexts,
							@"SELECT SYSIBM.RTRIM(A.CONTEXTNAME) AS CONTEXTNAME, SYSIBM.RTRIM(A.ATTR_NAME) AS NAME, SYSIBM.RTRIM(A.ATTR_VALUE) AS VALUE,
  SYSIBM.RTRIM(A.ATTR_OPTIONS) AS OPTIONS
  FROM SYSCAT.CONTEXTATTRIBUTES A
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.UsersOfTrustedContexts,
							@"SELECT SYSIBM.RTRIM(TRUSTEDID) AS CONTEXTNAME, SYSIBM.RTRIM(U.SURROGATEAUTHID) AS NAME, SYSIBM.RTRIM(U.CONTEXTROLE) AS ROLE, U.AUTHENTICATE
  FROM SYSCAT.SURROGATEAUTHIDS U
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.HistogramTemplate,
							@"SELECT HT.TEMPLATENAME,HB.BINUPPERVALUE, HT.REMARKS  FROM SYSCAT.HISTOGRAMTEMPLATES HT
  INNER JOIN SYSCAT.HISTOGRAMTEMPLATEBINS HB 
  ON HT.TEMPLATEID = HB.TEMPLATEID AND HT.NUMBINS - 1 = HB.BINID
  WHERE HT.TEMPLATENAME NOT LIKE 'SYS%'
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.Threshold,
							@"SELECT T.THRESHOLDNAME, t.COLLECTACTDATA, T.COLLECTACTPARTITION, T.DOMAIN, T.ENABLED,
  T.ENFORCEMENT, T.EXECUTION, T.MAXVALUE, T.ORIGIN, T.QUEUESIZE, T.QUEUING, T.REMARKS,
  T.THRESHOLDPREDICATE,
  SC.SERVICECLASSNAME, SC.PARENTSERVICECLASSNAME, WA.ACTIONNAME, WL.WORKLOADNAME
  FROM SYSCAT.THRESHOLDS T 
  LEFT JOIN SYSCAT.SERVICECLASSES SC ON SC.SERVICECLASSID = T.DOMAINID
  LEFT JOIN SYSCAT.WORKACTIONS WA ON WA.ACTIONID = T.DOMAINID
  LEFT JOIN SYSCAT.WORKLOADS WL ON WL.WORKLOADID = T.DOMAINID
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, CNSVersion.V9_7, 1) ,
						new QueryParms(QueryInd.Threshold,
							@"SELECT T.THRESHOLDNAME, t.COLLECTACTDATA, T.COLLECTACTPARTITION, T.DOMAIN, T.ENABLED,
  T.ENFORCEMENT, T.EXECUTION, T.MAXVALUE, T.ORIGIN, T.QUEUESIZE, T.QUEUING, T.REMARKS,
  T.THRESHOLDPREDICATE, T.CHECKINTERVAL, T.VIOLATIONRECORDLOGGED,   
  RMSC.SERVICECLASSNAME AS REMAPSERVICECLASSNAME,
  SC.SERVICECLASSNAME, SC.PARENTSERVICECLASSNAME, WA.ACTIONNAME, WL.WORKLOADNAME
  FROM SYSCAT.THRESHOLDS T 
  LEFT JOIN SYSCAT.SERVICECLASSES RMSC ON RMSC.SERVICECLASSID = T.REMAPSCID
  LEFT JOIN SYSCAT.SERVICECLASSES SC ON SC.SERVICECLASSID = T.DOMAINID
  LEFT JOIN SYSCAT.WORKACTIONS WA ON WA.ACTIONID = T.DOMAINID
  LEFT JOIN SYSCAT.WORKLOADS WL ON WL.WORKLOADID = T.DOMAINID
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_7, CNSVersion.V10_0, 1) ,
						new QueryParms(QueryInd.Threshold,
							@"SELECT T.THRESHOLDNAME, T.COLLECTACTDATA, T.COLLECTACTPARTITION, T.DOMAIN, T.ENABLED,
  T.ENFORCEMENT, T.EXECUTION, T.MAXVALUE, T.ORIGIN, T.QUEUESIZE, T.QUEUING, T.REMARKS,
  T.THRESHOLDPREDICATE, T.CHECKINTERVAL, T.VIOLATIONRECORDLOGGED, 
  RMSC.SERVICECLASSNAME AS REMAPSERVICECLASSNAME, ST.TEXT AS STATEMENTTEXT, 
  SC.SERVICECLASSNAME, SC.PARENTSERVICECLASSNAME, WA.ACTIONNAME, WL.WORKLOADNAME
  FROM SYSCAT.THRESHOLDS T 
  LEFT JOIN SYSCAT.SERVICECLASSES RMSC ON RMSC.SERVICECLASSID = T.REMAPSCID
  LEFT JOIN SYSCAT.SERVICECLASSES SC ON SC.SERVICECLASSID = T.DOMAINID
  LEFT JOIN SYSCAT.WORKACTIONS WA ON WA.ACTIONID = T.DOMAINID
  LEFT JOIN SYSCAT.WORKLOADS WL ON WL.WORKLOADID = T.DOMAINID
  LEFT JOIN SYSCAT.STATEMENTTEXTS ST ON ST.TEXTID = T.DOMAINID
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V10_0, null, 1) ,
						new QueryParms(QueryInd.WorkClassSet,
							@"SELECT t.workclasssetname, t.remarks FROM syscat.workclasssets t
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.WorkClass,
							@"SELECT t.* FROM syscat.workclasses t
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  order by t.evaluationorder
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.WorkClassAttribute,
							@"SELECT t.* FROM syscat.WorkclassAttributes t
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V10_0, null, 1) ,
						new QueryParms(QueryInd.ServiceClass,
							@"SELECT * FROM(
  SELECT S.SERVICECLASSNAME, S.PARENTSERVICECLASSNAME, S.ENABLED, S.AGENTPRIORITY,
  S.PREFETCHPRIORITY, S.OUTBOUNDCORRELATOR, S.COLLECTAGGACTDATA, S.COLLECTAGGREQDATA, S.COLLECTACTDATA, S.COLLECTACTPARTITION, S.REMARKS,
  HT.TEMPLATENAME, HT.HISTOGRAMTYPE
  FROM SYSCAT.SERVICECLASSES S 
  LEFT JOIN SYSCAT.HISTOGRAMTEMPLATEUSE HT ON HT.OBJECTTYPE = 'b' AND S.SERVICECLASSID = HT.OBJECTID) AS S
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, CNSVersion.V9_7, 1) ,
						new QueryParms(QueryInd.ServiceClass,
							@"SELECT * FROM(
  SELECT S.SERVICECLASSNAME, S.PARENTSERVICECLASSNAME, S.ENABLED, S.AGENTPRIORITY,
  S.PREFETCHPRIORITY, S.OUTBOUNDCORRELATOR, S.COLLECTAGGACTDATA, S.COLLECTAGGREQDATA, S.COLLECTACTDATA, S.COLLECTACTPARTITION, S.REMARKS, S.BUFFERPOOLPRIORITY,
  S.COLLECTREQMETRICS, HT.TEMPLATENAME, HT.HISTOGRAMTYPE
  FROM SYSCAT.SERVICECLASSES S 
  LEFT JOIN SYSCAT.HISTOGRAMTEMPLATEUSE HT ON HT.OBJECTTYPE = 'b' AND S.SERVICECLASSID = HT.OBJECTID) AS S
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_7, null, 1) ,
						new QueryParms(QueryInd.WorkActionSets,
							@"SELECT SYSIBM.RTRIM(W.ACTIONSETNAME) AS NAME, SYSIBM.RTRIM(W.WORKCLASSSETNAME) AS WORKCLASSSETNAME, W.ENABLED, W.OBJECTTYPE, SYSIBM.RTRIM(W.OBJECTNAME) AS OBJECTNAME, REMARKS
  FROM SYSCAT.WORKACTIONSETS W
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.WorkAction,
							@"SELECT SYSIBM.RTRIM(W.ACTIONNAME) AS NAME, W.ACTIONSETNAME, W.ACTIONTYPE, W.WORKCLASSNAME, W.ENABLED, HT.TEMPLATENAME,
  HT.HISTOGRAMTYPE, T.THRESHOLDPREDICATE, T.MAXVALUE, T.QUEUESIZE, T.COLLECTACTDATA, T.EXECUTION, T.COLLECTACTPARTITION, S.SERVICECLASSNAME
  FROM SYSCAT.WORKACTIONS W
  LEFT JOIN SYSCAT.HISTOGRAMTEMPLATEUSE HT ON HT.OBJECTTYPE = 'k' AND W.ACTIONID = HT.OBJECTID
  LEFT JOIN SYSCAT.THRESHOLDS T ON W.ACTIONTYPE = 'T' AND W.REFOBJECTID = T.THRESHOLDID
  LEFT JOIN SYSCAT.SERVICECLASSES S ON (W.ACTIONTYPE = 'U' OR W.ACTIONTYPE = 'M') AND W.REFOBJECTID = S.SERVICECLASSID
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, CNSVersion.V9_7, 1) ,
						new QueryParms(QueryInd.WorkAction,
							@"SELECT SYSIBM.RTRIM(W.ACTIONNAME) AS NAME, W.ACTIONSETNAME, W.ACTIONTYPE, W.WORKCLASSNAME, W.ENABLED, HT.TEMPLATENAME,
  HT.HISTOGRAMTYPE, T.THRESHOLDPREDICATE, T.MAXVALUE, T.QUEUESIZE, T.COLLECTACTDATA, T.EXECUTION, T.COLLECTACTPARTITION, T.CHECKINTERVAL, S.SERVICECLASSNAME
  FROM SYSCAT.WORKACTIONS W
  LEFT JOIN SYSCAT.HISTOGRAMTEMPLATEUSE HT ON HT.OBJECTTYPE = 'k' AND W.ACTIONID = HT.OBJECTID
  LEFT JOIN SYSCAT.THRESHOLDS T ON W.ACTIONTYPE = 'T' AND W.REFOBJECTID = T.THRESHOLDID
  LEFT JOIN SYSCAT.SERVICECLASSES S ON (W.ACTIONTYPE = 'U' OR W.ACTIONTYPE = 'M') AND W.REFOBJECTID = S.SERVICECLASSID
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_7, null, 1) ,
						new QueryParms(QueryInd.Schemas,
							@"SELECT * FROM (
  SELECT s.schemaname, s.owner, s.remarks
--#>v10part
, t.datacapture
--#<v10part
  FROM syscat.schemata s
--#>v10part
LEFT JOIN SYSIBM.SYSSCHEMATA t ON s.schemaname = t.name
--#<v10part
  WHERE 1=1
--#>ClauseExtension
  AND s.schemaname = {0}
--#<ClauseExtension
  UNION
  SELECT 'SYSIBMADM' AS schemaname, 'SYSIBM' AS owner, '' AS remarks 
--#>v10part
  , 'N'
--#<v10part
FROM sysibm.sysdummy1
  ) s
  WHERE 1=1
--#>SystemObjects
  AND s.schemaname NOT LIKE 'SYS%'
--#<SystemObjects
--#>ClauseExtension
  AND s.schemaname = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, arClauseExtension) ,
						new QueryParms(QueryInd.WorkLoad,
							@"SELECT  wl.workloadname, wl.evaluationorder, wl.enabled,
  wl.allowaccess, 
  wl.serviceclassname, 
  wl.parentserviceclassname,
  wl.collectaggactdata, wl.collectactdata, wl.collectactpartition,
  wl.remarks
  FROM syscat.workloads wl
  WHERE wl.workloadname NOT LIKE 'SYS%'
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, null, CNSVersion.V9_5, CNSVersion.V9_7, 1) ,
						new QueryParms(QueryInd.WorkLoad,
							@"SELECT  wl.workloadname, wl.evaluationorder, wl.enabled,
  wl.allowaccess, 
  wl.serviceclassname, 
  wl.parentserviceclassname,
  wl.collectaggactdata, wl.collectactdata, wl.collectactpartition,
  wl.remarks, wl.collectuowdata, wl.lockwaitvalue, wl.collectlockwait, wl.collectdeadlock, wl.collectlocktimeout,
  wl.collectactmetrics,
  ht.templatename, ht.histogramtype
  FROM syscat.workloads wl
  LEFT JOIN SYSCAT.HISTOGRAMTEMPLATEUSE HT ON HT.OBJECTTYPE = 'w' AND wl.WORKLOADID = HT.OBJECTID
  WHERE wl.workloadname NOT LIKE 'SYS%'
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, null, CNSVersion.V9_7, null, 1) ,
						new QueryParms(QueryInd.WorkLoadConnectParams,
							@"SELECT  WLP.WORKLOADNAME, WLP.CONNATTRTYPE, SYSIBM.RTRIM(WLP.CONNATTRVALUE) CONNATTRVALUE
  FROM SYSCAT.WORKLOADCONNATTR WLP
  WHERE WLP.WORKLOADNAME NOT LIKE 'SYS%'
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, new string[0], CNSVersion.V9_5, null, 1) ,
						new QueryParms(QueryInd.StorageGroups,
							@"", new string[0], null, null, 1
							) ,
						new QueryParms(QueryInd.Variables,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.Datatypes,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.DatatypesAttrs,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.Aliases,
							@"WITH ALIASES (tabschema, tabname, base_tabschema, base_tabname, remarks, type, alias_type) as
  (SELECT SYSIBM.RTRIM(t.tabschema) AS tabschema, t.tabname, sysibm.nullif(SYSIBM.RTRIM(t.base_tabschema),t.tabschema) AS base_tabschema,
  t.base_tabname, t.remarks, 'T' as type, 'T' as alias_type
  FROM syscat.tables t
  WHERE t.type = 'A')
  SELECT tabschema, tabname, base_tabschema, base_tabname, remarks, type, alias_type FROM ALIASES
  WHERE 1=1
--#>ClauseExtension
  AND tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension,
							new CNSVersion(8,2), CNSVersion.V9_7, 1) ,
						new QueryParms(QueryInd.Aliases,
							@"WITH ALIASES (tabschema, tabname, base_tabschema, base_tabname, remarks, type, alias_type) as
  (SELECT SYSIBM.RTRIM(t.tabschema) AS tabschema, t.tabname, 
  sysibm.nullif(SYSIBM.RTRIM(t.base_tabschema), t.tabschema) AS base_tabschema,
  t.base_tabname, t.remarks, 'T' as type, 'T' as alias_type
  FROM syscat.tables t
  WHERE t.type = 'A'
  UNION ALL
  SELECT SYSIBM.RTRIM(m.moduleschema) as tabschema, m.modulename as tabname, 
  sysibm.nullif(SYSIBM.RTRIM(m.base_moduleschema), m.moduleschema) as base_tabschema, 
  m.base_modulename as base_tabname, m.remarks, 'M' as type, 'M' as alias_type
  from syscat.modules m
  WHERE m.moduletype = 'A'
  UNION ALL
  SELECT SYSIBM.RTRIM(s.seqschema) as tabschema, s.seqname as tabname, 
  sysibm.nullif(SYSIBM.RTRIM(s.base_seqschema), s.seqschema) as base_tabschema, 
  s.base_seqname as base_tabname, s.remarks, 'S' as type, 'S' as alias_type
  from syscat.sequences s
  WHERE s.seqtype = 'A')
  SELECT tabschema, tabname, base_tabschema, base_tabname, remarks, type, alias_type FROM ALIASES
  WHERE 1=1
--#>ClauseExtension
  AND tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							, CNSVersion.V9_7, null, 1) ,
						new QueryParms(QueryInd.Nicknames,
							@"SELECT t.tabschema, t.tabname, t.remarks 
  FROM syscat.tables t
  WHERE   t.type = 'N'
--#>ClauseExtension
  AND t.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							) ,
						new QueryParms(QueryInd.Tables,
							@"SELECT
  CASE t.type
  WHEN 'T' THEN CASE WHEN EXISTS ( SELECT 1 FROM syscat.tabdep td WHERE td.tabschema = t.tabschema AND td.tabname = t.tabname AND td.btype = 'S' )
  THEN {4} ELSE {1} END WHEN 'U' THEN {2}
  ELSE {3} END AS db2tabletype,
  t.*,
--#>v9part
  sp.secpolicyname,
--#<v9part
--#>v9only
  case hex(substr(st.packed_desc, 169, 1)) when '31' then 'Y' else 'N' end as NOT_LOGGED,
--#<v9only
--#>v95only
  case hex(substr(st.packed_desc, 286, 1)) when '31' then 'Y' else 'N' end as NOT_LOGGED,
--#<v95only
--#>v97part
  case hex(substr(st.packed_desc, 294, 1)) when '31' then 'Y' else 'N' end as NOT_LOGGED,
--#<v97part
  hi.super_schema, hi.super_name,	csh.tabschema AS hierarchy_schema, csh.tabname AS hierarchy_name
  FROM syscat.tables t
  LEFT OUTER JOIN syscat.hierarchies hi ON  hi.sub_schema = t.tabschema AND hi.sub_name = t.tabname  AND hi.metatype = t.type
  LEFT OUTER JOIN syscat.columns csh ON  csh.source_tabschema = t.tabschema AND csh.source_tabname = t.tabname AND csh.hidden = 'S'
  AND csh.colname = 'TYPE_ID'
--#>v9part
  LEFT OUTER JOIN syscat.securitypolicies sp ON sp.secpolicyid = t.secpolicyid
  LEFT OUTER JOIN sysibm.systables st on st.name = t.tabname and st.creator = t.tabschema
--#<v9part
  WHERE   t.type IN ('T', 'U', 'S')
--#>ClauseExtension
  AND t.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", new string[] { "{0}"
						, ((int)UDBTableKind.Base).ToString()
						, ((int)UDBTableKind.TYPED).ToString()
						, ((int)UDBTableKind.View).ToString()
						, ((int)UDBTableKind.Staging).ToString()}) ,
						new QueryParms(QueryInd.TablesPartExpressions,
							@"SELECT dpe.tabschema, dpe.tabname, dpe.datapartitionkeyseq, dpe.datapartitionexpression,
  sysibm.smallint(CASE WHEN dpe.nullsfirst = 'Y' THEN 1 ELSE 0 END) AS nullsfirst
  FROM syscat.datapartitionexpression dpe
  WHERE 1=1
--#>ClauseExtension
  AND dpe.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension, CNSVersion.V9_0, null, 1) ,
						new QueryParms(QueryInd.TablesParts,
							@"SELECT dp.tabschema, dp.tabname, dp.datapartitionname, dp.datapartitionid, dp.partitionobjectid, ts.tbspace, 
--#>v97part  
  its.tbspace AS index_tbspace,
--#<v97part
  ts_long.tbspace AS long_tbspace,
  dp.access_mode, dp.status, dp.seqno, dp.lowvalue, sysibm.smallint(CASE WHEN dp.lowinclusive = 'Y' THEN 1 ELSE 0 END) AS lowinclusive,
  dp.highvalue, sysibm.smallint(CASE WHEN dp.highinclusive = 'Y' THEN 1 ELSE 0 END) AS highinclusive
  FROM syscat.datapartitions dp
  INNER JOIN syscat.tablespaces ts
  ON ts.tbspaceid = dp.tbspaceid
--#>v97part
  INNER JOIN syscat.tablespaces its
  ON its.tbspaceid = dp.index_tbspaceid
--#<v97part
  LEFT OUTER JOIN syscat.tablespaces ts_long
  ON dp.long_tbspaceid <> dp.tbspaceid
  AND ts_long.tbspaceid = dp.long_tbspaceid
  WHERE EXISTS (SELECT 1 FROM syscat.datapartitionexpression dpe WHERE dpe.tabschema = dp.tabschema AND dpe.tabname = dp.tabname)      
--#>ClauseExtension
  AND dp.tabschema = {0}
--#<ClauseExtension
  ORDER BY dp.seqno
  FOR READ ONLY WITH UR", arClauseExtension, CNSVersion.V9_0, null, 1) ,
						new QueryParms(QueryInd.TableSources,
							@"SELECT t.tabschema, v.viewname, v.valid, v.qualifier, v.func_path, v.text
  FROM syscat.tables t
  INNER JOIN syscat.views v
  ON  t.tabschema = v.viewschema
  AND t.tabname = v.viewname 
  WHERE t.type IN ('S','T')
--#>ClauseExtension
  AND v.viewschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							, null, null, 2) ,
						new QueryParms(QueryInd.TablePeriods,
							@"
SELECT  t.type, sysibm.rtrim(p.tabschema)tabschema, p.tabname, p.periodname, p.begincolname, p.endcolname,
  sysibm.rtrim(HISTORYTABSCHEMA)HISTORYTABSCHEMA, HISTORYTABNAME
  FROM syscat.periods p
  INNER JOIN syscat.tables t
  ON  t.tabschema = p.tabschema and t.tabname = p.tabname
  WHERE 1=1
--#>ClauseExtension
  AND p.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							, CNSVersion.V10_0, null, 1) ,
						new QueryParms(QueryInd.Views,
							@"SELECT
  CASE WHEN t.type = 'V' THEN {1} ELSE {2} END AS db2viewtype,
  SYSIBM.RTRIM(v.viewschema) AS VIEWSCHEMA, SYSIBM.RTRIM(v.viewname) AS VIEWNAME, t.type, v.valid, v.qualifier, v.func_path, v.text,
  t.remarks, t.rowtypeschema, t.rowtypename, hi.super_schema, hi.super_name
  FROM syscat.tables t
  INNER JOIN syscat.views v ON  v.viewschema = t.tabschema AND v.viewname = t.tabname 
  LEFT OUTER JOIN syscat.hierarchies hi ON  hi.sub_schema = t.tabschema AND hi.sub_name = t.tabname  AND hi.metatype = t.type
  LEFT OUTER JOIN syscat.columns csh ON  csh.source_tabschema = t.tabschema AND csh.source_tabname = t.tabname AND csh.hidden = 'S' AND csh.colname = 'TYPE_ID'
  WHERE t.type IN ('V', 'W')
--#>ClauseExtension
  AND v.viewschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", new string[] { "{0}"
						, ((int)UDBViewKind.View).ToString()
						, ((int)UDBViewKind.Typed).ToString()}) ,
						new QueryParms(QueryInd.Routines,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.Methods,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ProcFederated,
							@"SELECT SYSIBM.RTRIM(r.routineschema) AS routineschema, r.routinename, r.specificname,
  r.option, r.setting
  FROM syscat.routineoptions r
  WHERE 1=1
--#>ClauseExtension
  AND r.routineschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							) ,
						new QueryParms(QueryInd.Packages,
							@"SELECT ps.*,(SELECT count(*) FROM syscat.routinedep WHERE btype = 'K' AND bschema = ps.pkgschema AND bname = ps.pkgname) AS refsbycount
  FROM syscat.packages ps
  WHERE 1=1
--#>ClauseExtension
  AND ps.pkgschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							) ,
						new QueryParms(QueryInd.Sequences,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.Modules,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ModuleConditions,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ModuleVariables,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ModuleDatatypes,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ModuleCursorTypes,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ModuleRowTypes,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ModuleRowTypeFields,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ModuleRoutines,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.ModuleRoutineParams,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.RoutineParams,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.MethodParams,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.Columns,
							@"
SELECT SYSIBM.RTRIM(cs.tabschema) AS tabschema, cs.tabname, SYSIBM.RTRIM(cs.colname)colname, cs.colno,
  CASE WHEN dt.metatype = 'S' THEN null ELSE SYSIBM.RTRIM(cs.typeschema) END AS typeschema,
  CASE WHEN dt.metatype = 'S' THEN null ELSE cs.typename END AS typename,
  cs.length, cs.scale, cs.inline_length, cs.default,
  sysibm.smallint(CASE WHEN cs.nulls = 'Y' THEN 1 ELSE 0 END) AS nulls,
  cs.codepage, cs.logged, cs.compact, cs.dl_features,
  sysibm.smallint(CASE WHEN cs.identity = 'Y' THEN 1 ELSE 0 END) AS identity,
  cs.generated, cs.text, cs.remarks, cs.compress,
  cs.partkeyseq, SYSIBM.RTRIM(cs.target_typeschema) AS target_typeschema, cs.target_typename, cs.special_props,
  SYSIBM.RTRIM(cs.scope_tabschema) scope_tabschema,
  cs.scope_tabname,
  CASE WHEN dt.metatype = 'S' THEN 1 ELSE 0 END AS typeissystem, dt.typeid, dt.sourcetypeid, dt.metatype,
  char( se.increment,'.' ) AS increment, char( se.start,'.' ) AS start,
  char( se.maxvalue,'.' ) AS maxvalue, char( se.minvalue,'.' ) AS minvalue,
  se.cycle, se.cache, se.seqid, se.order,
  CASE WHEN ts.type IN ('S', 'T', 'U') THEN {1} ELSE
  CASE WHEN ts.type IN ('V', 'W') THEN {2} ELSE
  CASE WHEN ts.type = 'N' THEN {3} ELSE {4} END END END AS parentsqltype,
  CASE WHEN ts.type IN ('U','W') AND cs.special_props LIKE 'Y%' THEN 1 ELSE 0 END AS oid,
  CASE WHEN cs.partkeyseq IS NULL THEN 1 ELSE 0 END AS isinherited,
--#>v9part
  cs.seclabelname,
--#<v9part
--#>v95part
  cs.HIDDEN, cs.ROWCHANGETIMESTAMP,
--#<v95part
  tdt.sourcetypeid AS targetsourceid,	tdt.length AS targetsourcelength, tdt.scale AS targetsourcescale,	tdt.codepage AS targetsourcecodepage
--#>v10part
  , cs.rowbegin, cs.rowend, cs.TRANSACTIONSTARTID
--#<v10part
FROM syscat.columns cs
INNER JOIN syscat.tables ts
  ON ts.tabschema = cs.tabschema AND ts.tabname = cs.tabname
INNER JOIN syscat.datatypes dt ON dt.typeschema = cs.typeschema AND dt.typename = cs.typename
LEFT OUTER JOIN syscat.colidentattributes id ON  id.tabschema = cs.tabschema AND id.tabname = cs.tabname  AND id.colname = cs.colname
LEFT OUTER JOIN sysibm.syssequences se ON  se.seqid = id.seqid
LEFT OUTER JOIN syscat.datatypes tdt ON  tdt.typeschema = cs.target_typeschema AND tdt.typename = cs.target_typename

WHERE ts.type IN ('T', 'U', 'S', 'V', 'W', 'N')
--#>ClauseExtension
  AND cs.tabschema = {0}
--#<ClauseExtension
  ORDER BY cs.tabschema, cs.tabname, cs.colno
FOR READ ONLY WITH UR", new string[] { "{0}"
						, ((int)SQLObject.LikeSqlTable).ToString()
						, ((int)SQLObject.LikeSqlView).ToString()
						, ((int)SQLObject.LikeNickname).ToString()
						, ((int)SQLObject.LikeUnknown).ToString()}, null, null, 3) ,
						new QueryParms(QueryInd.Dimensions,
							@"SELECT ce.tabschema, ce.tabname, ce.colname, ce.dimension, ce.colseq
  FROM syscat.coluse ce
--#>Scripter
  INNER JOIN syscat.tables t ON  t.tabschema = ce.tabschema AND t.tabname = ce.tabname
--#<Scripter
  WHERE ce.type = 'C'
--#>ClauseExtension
  AND ce.tabschema = {0}
--#<ClauseExtension
  ORDER BY ce.tabschema, ce.tabname, ce.dimension, ce.colseq
  FOR READ ONLY WITH UR", arClauseExtension
							) ,
						new QueryParms(QueryInd.Indexes,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.IndexedColumns,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.IndexXMLPatterns,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.Keys,
							@"SELECT CASE WHEN colseq=1 THEN SYSIBM.RTRIM(tc.tabschema) ELSE NULL END AS tabschema,
  CASE WHEN colseq=1 THEN tc.tabname ELSE NULL END AS tabname,
  CASE WHEN colseq=1 THEN tc.constname ELSE NULL END AS constname,
  CASE WHEN colseq=1 THEN tc.remarks ELSE NULL END AS remarks,
  tc.enforced, tc.checkexistingdata, tc.enablequeryopt,
  CAST ( CASE WHEN tc.type = 'P' THEN 1 ELSE 0 END AS Int ) AS isprimary,
  kc.colname,	kc.colseq,
  CASE WHEN colseq=1 THEN sysibm.nullif(SYSIBM.RTRIM(cd.bschema),tc.tabschema) ELSE NULL END AS indschema,
  CASE WHEN colseq=1 THEN cd.bname ELSE NULL END AS indname,
  T.TYPE TABTYPE
--#>v10part
  , tc.PERIODPOLICY
--#<v10part
  FROM syscat.tabconst tc
  INNER JOIN syscat.keycoluse kc ON  kc.tabschema = tc.tabschema AND kc.tabname = tc.tabname AND kc.constname = tc.constname
  INNER JOIN syscat.constdep cd ON  cd.tabschema = tc.tabschema AND cd.tabname = tc.tabname AND cd.constname = tc.constname	 AND cd.btype = 'I'
--#>SystemObjects
  INNER JOIN syscat.indexes is ON  is.indschema = cd.bschema  AND is.indname = cd.bname AND is.indextype <> 'RCT'
--#<SystemObjects
  INNER JOIN syscat.tables t ON  t.tabschema = tc.tabschema AND t.tabname = tc.tabname
  WHERE tc.type in ('P', 'U')
--#>ClauseExtension
  AND tc.tabschema = {0}
--#<ClauseExtension
  ORDER BY tc.tabschema, tc.tabname, tc.constname, kc.colseq
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.Checks,
							@"SELECT SYSIBM.RTRIM(ch.tabschema)TABSCHEMA, ch.constname, ch.tabname, sysibm.rtrim(ch.qualifier)qualifier, ch.type, ch.func_path, ch.text, ch.percentvalid,
  tc.remarks, tc.enforced, tc.checkexistingdata, tc.enablequeryopt, T.TYPE TABTYPE 
--#>v95part
, ch.ownertype
--#<v95part
  FROM syscat.checks ch
  INNER JOIN syscat.tabconst tc ON  tc.tabschema = ch.tabschema AND tc.tabname = ch.tabname AND tc.constname = ch.constname
  INNER JOIN syscat.tables t ON  t.tabschema = tc.tabschema AND t.tabname = tc.tabname
  WHERE 1=1
--#>SystemObjects
  AND ch.type not IN ('S', 'O')
--#<SystemObjects
--#>ClauseExtension
  AND ch.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.Checks_KeySeqs,
							@"SELECT t.tabschema, t.tabname, CASE WHEN length( ch.constname ) = 3 THEN 0 ELSE 1 END AS oflow, ch.text
  FROM syscat.tables t
  INNER JOIN syscat.checks ch ON  ch.tabschema = t.tabschema AND ch.tabname = t.tabname
  INNER JOIN syscat.indexes is ON  is.tabschema = t.tabschema AND is.tabname = t.tabname and is.indextype = 'RCT'
  WHERE 1=1
--#>SystemObjects
  AND ch.type = 'O' AND ch.constname LIKE 'RCT%' AND is.indextype = 'RCT'
--#<SystemObjects
--#>ClauseExtension
  AND t.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.FKeys,
							@"SELECT  rf.constname, SYSIBM.RTRIM(rf.tabschema) AS tabschema, rf.tabname, sysibm.nullif(SYSIBM.RTRIM(rf.reftabschema), rf.tabschema) AS reftabschema, 
  rf.reftabname, rf.deleterule, rf.updaterule, rf.fk_colnames, rf.pk_colnames, tc.remarks, tc.enforced, tc.checkexistingdata, tc.enablequeryopt, T.TYPE TABTYPE
--#>v10part
,tc.TRUSTED
--#<v10part
  FROM syscat.references rf
  INNER JOIN syscat.tabconst tc ON  tc.tabschema = rf.tabschema AND tc.tabname = rf.tabname AND tc.constname = rf.constname
  INNER JOIN syscat.tables t ON  t.tabschema = rf.tabschema AND t.tabname = rf.tabname
  WHERE 1=1
--#>ClauseExtension
  AND {0} IN (rf.tabschema, rf.reftabschema)
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.FKeyColumns,
							@"SELECT    rf.tabschema, rf.tabname, rf.constname, kcu.colname, kcu2.colname AS refcolname, rf.reftabschema, rf.reftabname
  FROM syscat.references rf
  INNER JOIN syscat.tabconst tc ON  tc.tabschema = rf.tabschema AND tc.tabname = rf.tabname AND tc.constname = rf.constname
  INNER JOIN syscat.keycoluse kcu ON kcu.tabschema = rf.tabschema AND kcu.tabname = rf.tabname AND kcu.constname = rf.constname
  INNER JOIN syscat.keycoluse kcu2 ON kcu2.tabschema = rf.reftabschema AND kcu2.tabname = rf.reftabname AND kcu2.constname = rf.refkeyname AND kcu2.colseq = kcu.colseq
  INNER JOIN syscat.tables t ON  t.tabschema = rf.tabschema AND t.tabname = rf.tabname
  WHERE 1=1
--#>ClauseExtension
  AND {0} IN (rf.tabschema, rf.reftabschema)
--#<ClauseExtension
  ORDER BY tabschema, tabname, constname, kcu.colseq
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.Triggers,
							@"SELECT tr.trigschema, tr.trigname, tr.definer, sysibm.rtrim(tr.tabschema)tabschema, tr.tabname, tr.trigtime, tr.trigevent,
  tr.granularity, tr.valid, tr.qualifier, tr.func_path, tr.text, tr.remarks
--#>v10part
 ,tr.secure
--#<v10part

  FROM syscat.triggers tr
  WHERE 1=1
--#>ClauseExtension
  AND tr.trigschema = {0}
--#<ClauseExtension
  ORDER BY tr.create_time
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.IndexExtensions,
							@"SELECT SYSIBM.RTRIM(ie.ieschema) AS ieschema, ie.iename, sysibm.nullif(SYSIBM.RTRIM(ie.keygenfuncschema), ie.ieschema) AS keygenfuncschema,
  ie.keygenspecificname, ie.text, ie.definer, ie.remarks 
  FROM syscat.indexextensions ie
  WHERE 1=1
--#>ClauseExtension
  AND ie.ieschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.Transforms,
							@"SELECT SYSIBM.RTRIM(tra.typeschema) AS typeschema, tra.typename, tra.groupname, sysibm.nullif(SYSIBM.RTRIM(tra.funcschema),tra.typeschema) AS funcschema,
  tra.funcname, tra.specificname, tra.transformtype, tra.format, tra.maxlength, tra.origin, tra.remarks, r.routinetype,
  sysibm.nullif(SYSIBM.RTRIM(r.subject_typeschema),tra.typeschema) AS subject_typeschema,
  r.subject_typename
  FROM syscat.transforms tra
  INNER JOIN syscat.routines r ON r.routineid = tra.funcid
  WHERE 1=1
--#>ClauseExtension
  AND tra.typeschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.CursorTypes,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.RowTypes,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.RowTypeFields,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.PlSqlPackage,
							@"SELECT  OWNER, SYSIBM.RTRIM(MODULESCHEMA)SCHEMA, MODULENAME NAME, SOURCEHEADER, SOURCEBODY
  FROM SYSIBM.SYSMODULES
  WHERE MODULETYPE = 'P'
--#>ClauseExtension
  AND MODULESCHEMA = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension, CNSVersion.V9_7, null, 1) ,
						new QueryParms(QueryInd.MasksPermissions,
							@"SELECT SYSIBM.RTRIM(CONTROLSCHEMA)CONTROLSCHEMA, CONTROLNAME,
  SYSIBM.RTRIM(TABSCHEMA)TABSCHEMA, TABNAME, SYSIBM.RTRIM(TABCORRELATION)TABCORRELATION, COLNAME, CONTROLTYPE, 
  ENABLE, REMARKS, RULETEXT, IMPLICIT
  FROM SYSCAT.CONTROLS
  WHERE 1=1
--#>ClauseExtension
  AND CONTROLSCHEMA = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension, CNSVersion.V10_0, null, 1) ,
						new QueryParms(QueryInd.UsageLists,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.DBAuth,
							@"SELECT sysibm.rtrim(dba.grantor)grantor, sysibm.rtrim(dba.grantee)grantee, dba.granteetype, dba.bindaddauth, dba.connectauth, dba.createtabauth, dba.dbadmauth,
  dba.externalroutineauth, dba.implschemaauth, dba.loadauth, dba.nofenceauth, dba.quiesceconnectauth, dba.libraryadmauth, dba.securityadmauth
--#>v97part
  ,dba.SQLADMAUTH, dba.WLMADMAUTH, dba.EXPLAINAUTH, dba.DATAACCESSAUTH, dba.ACCESSCTRLAUTH
--#<v97part
  FROM syscat.dbauth dba
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND dba.grantor <> 'SYSIBM'
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.SchemaAuth,
							@"SELECT sysibm.rtrim(sa.grantor)grantor, sysibm.rtrim(sa.grantee)grantee, sa.granteetype, sysibm.rtrim(sa.schemaname)schemaname, sa.alterinauth, sa.createinauth, sa.dropinauth
  FROM syscat.schemaauth sa
  INNER JOIN syscat.schemata s ON s.schemaname = sa.schemaname
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND s.owner <> sa.GRANTEE AND sa.schemaname NOT LIKE 'SYS%' AND sa.grantor <> 'SYSIBM'
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND sa.schemaname = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.TBSpaceAuth,
							@"SELECT sysibm.rtrim(tbs.GRANTOR)GRANTOR, sysibm.rtrim(tbs.GRANTEE)GRANTEE, tbs.GRANTEETYPE, tbs.TBSPACE, tbs.USEAUTH
  FROM syscat.TBSpaceAuth tbs
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND tbs.grantor <> 'SYSIBM'
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.TabAuth,
							@"SELECT sysibm.rtrim(ta.grantor)grantor, sysibm.rtrim(ta.grantee)grantee, ta.granteetype, sysibm.rtrim(ta.tabschema)tabschema, ta.tabname, ta.controlauth, ta.alterauth, ta.deleteauth,
  ta.indexauth, ta.insertauth, ta.refauth, ta.selectauth, ta.updateauth, t.type
  FROM syscat.tabauth ta
  INNER JOIN syscat.tables t ON  t.tabschema = ta.tabschema AND t.tabname = ta.tabname
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND (ta.grantor <> 'SYSIBM' OR ta.tabschema LIKE 'SYS%')
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND t.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.RoutineAuth,
							@"SELECT sysibm.rtrim(ra.grantor)grantor, sysibm.rtrim(ra.schema)schema, sysibm.rtrim(ra.grantee)grantee, ra.granteetype, ra.routinetype, ra.executeauth, rs.specificname
  FROM syscat.routineauth ra
  LEFT OUTER JOIN syscat.routines rs ON  rs.routineschema = ra.schema AND rs.specificname = ra.specificname AND rs.origin IN ('E','Q','M','U','F')
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND (ra.grantor <> 'SYSIBM' OR ra.schema LIKE 'SYS%')
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND ra.schema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.ColAuth,
							@"SELECT sysibm.rtrim(ca.grantor)grantor, sysibm.rtrim(ca.grantee)grantee, ca.granteetype, sysibm.rtrim(ca.tabschema)tabschema, ca.tabname, ca.colname, ca.privtype, ca.grantable
  FROM syscat.colauth ca
  INNER JOIN syscat.tables t ON  t.tabschema = ca.tabschema AND t.tabname = ca.tabname
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND (ca.grantor <> 'SYSIBM' OR ca.tabschema LIKE 'SYS%')
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND t.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.IndexAuth,
							@"SELECT sysibm.rtrim(ia.grantor)grantor, sysibm.rtrim(ia.grantee)grantee, ia.granteetype, sysibm.rtrim(ia.indschema)indschema, ia.indname, ia.controlauth
  FROM syscat.indexauth ia
  INNER JOIN syscat.indexes is ON  ia.indschema = is.indschema AND ia.indname = is.indname
  INNER JOIN syscat.tables ts ON  ts.tabschema = is.tabschema AND ts.tabname = is.tabname
  LEFT OUTER JOIN syscat.tabconst tc ON  tc.tabschema = is.indschema AND tc.tabname = is.tabname AND tc.constname = is.indname
  WHERE 1=1
--#>SystemObjects
  AND is.user_defined = 1 AND ( ts.type <> 'N' OR ( tc.constname IS NULL AND is.uniquerule <> 'P' ) )
--#<SystemObjects
--#>ExcludeSystemGrantors
  AND (ia.grantor <> 'SYSIBM' OR ia.indschema LIKE 'SYS%')
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND ia.indschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.SequenceAuth,
							@"SELECT sysibm.rtrim(sa.grantor)grantor, sysibm.rtrim(sa.grantee)grantee, sa.granteetype, sysibm.rtrim(sa.seqschema)seqschema, sa.seqname, sa.usageauth, sa.alterauth
  FROM syscat.sequenceauth sa
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND (sa.grantor <> 'SYSIBM' OR sa.seqschema LIKE 'SYS%')
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND sa.seqschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.PackageAuth,
							@"SELECT ps.pkgversion, sysibm.rtrim(pa.grantor)grantor, sysibm.rtrim(pa.grantee)grantee, pa.granteetype, sysibm.rtrim(pa.pkgschema)pkgschema, sysibm.rtrim(pa.pkgname)pkgname, pa.controlauth, pa.bindauth, pa.executeauth
  FROM syscat.packageauth pa
  INNER JOIN syscat.packages ps ON  ps.pkgschema = pa.pkgschema AND ps.pkgname = pa.pkgname
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND (pa.grantor <> 'SYSIBM' OR pa.pkgschema LIKE 'SYS%')
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND pa.pkgschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension) ,
						new QueryParms(QueryInd.SecurityLabelAccess,
							@"SELECT sysibm.rtrim(sla.grantor)grantor, sysibm.rtrim(sla.grantee)grantee, sla.granteetype, sl.seclabelname, sp.secpolicyname, sla.accesstype
  FROM syscat.securitylabelaccess sla
  INNER JOIN syscat.securitylabels sl ON sl.seclabelid = sla.seclabelid
  INNER JOIN syscat.securitypolicies sp ON sp.secpolicyid = sla.secpolicyid
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", null, CNSVersion.V9_0, null, 1
							) ,
						new QueryParms(QueryInd.WorkLoadAuth,
							@"SELECT sysibm.rtrim(wla.grantor)grantor, sysibm.rtrim(wla.grantee)grantee, wla.granteetype, wla.workloadname, wla.usageauth
  FROM syscat.workloadauth wla
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND wla.grantor <> 'SYSIBM'
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", null, CNSVersion.V9_5, null, 1
							) ,
						new QueryParms(QueryInd.RoleAuth,
							@"SELECT SYSIBM.RTRIM(r.grantor) as grantor, SYSIBM.RTRIM(r.grantee) as grantee,  r.granteetype, SYSIBM.RTRIM(r.rolename) as rolename, r.admin
  FROM syscat.roleauth r
  WHERE r.rolename not like 'SYSROLE_AUTH_%'
--#>ExcludeSystemGrantors
  AND r.grantor <> 'SYSIBM'
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", null, CNSVersion.V9_5, null, 1
							) ,
						new QueryParms(QueryInd.VariableAuth,
							@"", arClauseExtension
							, null, null, 1) ,
						new QueryParms(QueryInd.SetSessionUserAuth,
							@"SELECT SYSIBM.RTRIM(grantor) as grantor, SYSIBM.RTRIM(trustedid) as trustedid,  TRUSTEDIDTYPE, SYSIBM.RTRIM(SURROGATEAUTHID) as SURROGATEAUTHID, SURROGATEAUTHIDTYPE
  FROM SYSCAT.SURROGATEAUTHIDS
  WHERE 1=1
--#>ClauseExtension
--#<ClauseExtension
  FOR READ ONLY WITH UR", new string[0], CNSVersion.V9_5, null, 1
							) ,
						new QueryReferenceParms(QueryInd.References_TABDEP_UDB,
							@"SELECT d.dtype AS dtype, d.tabschema AS dschema, d.tabname AS dname,
  COALESCE( rd.routinetype, d.btype ) AS btype, d.bschema, d.bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, COALESCE( rd.parm_count, 0 ) AS bparcount,
  CAST(NULL as char(1)) AS droutinename, rd.routinename AS broutinename
  FROM syscat.tabdep d
  LEFT OUTER JOIN syscat.routines rd ON  rd.routineschema = d.bschema AND rd.specificname = d.bname AND d.btype = 'F'
  LEFT OUTER JOIN syscat.indexes ib ON  ib.indschema = d.bschema AND ib.indname = d.bname
  LEFT OUTER JOIN syscat.viewdep vd ON vd.viewschema = d.tabschema AND vd.viewname = d.tabname
WHERE 1=1
--#>ClauseExtension
  AND ( d.tabschema = {0} OR d.bschema = {0} )
--#<ClauseExtension
  AND ( rd.routinename IS NULL OR rd.origin IN ('E','Q','M','U','F') )
  AND ( ib.indname IS NULL OR ib.user_defined = 1 )
--#>v97part
  AND D.BMODULENAME IS NULL
--#<v97part
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "d.tabschema", "''", "d.tabname", "d.dtype" },
							new string[] { "d.bschema", "''", "d.bname", "COALESCE( vd.btype, rd.routinetype, d.btype )" }
							, new SQLObject[] { SQLObject.LikeSqlAlias, SQLObject.LikeSqlUDX, SQLObject.LikeSqlProc
								, SQLObject.LikeSqlMethod, SQLObject.LikeNickname, SQLObject.LikeSqlIndex
								, SQLObject.LikeSqlROW, SQLObject.LikeSqlTable, SQLObject.LikeSqlView }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeSqlView, SQLObject.LikeSqlAlias
								, SQLObject.LikeNickname, SQLObject.LikeSqlUDX }) ,
						new QueryReferenceParms(QueryInd.References_Aliases,
							@"SELECT t.type AS dtype, t.tabschema AS dschema, t.tabname AS dname, bt.type AS btype, t.base_tabschema AS bschema, t.base_tabname AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount,
  CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.tables t
  INNER JOIN syscat.tables bt ON bt.tabschema = t.base_tabschema AND bt.tabname = t.base_tabname
  WHERE t.type = 'A'
--#>ClauseExtension
  AND ( t.tabschema = {0} OR t.base_tabschema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "t.tabschema", "''", "t.tabname", "t.type" },
							new string[] { "t.base_tabschema", "''", "t.base_tabname", "bt.type" }
							, new SQLObject[] { SQLObject.LikeSqlAlias }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeSqlView, SQLObject.LikeNickname, SQLObject.LikeSqlAlias }
							) ,
						new QueryReferenceParms(QueryInd.References_Sequence2Type,
							string.Format(@"
SELECT 'Q' AS dtype, se.seqschema AS dschema, se.seqname AS dname,
  '{1}' AS btype, dt.typeschema AS bschema, dt.typename AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename

FROM syscat.sequences se
INNER JOIN syscat.datatypes dt ON dt.typeid = se.datatypeid

WHERE se.seqtype = 'S' AND se.datatypeid < 0
--#>ClauseExtension
  AND ( se.seqschema = {0} OR dt.typeschema = {0} )
--#<ClauseExtension
FOR READ ONLY WITH UR"
							, "{0}", '^'), 
							arClauseExtension,
							new string[] { "se.seqschema", "''", "se.seqname", "'Q'" },
							new string[] { "dt.typeschema", "''", "dt.typename", "'^'" }
							, new SQLObject[] { SQLObject.LikeSqlSequence }
							, new SQLObject[] { SQLObject.LikeSqlUDT }) ,
						new QueryReferenceParms(QueryInd.References_ColumnTypes,
							string.Format(@"SELECT DISTINCT t.type AS dtype, c.tabschema AS dschema, c.tabname AS dname,
  CASE WHEN dt.metatype = 'T' THEN '{1}' ELSE dt.metatype END AS btype,
  c.typeschema AS bschema, c.typename AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.columns c
  INNER JOIN syscat.tables t ON  t.tabschema = c.tabschema AND t.tabname = c.tabname
  INNER JOIN syscat.datatypes dt ON  dt.typeschema = c.typeschema AND dt.typename = c.typename
--#>v97part  
  AND DT.TYPEMODULENAME IS NULL
--#<v97part  
  WHERE dt.metatype <> 'S'
--#>ClauseExtension
  AND {0} IN (c.tabschema, c.typeschema)
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, "{0}", '^'), 
							arClauseExtension,
							new string[] { "c.tabschema", "''", "c.tabname", "t.type" },
							new string[] { "c.typeschema", "''", "c.typename", "CASE WHEN dt.metatype = 'T' THEN '^' ELSE dt.metatype END" }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeSqlView, SQLObject.LikeNickname }
							, new SQLObject[] { SQLObject.LikeSqlUDT, SQLObject.LikeSqlROW }) ,
						new QueryReferenceParms(QueryInd.References_ColumnScope_UDB,
							@"SELECT DISTINCT t.type AS dtype, cs.tabschema AS dschema, cs.tabname AS dname,
  st.type AS btype, st.tabschema AS bschema, st.tabname AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.columns cs
  INNER JOIN syscat.tables t ON  cs.tabschema = t.tabschema AND cs.tabname = t.tabname
  INNER JOIN syscat.tables st ON  st.tabschema = cs.scope_tabschema AND st.tabname = cs.scope_tabname AND cs.tabname <> cs.scope_tabname
  WHERE cs.scope_tabname IS NOT NULL
--#>ClauseExtension
  AND ( cs.tabschema = {0} OR cs.scope_tabschema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "cs.tabschema", "''", "cs.tabname", "t.type" },
							new string[] { "st.tabschema", "''", "st.tabname", "st.type" }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeSqlView }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeSqlView, SQLObject.LikeNickname }) ,
						new QueryReferenceParms(QueryInd.References_REFERENCEColumns,
							string.Format(@"SELECT DISTINCT t.type AS dtype, cs.tabschema AS dschema, cs.tabname AS dname, CASE WHEN dt.metatype = 'T' THEN '{1}' ELSE dt.metatype END AS btype,
  cs.target_typeschema AS bschema, cs.target_typename AS bname, smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.columns cs
  INNER JOIN syscat.tables t ON  cs.tabschema = t.tabschema AND cs.tabname = t.tabname
  INNER JOIN syscat.datatypes dt ON  cs.target_typeschema = dt.typeschema AND cs.target_typename = dt.typename
  WHERE cs.target_typeschema IS NOT NULL
--#>ClauseExtension
  AND {0} IN ( cs.tabschema, cs.target_typeschema )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, "{0}", '^'), 
							arClauseExtension,
							new string[] { "cs.tabschema", "''", "cs.tabname", "t.type" },
							new string[] { "cs.target_typeschema", "''", "cs.target_typename", "CASE WHEN dt.metatype = 'T' THEN '^' ELSE dt.metatype END" }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeSqlView }
							, new SQLObject[] { SQLObject.LikeSqlROW }) ,
						new QueryReferenceParms(QueryInd.References_Index2Table,
							@"SELECT 'I' AS dtype, is.indschema AS dschema, is.indname AS dname, ts.type AS btype, is.tabschema AS bschema, is.tabname AS bname,
  smallint(is.system_required) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename,
  CAST(NULL as char(1)) AS broutinename
  FROM syscat.indexes is
  INNER JOIN syscat.tables ts ON  ts.tabschema = is.tabschema AND ts.tabname = is.tabname
  LEFT OUTER JOIN syscat.tabconst tc ON  tc.tabschema = is.indschema AND tc.tabname = is.tabname AND tc.constname = is.indname
  WHERE 1=1
--#>SystemObjects
  AND is.user_defined = 1
--#<SystemObjects
  AND ( ts.type <> 'N' OR ( tc.constname IS NULL AND is.uniquerule <> 'P' ) )
--#>ClauseExtension
  AND (is.indschema = {0} OR is.tabschema = {0})
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "is.indschema", "''", "is.indname", "'I'" },
							new string[] { "ts.tabschema", "''", "ts.tabname", "ts.type" }
							, new SQLObject[] { SQLObject.LikeSqlIndex }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeNickname }
							, false) ,
						new QueryReferenceParms(QueryInd.References_INDEXDEP_UDB,
							@"SELECT 'I' AS dtype, d.indschema AS dschema, d.indname AS dname, COALESCE( rd.routinetype, d.btype ) AS btype, d.bschema, d.bname,
  smallint(0) AS mutual, '' AS dver, bp.pkgversion AS bver,  0 AS dparcount, COALESCE( rd.parm_count, 0 ) AS bparcount,
  CAST(NULL as char(1)) AS droutinename, rd.routinename AS broutinename
  FROM syscat.indexdep d
  LEFT OUTER JOIN syscat.routines rd ON  rd.routineschema = d.bschema AND rd.specificname = d.bname AND rd.origin IN ('E','Q','M','U','F')
  LEFT OUTER JOIN syscat.packages bp  ON  d.btype = 'K'  AND bp.pkgschema = d.bschema  AND bp.pkgname = d.bname
  WHERE 1=1
--#>v97part
  AND D.BMODULENAME IS NULL
--#<v97part
--#>ClauseExtension
  AND ( d.indschema = {0} OR d.bschema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "d.indschema", "''", "d.indname", "'I'" },
							new string[] { "d.bschema", "''", "d.bname", "COALESCE( rd.routinetype, d.btype )" }
							, new SQLObject[] { SQLObject.LikeSqlIndex }
							, new SQLObject[] { SQLObject.LikeSqlAlias, SQLObject.LikeSqlTrigger, SQLObject.LikeSqlUDX
								, SQLObject.LikeSqlProc, SQLObject.LikeSqlMethod, SQLObject.LikeSqlTable
								, SQLObject.LikeSqlPackage, SQLObject.LikeSqlSequence, SQLObject.LikeSqlROW
								, SQLObject.LikeSqlView, SQLObject.LikeIndexExtension }) ,
						new QueryReferenceParms(QueryInd.References_TRIGDEP_UDB,
							string.Format(@"SELECT '{1}' AS dtype,	d.trigschema AS dschema, d.trigname AS dname,
  sysibm.coalesce (case when t.METATYPE = 'T' then '^' when t.metatype = 'A' then ')' else t.metatype end, rd.ROUTINETYPE, d.btype) as btype,
  d.bschema, d.bname, smallint(0) AS mutual, '' AS dver,	bp.pkgversion AS bver,
  0 AS dparcount, COALESCE( rd.parm_count, 0 ) AS bparcount,
  CAST(NULL as char(1)) AS droutinename, rd.routinename AS broutinename
  FROM syscat.trigdep d
  LEFT OUTER JOIN syscat.routines rd ON d.btype = 'F' AND rd.routineschema = d.bschema AND rd.specificname = d.bname AND rd.origin IN ('E','Q','M','U','F')
  LEFT OUTER JOIN syscat.packages bp  ON  d.btype = 'K'  AND bp.pkgschema = d.bschema  AND bp.pkgname = d.bname
  left outer join syscat.datatypes t ON d.btype = 'R'  and t.typeschema = d.bschema AND t.typename = d.bname
  WHERE 1=1
--#>ClauseExtension
  AND ( d.trigschema = {0} OR d.bschema = {0} )
--#<ClauseExtension
--#>v97part
  AND D.BMODULENAME IS NULL
--#<v97part
  FOR READ ONLY WITH UR"
							, "{0}", 'B'), 
							arClauseExtension,
							new string[] { "d.trigschema", "''", "d.trigname", "'B'" },
							new string[] { "d.bschema", "''", "d.bname", "sysibm.coalesce (case when t.METATYPE = 'T' then '^' when t.metatype = 'A' then ')' else t.metatype end, rd.ROUTINETYPE, d.btype)" }
							, new SQLObject[] { SQLObject.LikeSqlTrigger }
							, new SQLObject[] { SQLObject.LikeSqlAlias, SQLObject.LikeSqlTrigger, SQLObject.LikeSqlUDX
								, SQLObject.LikeSqlProc, SQLObject.LikeSqlMethod, SQLObject.LikeSqlTable
								, SQLObject.LikeSqlPackage, SQLObject.LikeSqlSequence, SQLObject.LikeSqlROW
								, SQLObject.LikeSqlUDT, SQLObject.LikeSqlArray, SQLObject.LikeSqlView
								, SQLObject.LikeIndexExtension, SQLObject.LikeSqlVariable }) ,
						new QueryReferenceParms(QueryInd.References_ROUTINEDEP_UDB,
							@"SELECT r.routinetype AS dtype,	d.routineschema AS dschema,	r.specificname AS dname,
  case when COALESCE( rd.routinetype, d.btype ) = 'R' then case dt.metatype when 'T' then '^' when 'A' then ')' else dt.metatype end else COALESCE( rd.routinetype, d.btype ) end AS btype, 
  d.bschema, d.bname, smallint(0) AS mutual, '' AS dver, bp.pkgversion AS bver,
  r.parm_count AS dparcount, COALESCE( rd.parm_count, 0 ) AS bparcount,
  r.routinename AS droutinename, rd.routinename AS broutinename
  FROM syscat.routinedep d
  INNER JOIN syscat.routines r ON  r.routineschema = d.routineschema AND r.specificname = d.routinename AND r.origin IN ('E','Q','M','U','F')
  LEFT OUTER JOIN syscat.routines rd ON  rd.routineschema = d.bschema AND rd.specificname = d.bname
  LEFT OUTER JOIN syscat.packages bp  ON  d.btype = 'K'  AND bp.pkgschema = d.bschema  AND bp.pkgname = d.bname
  LEFT OUTER JOIN syscat.datatypes dt ON  dt.typeschema = d.bschema AND dt.typename = d.bname
  WHERE ( rd.origin IS NULL OR rd.origin IN ('E','Q','M','U','F') )
--#>ClauseExtension
  AND {0} IN ( d.routineschema, d.bschema )
--#<ClauseExtension
--#>v97part
  AND D.BMODULENAME IS NULL AND D.ROUTINEMODULENAME IS NULL
--#<v97part
  FOR READ ONLY WITH UR"
							, arClauseExtension,
							new string[] { "d.routineschema", "''", "r.specificname", "r.routinetype" },
							new string[] { "d.bschema", "''", "d.bname", "COALESCE( rd.routinetype, d.btype )" }
							, new SQLObject[] { SQLObject.LikeSqlProc, SQLObject.LikeSqlUDX, SQLObject.LikeSqlMethod }
							, new SQLObject[] { SQLObject.LikeSqlAlias, SQLObject.LikeSqlTrigger, SQLObject.LikeSqlProc
								, SQLObject.LikeSqlUDX, SQLObject.LikeSqlMethod, SQLObject.LikeSqlTable
								, SQLObject.LikeSqlPackage, SQLObject.LikeSqlSequence, SQLObject.LikeSqlROW
								, SQLObject.LikeSqlArray, SQLObject.LikeSqlUDT, SQLObject.LikeSqlView
								, SQLObject.LikeIndexExtension }) ,
						new QueryReferenceParms(QueryInd.References_AttributeTypes,
							string.Format(@"SELECT DISTINCT 'R' AS dtype, atr.typeschema AS dschema, atr.typename AS dname,
  CASE WHEN dtb.metatype = 'T' THEN '{1}' ELSE dtb.metatype END AS btype,
  atr.attr_typeschema AS bschema, atr.attr_typename AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.attributes atr
  INNER JOIN syscat.datatypes dtb ON dtb.typeschema = atr.attr_typeschema  AND dtb.typename = atr.attr_typename
  WHERE dtb.metatype <> 'S'
--#>ClauseExtension
  AND ( atr.typeschema = {0} OR atr.attr_typeschema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, "{0}", '^'), 
							arClauseExtension,
							new string[] { "atr.typeschema", "''", "atr.typename", "'R'" },
							new string[] { "atr.attr_typeschema", "''", "atr.attr_typename", "CASE WHEN dtb.metatype = 'T' THEN '^' ELSE dtb.metatype END" }
							, new SQLObject[] { SQLObject.LikeSqlROW }
							, new SQLObject[] { SQLObject.LikeSqlUDT, SQLObject.LikeSqlROW }) ,
						new QueryReferenceParms(QueryInd.References_ParameterTypes,
							string.Format(@"SELECT DISTINCT CASE WHEN dtd.metatype IS NOT NULL THEN CASE WHEN dtd.metatype = 'T' THEN '{1}' ELSE dtd.metatype END
  ELSE rs.routinetype END AS dtype,
  COALESCE( rs.subject_typeschema, rp.routineschema ) AS dschema,
  COALESCE( rs.subject_typename, rs.specificname ) AS dname,	
  CASE WHEN dtb.metatype = 'T' THEN '{1}' ELSE dtb.metatype END AS btype,
  rp.typeschema AS bschema, rp.typename AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,    
  CASE WHEN dtd.metatype IS NOT NULL THEN 0 ELSE rs.parm_count END AS dparcount, 0 AS bparcount,
  CASE WHEN dtd.metatype IS NOT NULL THEN '' ELSE rs.routinename END AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.routineparms rp
  INNER JOIN syscat.routines rs ON rs.routineschema = rp.routineschema AND rs.specificname = rp.specificname
  INNER JOIN syscat.datatypes dtb ON  dtb.typeschema = rp.typeschema AND dtb.typename = rp.typename
  LEFT OUTER JOIN syscat.datatypes dtd ON  dtd.typeschema = rs.subject_typeschema AND dtd.typename = rs.subject_typename
  WHERE   rs.origin IN ('E','Q','M','U','F') AND dtb.metatype <> 'S' AND ( dtd.metatype IS NULL OR dtd.metatype <> 'S' )
  AND ( rs.subject_typename IS NULL OR rp.typeschema <> rs.subject_typeschema OR rp.typename <> rs.subject_typename )
--#>ClauseExtension
  AND ( rp.routineschema = {0} OR rp.typeschema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, "{0}", '^'), 
							arClauseExtension,
							new string[] { "COALESCE( rs.subject_typeschema, rp.routineschema )", "''", "COALESCE( rs.subject_typename, rs.specificname )",
									"CASE WHEN dtd.metatype IS NOT NULL THEN CASE WHEN dtd.metatype = 'T' THEN '^' ELSE dtd.metatype END\r\n    ELSE rs.routinetype END" },
							new string[] { "rp.typeschema", "''", "rp.typename", "CASE WHEN dtb.metatype = 'T' THEN '^' ELSE dtb.metatype END" }
							, new SQLObject[] { SQLObject.LikeSqlProc, SQLObject.LikeSqlUDX, SQLObject.LikeSqlMethod }
							, new SQLObject[] { SQLObject.LikeSqlUDT, SQLObject.LikeSqlROW }) ,
						new QueryReferenceParms(QueryInd.References_REFERENCEAttributes,
							string.Format(@"SELECT DISTINCT 'R' AS dtype, atr.typeschema AS dschema, atr.typename AS dname,
  CASE WHEN dtb.metatype = 'T' THEN '{1}' ELSE dtb.metatype END AS btype,
  atr.target_typeschema AS bschema, atr.target_typename AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.attributes atr
  INNER JOIN syscat.datatypes dtb ON  atr.target_typeschema = dtb.typeschema AND atr.target_typename = dtb.typename
  WHERE dtb.metatype <> 'S'
--#>ClauseExtension
  AND ( atr.typeschema = {0} OR atr.target_typeschema = {0} )
--#<ClauseExtension
  AND atr.target_typeschema IS NOT NULL AND atr.typeschema = atr.source_typeschema AND atr.typename = atr.source_typename
  FOR READ ONLY WITH UR"
							, "{0}", '^'), 
							arClauseExtension,
							new string[] { "atr.typeschema", "''", "atr.typename", "'R'" },
							new string[] { "atr.target_typeschema", "''", "atr.target_typename", "CASE WHEN dtb.metatype = 'T' THEN '^' ELSE dtb.metatype END" }
							, new SQLObject[] { SQLObject.LikeSqlROW }
							, new SQLObject[] { SQLObject.LikeSqlROW }) ,
						new QueryReferenceParms(QueryInd.References_Hierarchies_UDB,
							@"SELECT DISTINCT metatype AS dtype, sub_schema AS dschema, sub_name AS dname, metatype AS btype,
  super_schema AS bschema, super_name AS bname, smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount,  CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.hierarchies
  WHERE 1=1
--#>ClauseExtension
  AND ( sub_schema = {0} OR super_schema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "sub_schema", "''", "sub_name", "metatype" },
							new string[] { "super_schema", "''", "super_name", "metatype" }
							, new SQLObject[] { SQLObject.LikeSqlROW, SQLObject.LikeSqlTable, SQLObject.LikeSqlView }
							, new SQLObject[] { SQLObject.LikeSqlROW, SQLObject.LikeSqlTable, SQLObject.LikeSqlView }
							) ,
						new QueryReferenceParms(QueryInd.References_IndexExtensions_UDB,
							@"SELECT 'X' AS dtype, d.ieschema AS dschema, d.iename AS dname,
  COALESCE( rd.routinetype, d.btype ) AS btype, d.bschema, d.bname,
  smallint(0) AS mutual, '' AS dver, bp.pkgversion AS bver,
  0 AS dparcount, COALESCE( rd.parm_count, 0 ) AS bparcount,
  CAST(NULL as char(1)) AS droutinename, rd.routinename AS broutinename
  FROM syscat.indexextensiondep d
  LEFT OUTER JOIN syscat.routines rd ON  rd.routineschema = d.bschema AND rd.specificname = d.bname
  LEFT OUTER JOIN syscat.packages bp ON  d.btype = 'K' AND bp.pkgschema = d.bschema AND bp.pkgname = d.bname
  WHERE ( rd.routinename IS NULL OR rd.origin IN ('E','Q','M','U','F') )
--#>ClauseExtension
  AND ( d.ieschema = {0} OR d.bschema = {0} )
--#<ClauseExtension
--#>v97part
  AND D.BMODULENAME IS NULL
--#<v97part
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "d.ieschema", "''", "d.iename", "'X'" },
							new string[] { "d.bschema", "''", "d.bname", "COALESCE( rd.routinetype, d.btype )" }
							, new SQLObject[] { SQLObject.LikeIndexExtension }
							, new SQLObject[] { SQLObject.LikeSqlAlias, SQLObject.LikeSqlTrigger, SQLObject.LikeSqlProc
								, SQLObject.LikeSqlUDX, SQLObject.LikeSqlMethod, SQLObject.LikeSqlTable
								, SQLObject.LikeSqlPackage, SQLObject.LikeSqlSequence, SQLObject.LikeSqlROW
								, SQLObject.LikeSqlView, SQLObject.LikeIndexExtension }) ,
						new QueryReferenceParms(QueryInd.References_PACKAGEDEP1_UDB,
							@"SELECT 'K' AS dtype, pd.pkgschema AS dschema, pd.pkgname AS dname,
  coalesce (case when t.METATYPE = 'T' then '^' when t.metatype = 'A' then ')' else t.metatype end, r.ROUTINETYPE, pd.btype) as btype,
  pd.bschema, pd.bname,
  smallint(0) AS mutual, coalesce(PKGVERSION, '') AS dver, '' AS bver,
  0 AS dparcount, r.parm_count AS bparcount,
  '' AS droutinename, r.routinename AS broutinename
  FROM syscat.packagedep pd
  LEFT JOIN syscat.routines r ON pd.btype = 'F' AND r.routineschema = pd.bschema AND r.specificname = pd.bname
  left outer join syscat.datatypes t ON pd.btype = 'R'  and t.typeschema = pd.bschema AND t.typename = pd.bname
  WHERE 1=1
--#>v97part
  AND PD.BMODULENAME IS NULL
--#<v97part
--#>ClauseExtension
  AND (pd.pkgschema = {0} OR pd.bschema = {0})
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "pd.pkgschema", "''", "pd.pkgname", "'K'" },
							new string[] { "pd.bschema", "''", "pd.bname", "coalesce (case when t.METATYPE = 'T' then '^' when t.metatype = 'A' then ')' else t.metatype end, r.ROUTINETYPE, pd.btype)" }
							, new SQLObject[] { SQLObject.LikeSqlPackage }
							, new SQLObject[] { SQLObject.LikeSqlProc, SQLObject.LikeSqlUDX, SQLObject.LikeSqlMethod
								, SQLObject.LikeSqlAlias, SQLObject.LikeSqlTrigger, SQLObject.LikeRemoteServer
								, SQLObject.LikeSqlIndex, SQLObject.LikeFunctionMapping, SQLObject.LikeNickname
								, SQLObject.LikeSqlSequence, SQLObject.LikeSqlROW, SQLObject.LikeSqlArray
								, SQLObject.LikeSqlUDT, SQLObject.LikeSqlTable, SQLObject.LikeSqlView }) ,
						new QueryReferenceParms(QueryInd.References_Table2Space,
							string.Format(@"SELECT t.*, smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM (
  SELECT t.type AS dtype, t.tabschema AS dschema, t.tabname AS dname, '{1}' AS btype, CAST(NULL as char(1)) AS bschema, t.tbspace AS bname
  FROM syscat.tables t
  WHERE t.tbspace IS NOT NULL
  UNION ALL
  select t.type AS dtype, t.tabschema AS dschema, t.tabname AS dname,
  '{1}' AS btype, CAST(NULL as char(1)) AS bschema, long_tbspace AS bname
  from syscat.tables t
  WHERE long_tbspace IS NOT NULL
  UNION ALL
  select t.type AS dtype, t.tabschema AS dschema, t.tabname AS dname, '{1}' AS btype, CAST(NULL as char(1)) AS bschema, INDEX_TBSPACE AS bname
  from syscat.tables t
  WHERE INDEX_TBSPACE IS NOT NULL
  ) t
  WHERE 1=1
--#>ClauseExtension
  AND ( dschema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, "{0}", '*'), 
							arClauseExtension,
							new string[] { "dschema", "''", "dname", "dtype" },
							new string[] { "''", "''", "bname", "'*'" }
							, new SQLObject[] { SQLObject.LikeSqlTable }
							, new SQLObject[] { SQLObject.LikeTablespace })
							,
						new QueryReferenceParms(QueryInd.References_TableParts2Spaces,
							string.Format(@"SELECT t.type AS dtype, t.tabschema AS dschema, t.tabname AS dname,
  '{1}' AS btype, CAST(NULL as char(1)) AS bschema, dparts.tbspace AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM (
  SELECT DISTINCT dp.tabschema, dp.tabname, ts.tbspace	
  FROM syscat.datapartitions dp
  LEFT OUTER JOIN  syscat.tablespaces ts   ON ts.tbspaceid = dp.tbspaceid  OR (dp.long_tbspaceid <> dp.tbspaceid AND ts.tbspaceid = dp.long_tbspaceid)
  WHERE EXISTS (SELECT 1 FROM syscat.datapartitionexpression dpe WHERE dpe.tabschema = dp.tabschema AND dpe.tabname = dp.tabname)      
  ) dparts
  INNER JOIN syscat.tables t ON t.tabschema = dparts.tabschema AND t.tabname = dparts.tabname
  WHERE 1=1
--#>ClauseExtension
  AND ( t.tabschema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, "{0}", '*'), 
							arClauseExtension,
							CNSVersion.V9_0, null, new string[] { "t.tabschema", "''", "t.tabname", "t.type" },
							new string[] { "''", "''", "dparts.tbspace", "'*'" }
							, new SQLObject[] { SQLObject.LikeSqlTable }
							, new SQLObject[] { SQLObject.LikeTablespace })
							,
						new QueryReferenceParms(QueryInd.References_Index2Space,
							string.Format(@"SELECT 'I' AS dtype, i.indschema AS dschema, i.indname AS dname,
  '{1}' AS btype, CAST(NULL as char(1)) AS bschema, ts.tbspace AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.indexes i
  INNER JOIN syscat.tables t ON  t.tabschema = i.tabschema AND t.tabname = i.tabname
  INNER JOIN syscat.tablespaces ts ON  ts.tbspaceid = i.tbspaceid AND t.tbspace IS NULL
  WHERE 1=1
--#>SystemObjects
  AND ts.tbspace NOT LIKE 'SYS%' 
--#<SystemObjects
--#>ClauseExtension
  AND ( i.indschema = {0} )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, "{0}", '*'), 
							arClauseExtension,
							CNSVersion.V9_0, null, new string[] { "i.indschema", "''", "i.indname", "'I'" },
							new string[] { "''", "''", "ts.tbspace", "'*'" }
							, new SQLObject[] { SQLObject.LikeSqlIndex }
							, new SQLObject[] { SQLObject.LikeTablespace }) ,
						new QueryReferenceParms(QueryInd.References_Space2DBPG_LUW,
							string.Format(@"SELECT T.*, '' AS dver, '' AS bver,  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM(
  SELECT '{0}' AS dtype, CAST(NULL as char(1)) AS dschema, tbspace AS dname,
  '{1}' AS btype, CAST(NULL as char(1)) AS bschema, ts.dbpgname AS bname,
  smallint(0) AS mutual
  FROM syscat.tablespaces ts 
  RIGHT OUTER JOIN syscat.dbpartitiongroups pg on ts.DBPGNAME = pg.dbpgname WHERE ts.tbspace NOT LIKE 'SYS%' AND pg.definer <> 'SYSIBM'
  UNION
  SELECT '{2}' AS dtype, CAST(NULL as char(1)) AS dschema, bp.bpname AS dname,
  '{1}' AS btype, CAST(NULL as char(1)) AS bschema, bp.dbpgname AS bname,
  smallint(0) AS mutual
  FROM syscat.bufferpools bp
  WHERE bp.dbpgname is not null
  ) T
  WHERE 1=1
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, '*', '-', 'E'), 
							arClauseExtension,
							null, null, new string[] { "''", "''", "dname", "dtype" },
							new string[] { "''", "''", "bname", "btype" }
							, new SQLObject[] { SQLObject.LikeTablespace, SQLObject.LikeBufferpool }
							, new SQLObject[] { SQLObject.LikeDBPartitionGroup }) ,
						new QueryReferenceParms(QueryInd.References_TSpaceIndexeDatabase2Bufferpool,
							string.Format(@"SELECT DISTINCT '{0}' AS dtype, CAST(NULL as char(1)) AS dschema, ts.tbspace AS dname,
  '{1}' AS btype, CAST(NULL as char(1)) AS bschema, bp.bpname AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,  0 AS dparcount, 0 AS bparcount,
  CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.tablespaces ts
  INNER JOIN syscat.bufferpools bp ON bp.bufferpoolid = ts.bufferpoolid
  WHERE 1=1 
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, '*', 'E'), 
							arClauseExtension,
							null, null, new string[] { "''", "''", "ts.tbspace", "'*'" },
							new string[] { "''", "''", "bp.bpname", "'E'" }
							, new SQLObject[] { SQLObject.LikeTablespace }
							, new SQLObject[] { SQLObject.LikeBufferpool }) ,
						new QueryReferenceParms(QueryInd.References_WorkLoad2ServiceClass,
							string.Format(@"SELECT DISTINCT '{0}' AS dtype, CAST(NULL as char(1)) AS dschema, wl.workloadname AS dname,
  '{1}' AS btype, wl.parentserviceclassname AS bschema, wl.serviceclassname AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,  0 AS dparcount, 0 AS bparcount,
  CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  FROM syscat.workloads wl
  WHERE wl.workloadname NOT LIKE 'SYS%'
--#>ClauseExtension
  AND ( 1=1 )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, 'C', 'J'), 
							arClauseExtension,
							CNSVersion.V9_5, null, new string[] { "''", "''", "wl.workloadname", "'C'" },
							new string[] { "''", "''", "wl.serviceclassname", "'J'" }
							, new SQLObject[] { SQLObject.LikeWorkload }
							, new SQLObject[] { SQLObject.LikeServiceClass }) ,
						new QueryReferenceParms(QueryInd.References_SYSFEDERATEDOBJECTWS,
							@"select smallint(0) AS mutual,
  '' as dver, '' as bver, b.wrapname as bname, d.servername as dname, '$' as dtype, '%' as btype,
  CAST(NULL as char(1)) as bschema, CAST(NULL as char(1)) as dschema,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
  from syscat.wrappers b  INNER JoIN syscat.servers d ON b.wrapname = d.wrapname
--#>ClauseExtension	
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "''", "''", "d.servername", "'$'" },
							new string[] { "''", "''", "b.wrapname", "'%'" }
							, new SQLObject[] { SQLObject.LikeRemoteServer }
							, new SQLObject[] { SQLObject.LikeWrapper }) ,
						new QueryReferenceParms(QueryInd.References_SYSFEDERATEDOBJECTSN,
							@"SELECT SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, CAST(NULL AS CHAR(1)) AS BSCHEMA, 
  TABNAME AS DNAME, SYSIBM.VARCHAR(SETTING) AS BNAME, '$' AS BTYPE, 'N' AS DTYPE, TABSCHEMA AS DSCHEMA,
  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME
  FROM SYSCAT.TABOPTIONS
  WHERE OPTION='SERVER'
--#>ClauseExtension
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							new string[] { "TABSCHEMA", "''", "TABNAME", "'N'" },
							new string[] { "''", "''", "SYSIBM.VARCHAR(SETTING)", "'$'" }
							, new SQLObject[] { SQLObject.LikeNickname }
							, new SQLObject[] { SQLObject.LikeTable, SQLObject.LikeRemoteServer }) ,
						new QueryReferenceParms(QueryInd.References_MaskPermission2Tables,
							@"SELECT CASE CONTROLTYPE WHEN 'R' THEN '&' ELSE '#' END AS DTYPE, SYSIBM.RTRIM(CONTROLSCHEMA) AS DSCHEMA, SYSIBM.RTRIM(CONTROLNAME) AS DNAME,
  'T' AS BTYPE, SYSIBM.RTRIM(TABSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(TABNAME) AS BNAME,
  SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER,
  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME
  FROM SYSCAT.CONTROLS
  WHERE 1=1
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							CNSVersion.V10_0, null, new string[] { "CONTROLSCHEMA", "''", "CONTROLNAME", "CONTROLTYPE" },
							new string[] { "TABSCHEMA", "''", "TABNAME", "'T'" }
							, new SQLObject[] { SQLObject.LikeMask, SQLObject.LikePermission }
							, new SQLObject[] { SQLObject.LikeSqlTable }) ,
						new QueryReferenceParms(QueryInd.References_UsageList2TableIndex,
							@"SELECT '\' AS DTYPE, SYSIBM.RTRIM(USAGELISTSCHEMA) AS DSCHEMA, SYSIBM.RTRIM(USAGELISTNAME) AS DNAME,
  OBJECTTYPE AS BTYPE, SYSIBM.RTRIM(OBJECTSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(OBJECTNAME) AS BNAME,
  SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER,
  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME
  FROM SYSCAT.USAGELISTS
  WHERE 1=1
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							CNSVersion.V10_0, null, new string[] { "USAGELISTSCHEMA", "''", "USAGELISTNAME", "''" },
							new string[] { "OBJECTSCHEMA", "''", "OBJECTNAME", "OBJECTTYPE" }
							, new SQLObject[] { SQLObject.LikeUsageList }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeSqlIndex }) ,
						new QueryReferenceParms(QueryInd.References_TSpace2StorageGroup,
							string.Format(@"SELECT '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename,
  '{0}' AS dtype, CAST(NULL as char(1)) AS dschema, SYSIBM.RTRIM(ts.tbspace) AS dname, '{1}' AS btype, CAST(NULL as char(1)) AS bschema,  SYSIBM.RTRIM(ts.sgname) AS bname,
  smallint(0) AS mutual
  FROM syscat.tablespaces ts
  WHERE ts.sgname <> 'IBMSTOGROUP'
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							, '*', '!'), 
							arClauseExtension,
							CNSVersion.V10_0, null, new string[] { "''", "''", "ts.tbspace", "'*'" },
							new string[] { "''", "''", "ts.sgname", "'!'" }
							, new SQLObject[] { SQLObject.LikeTablespace }
							, new SQLObject[] { SQLObject.LikeStorageGroup }) ,
						new QueryReferenceParms(QueryInd.References_Constraint2Table,
							@"
  SELECT CASE WHEN C.TYPE='F' THEN '1' WHEN C.TYPE='K' THEN '2' WHEN C.TYPE='P' THEN '3' WHEN C.TYPE='U' THEN '4' ELSE '0' END AS DTYPE,
  SYSIBM.RTRIM(C.TABSCHEMA) AS DSCHEMA, SYSIBM.RTRIM(C.CONSTNAME) AS DNAME,
  T.TYPE AS BTYPE, SYSIBM.RTRIM(T.TABSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(T.TABNAME) AS BNAME,
  SMALLINT(0) AS MUTUAL, C.TABNAME AS DVER, '' AS BVER,
  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME
  FROM SYSCAT.TABCONST C
  JOIN SYSCAT.TABLES T ON C.TABSCHEMA = T.TABSCHEMA AND C.TABNAME = T.TABNAME
  WHERE C.TYPE<>'I'
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							null, null, new string[] { "C.TABSCHEMA", "C.TABNAME", "C.CONSTNAME", "''" },
							new string[] { "T.TABSCHEMA", "''", "T.TABNAME", "T.TYPE" }
							, new SQLObject[] { SQLObject.LikeConstraintForeignKey, SQLObject.LikeConstraintPrimaryKey, SQLObject.LikeConstraintUnique, SQLObject.LikeConstraintCheck }
							, new SQLObject[] { SQLObject.LikeSqlTable, SQLObject.LikeNickname }) ,
						new QueryReferenceParms(QueryInd.References_FK2PK,
							@"
  SELECT '1' AS DTYPE, SYSIBM.RTRIM(R.TABSCHEMA) AS DSCHEMA, SYSIBM.RTRIM(R.CONSTNAME) AS DNAME,
  CASE WHEN TC.TYPE='P' THEN '3' WHEN TC.TYPE='U' THEN '4' ELSE '0' END AS BTYPE,
  SYSIBM.RTRIM(R.REFTABSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(R.REFKEYNAME) AS BNAME,
  SMALLINT(0) AS MUTUAL, R.TABNAME AS DVER, R.REFTABNAME AS BVER,
  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME
  FROM SYSCAT.REFERENCES R
  JOIN SYSCAT.TABCONST TC ON R.REFTABSCHEMA = TC.TABSCHEMA AND R.REFTABNAME = TC.TABNAME AND R.REFKEYNAME = TC.CONSTNAME
  WHERE 1=1
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							null, null, new string[] { "R.TABSCHEMA", "R.TABNAME", "R.CONSTNAME", "''" },
							new string[] { "R.REFTABSCHEMA", "R.REFTABNAME", "R.REFKEYNAME", "''" }
							, new SQLObject[] { SQLObject.LikeConstraintForeignKey }
							, new SQLObject[] { SQLObject.LikeConstraintUnique, SQLObject.LikeConstraintPrimaryKey }) ,
						new QueryReferenceParms(QueryInd.References_ModuleAlias2Module,
							@"
SELECT 'u' AS dtype, ma.moduleschema AS dschema, ma.modulename AS dname, 'm' AS btype, mo.moduleschema AS bschema, mo.modulename AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename,
  CAST(NULL as char(1)) AS broutinename
  FROM syscat.modules mo
  JOIN syscat.modules ma ON ma.base_moduleschema = mo.moduleschema AND ma.base_modulename = mo.modulename
  WHERE mo.moduletype = 'M'
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							CNSVersion.V9_7, null, new string[] { "ma.moduleschema", "''", "ma.modulename", "'u'" },
							new string[] { "mo.moduleschema", "''", "mo.modulename", "btype" }
							, new SQLObject[] { SQLObject.LikeSqlAlias }
							, new SQLObject[] { SQLObject.LikeSqlModule }) ,
						new QueryReferenceParms(QueryInd.References_SequenceAlias2Sequence,
							@"
SELECT 'q' AS dtype, sa.SEQSCHEMA AS dschema, sa.SEQNAME AS dname, 'Q' AS btype, sb.SEQSCHEMA AS bschema, sb.SEQNAME AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename,
  CAST(NULL as char(1)) AS broutinename
  FROM syscat.sequences sb
  JOIN syscat.sequences sa ON sa.BASE_SEQSCHEMA = sb.SEQSCHEMA AND sa.BASE_SEQNAME = sb.SEQNAME
  WHERE sb.SEQTYPE = 'S'
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							CNSVersion.V9_7, null, new string[] { "sa.SEQSCHEMA", "''", "sa.SEQNAME", "'q'" },
							new string[] { "sb.SEQSCHEMA", "''", "sb.SEQNAME", "btype" }
							, new SQLObject[] { SQLObject.LikeSqlAlias }
							, new SQLObject[] { SQLObject.LikeSqlSequence }) ,
						new QueryReferenceParms(QueryInd.References_Versioning2Table,
							@"
  SELECT '0' dtype, sysibm.rtrim(tabschema) dschema, tabname dname,
  'T' AS btype, historytabschema bschema, historytabname bname,
  smallint(0) AS mutual, '' as dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename,
  CAST(NULL as char(1)) AS broutinename
  from syscat.periods
  where historytabname is not null
--#>ClauseExtension
  AND ( 1=0 )
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							CNSVersion.V10_0, null, new string[] { "tabschema", "''", "tabname", "''" },
							new string[] { "historytabschema", "''", "historytabname", "'T'" }
							, new SQLObject[] { SQLObject.LikeVersioning }
							, new SQLObject[] { SQLObject.LikeSqlTable }) ,
						new QueryReferenceParms(QueryInd.References_Table2SecurityPolicy,
							@"
select t.type as dtype, t.tabschema as dschema, t.tabname as dname,
  '5' as btype, CAST(NULL as char(1)) as bschema, sp.secpolicyname as bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
from syscat.tables t
inner join syscat.securitypolicies sp on sp.secpolicyid = t.secpolicyid
WHERE 1=1
--#>ClauseExtension
AND ( 1=0 )
--#<ClauseExtension
for read only with ur", 
							arClauseExtension,
							CNSVersion.V9_0, null, new string[] { "t.tabschema", "''", "t.tabname", "t.type" },
							new string[] { "''", "''", "sp.secpolicyname", "''" }
							, new SQLObject[] { SQLObject.LikeSqlTable }
							, new SQLObject[] { SQLObject.LikeSecurityPolicy }) ,
						new QueryReferenceParms(QueryInd.References_Table2SecurityLabel,
							@"
select 'T' as dtype, c.tabschema as dschema, c.tabname as dname,
  '6' as btype, sp.secpolicyname as bschema, c.seclabelname as bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver,
  0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename
from syscat.columns c
inner join syscat.tables t on t.tabschema = c.tabschema and t.tabname = c.tabname
inner join syscat.securitypolicies sp on sp.secpolicyid = t.secpolicyid
where c.seclabelname is not null
--#>ClauseExtension
AND ( 1=0 )
--#<ClauseExtension
for read only with ur", 
							arClauseExtension,
							CNSVersion.V9_0, null, new string[] { "c.tabschema", "''", "c.tabname", "'T'" },
							new string[] { "sp.secpolicyname", "''", "c.seclabelname", "''" }
							, new SQLObject[] { SQLObject.LikeSqlTable }
							, new SQLObject[] { SQLObject.LikeSecurityLabel }) ,
						new QueryReferenceParms(QueryInd.References_SecurityLabel2SecurityPolicy,
							@"
select '6' as dtype, sp.secpolicyname as dschema, sl.seclabelname as dname,
  '5' as btype, CAST(NULL as char(1)) as bschema, sp.secpolicyname as bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, 
  CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename  
from syscat.securitylabels sl
inner join syscat.securitypolicies sp on sp.secpolicyid = sl.secpolicyid
where 1=1
--#>ClauseExtension
AND ( 1=0 )
--#<ClauseExtension
for read only with ur", 
							arClauseExtension,
							CNSVersion.V9_0, null, new string[] { "sp.secpolicyname", "''", "sl.seclabelname", "''" },
							new string[] { "''", "''", "sp.secpolicyname", "''" }
							, new SQLObject[] { SQLObject.LikeSecurityLabel }
							, new SQLObject[] { SQLObject.LikeSecurityPolicy }) ,
						new QueryReferenceParms(QueryInd.References_SecurityPolicy2SecurityLabelComponent,
							@"
select '5' as dtype, CAST(NULL as char(1)) as dschema, sp.secpolicyname as dname,
  '7' as btype, CAST(NULL as char(1)) as bschema, slc.compname as bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, 
  CAST(NULL as char(1)) AS droutinename, CAST(NULL as char(1)) AS broutinename  
from syscat.securitypolicycomponentrules spcr
inner join syscat.securitylabelcomponents slc on slc.compid = spcr.compid
inner join syscat.securitypolicies sp on sp.secpolicyid = spcr.secpolicyid
where 1=1
--#>ClauseExtension
AND ( 1=0 )
--#<ClauseExtension
for read only with ur", 
							arClauseExtension,
							CNSVersion.V9_0, null, new string[] { "''", "''", "sp.secpolicyname", "''" },
							new string[] { "''", "''", "slc.compname", "''" }
							, new SQLObject[] { SQLObject.LikeSecurityPolicy }
							, new SQLObject[] { SQLObject.LikeSecurityLabelComponent }) ,
						new QueryReferenceParms(QueryInd.References_PlSqlPackage2Table,
							@"SELECT '8' AS dtype, m.MODULESCHEMA AS dschema, m.MODULENAME AS dname, t.type AS btype, t.tabschema AS bschema, t.tabname AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename,
  CAST(NULL as char(1)) AS broutinename
  FROM syscat.routinedep d
  INNER JOIN syscat.tables t ON  t.tabschema = d.BSCHEMA AND t.TABNAME = d.BNAME and d.BTYPE in ('A', 'H', 'L', 'N', 'O', 'S', 'T', 'U', 'V', 'W')
  INNER JOIN syscat.modules m ON m.MODULETYPE = 'P' and  m.MODULESCHEMA = d.ROUTINESCHEMA and m.MODULENAME = d.ROUTINEMODULENAME
  WHERE 1=1
--#>ClauseExtension
  AND (t.tabschema = {0} OR m.MODULESCHEMA = {0})
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							CNSVersion.V9_7, null, new string[] { "m.moduleschema", "''", "m.modulename", "''" },
							new string[] { "t.tabschema", "''", "t.tabname", "t.type" }
							, new SQLObject[] { SQLObject.LikeSqlPackageUDB }
							, new SQLObject[] { SQLObject.LikeSqlAlias, SQLObject.LikeSqlTable, SQLObject.LikeSqlView
								, SQLObject.LikeNickname }) ,
						new QueryReferenceParms(QueryInd.References_Datatype2Table,
							@"
SELECT case when dt.metatype = 'C' then '>' when dt.metatype = 'F' then '<' else dt.metatype end as dtype,
  case when d.btype = '*' then 'T' else d.btype end AS btype,
  d.TYPESCHEMA AS dschema, d.TYPENAME AS dname, d.BSCHEMA AS bschema, d.BNAME AS bname,
  smallint(0) AS mutual, '' AS dver, '' AS bver, 0 AS dparcount, 0 AS bparcount, CAST(NULL as char(1)) AS droutinename,
  CAST(NULL as char(1)) AS broutinename
  FROM syscat.datatypedep d
  INNER JOIN syscat.datatypes dt ON  d.TYPESCHEMA = dt.TYPESCHEMA and  d.TYPENAME = dt.TYPENAME
  WHERE coalesce(d.TYPEMODULENAME,'') = '' and coalesce(d.BMODULENAME ,'') = '' 
--#>ClauseExtension
  AND (d.typeschema = {0} OR d.bschema = {0})
--#<ClauseExtension
  FOR READ ONLY WITH UR", 
							arClauseExtension,
							CNSVersion.V9_7, null, new string[] { "d.typeschema", "''", "d.typename", "''" },
							new string[] { "d.bschema", "''", "d.bname", "d.btype" }
							, new SQLObject[] { SQLObject.LikeSqlRowType, SQLObject.LikeSqlCursorType }
							, new SQLObject[] { SQLObject.LikeSqlAlias, SQLObject.LikeSqlTable, SQLObject.LikeSqlView
								, SQLObject.LikeNickname }) ,
						new QueryReferenceParms(QueryInd.References_Var2UDB,
							@"
select * from
      (select varschema dschema, VARMODULENAME dver, VARNAME dname, 'v' dtype,
      BSCHEMA, BMODULENAME bver, BNAME, case when BTYPE = 'R' THEN '<' ELSE BTYPE end BTYPE from syscat.variabledep)s
      where dschema NOT LIKE 'SYS%' AND BSCHEMA NOT LIKE 'SYS%'
--#>ClauseExtension
--#<ClauseExtension
FOR READ ONLY WITH UR", 
							arClauseExtension,
							CNSVersion.V9_7, null, new string[] { "d.typeschema", "''", "d.typename", "''" },
							new string[] { "d.bschema", "''", "d.bname", "d.btype" }
							, new SQLObject[] { SQLObject.LikeSqlVariable }
							, new SQLObject[] { SQLObject.LikeSqlVariable, SQLObject.LikeSqlAlias, SQLObject.LikeSqlUDX
								, SQLObject.LikeSqlProc, SQLObject.LikeNickname, SQLObject.LikeSqlUDT
								, SQLObject.LikeSqlRowType, SQLObject.LikeSqlView, SQLObject.LikeSqlSequence }) ,
						new QueryParms(QueryInd.UserOptions,
							@"SELECT authid, servername, option, setting 
  FROM syscat.useroptions uo
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR"
							) ,
						new QueryParms(QueryInd.RServerOptions,
							@"SELECT '{0}' AS type, so.servername AS name, so.option, so.setting, so.remarks
  FROM syscat.serveroptions so
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", new string[] { '$'.ToString() }
							) ,
						new QueryParms(QueryInd.WrapOptions,
							@"SELECT '{0}' AS type, wo.wrapname AS name, wo.option, wo.setting
  FROM syscat.wrapoptions wo
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", new string[] { '%'.ToString() }
							) ,
						new QueryParms(QueryInd.FnMappingOptions,
							@"SELECT '{0}' AS type, fmo.function_mapping AS name, fmo.option, fmo.setting
  FROM syscat.funcmapoptions fmo
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR READ ONLY WITH UR", new string[] { '|'.ToString() }
							) ,
						new QueryParms(QueryInd.TabOptions,
							@"SELECT t.type, to.tabschema AS schema, to.tabname AS name, to.option, to.setting
  FROM syscat.taboptions to
  INNER JOIN syscat.tables t ON  t.tabschema = to.tabschema AND t.tabname = to.tabname 
  WHERE 1=1
--#>ClauseExtension
  AND to.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							) ,
						new QueryParms(QueryInd.IndexOptions,
							@"SELECT 'I' AS type, io.indschema AS schema, io.indname AS name, io.option, io.setting
  FROM syscat.indexoptions io
  INNER JOIN syscat.indexes is ON  io.indschema = is.indschema AND io.indname = is.indname
  INNER JOIN syscat.tables ts ON  ts.tabschema = is.tabschema AND ts.tabname = is.tabname
  LEFT OUTER JOIN syscat.tabconst tc ON  tc.tabschema = is.indschema AND tc.tabname = is.tabname AND tc.constname = is.indname
  WHERE 1=1
--#>SystemObjects
  AND is.user_defined = 1
  AND ( ts.type <> 'N' OR ( tc.constname IS NULL AND is.uniquerule <> 'P' ) )
--#<SystemObjects
--#>ClauseExtension
  AND io.indschema  = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							) ,
						new QueryParms(QueryInd.ProcOptions,
							@"SELECT 'P' AS type, procschema AS schema, procname AS name, option, setting
  FROM syscat.procoptions po
  WHERE 1=1
--#>ClauseExtension
  AND po.procschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							, null, CNSVersion.V9_0, 0) ,
						new QueryParms(QueryInd.ColOptions,
							@"SELECT t.type AS parenttype, co.tabschema AS parentschema, co.tabname AS parentname, co.colname AS id, co.option, co.setting
  FROM syscat.coloptions co
  INNER JOIN syscat.tables t ON  t.tabschema = co.tabschema AND t.tabname = co.tabname 
  WHERE 1=1
--#>ClauseExtension
  AND co.tabschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							) ,
						new QueryParms(QueryInd.ProcParmOptions,
							@"SELECT 'P' AS parenttype, ppo.procschema AS parentschema, ppo.procname AS parentname, CAST(ppo.ordinal AS CHAR(3)) AS id, ppo.option, ppo.setting 
  FROM syscat.procparmoptions ppo
  WHERE 1=1
--#>ClauseExtension
  AND ppo.procschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", arClauseExtension
							, null, CNSVersion.V9_0, 1) ,
					};
				}
				// Every call after the first returns the same array instance, so all callers share
				// one set of QueryParms objects and the one arClauseExtension array stored in many
				// of them.
				return s_arQueriesUDB;
			}
		}
		#endregion // Queries
	}
}
