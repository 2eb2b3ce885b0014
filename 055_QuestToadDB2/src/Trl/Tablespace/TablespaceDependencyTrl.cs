/*
 * Finds, for one tablespace named by a TRL string, the catalog objects the tablespace uses and the
 * objects that use it. It covers the platform the code calls LUW (connection type "DB2") and the
 * DB2ZOS platform. Init builds static Sql objects once, and each holds query variants tagged with
 * a platform and a version. The constructor turns the TRL into parameter arrays.
 * GenerateDependUses and GenerateDependUsedBy pick queries by platform and version and pass each
 * to TrlUtil.CreateDependencyCollection with one of four handlers, which caption, rename,
 * translate and hide result columns. Init must run before either Generate method, because both
 * read the static fields.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.Cresc;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	/// <summary>
	/// Dependency node for a single tablespace; it also supplies its tree images through
	/// ITrlImages.
	/// </summary>
	internal sealed class TablespaceDependencyTrl : DB2DependencyTrl, ITrlImages
	{
		#region SQL

		/// <summary>
		/// Shared by every instance and null until Init runs. The DB2ZOS variants use positional
		/// markers for the tablespace and then the database. Most LUW variants take the tablespace
		/// name only.
		/// </summary>
		private static Sql sqlUsesDatabase;
		private static Sql sqlUsesBufferpool;
		private static Sql sqlUsesStorageGroup;
        private static Sql sqlUsesDbPartitionGroup;
	    
		private static Sql sqlUsedByTable;
		private static Sql sqlUsedByIndex;
		private static Sql sqlUsedByProcedure;
        private static Sql sqlUsedByNativeSQLProcedure;
		private static Sql sqlUsedByPlan;
		private static Sql sqlUsedByPackage;
		private static Sql sqlUsedByTrigger;

		#endregion

		#region Constructor / init

		/// <summary>
		/// Hides the base Init. Only sqlUsesBufferpool is tested, but every field is assigned in
		/// the same block, so that one check stands for all of them and a repeated call does
		/// nothing.
		/// </summary>
		public static new void Init()
		{
			if(sqlUsesBufferpool == null)
			{
				// LUW bufferpool: joins the tablespace to syscat.bufferpools on bufferpoolid.
				// Schema is null and SPECIFIC NAME is empty, so the columns line up with the other
				// LUW uses queries.
				sqlUsesBufferpool = new Sql(typeof(TablespaceDependencyTrl), "UsesBufferpool", "Uses Bufferpool", @" SELECT DISTINCT cast(null as varchar(128)) as Schema, sysibm.rtrim(bp.bpname) as Name,  cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Bufferpool' as ""OBJECT TYPE""  FROM syscat.tablespaces ts, syscat.bufferpools bp WHERE ts.tbspace = ?  AND ts.bufferpoolid = bp.bufferpoolid ORDER BY 2 FOR FETCH ONLY WITH UR", "DB2", "8.1");
				// Reads sgname straight from syscat.tablespaces, and rows without a storage group
				// are dropped. This is the only variant and it is tagged 10.0, which is why
				// GenerateDependUses runs it only at major version 10 or later.
				sqlUsesStorageGroup = new Sql(typeof(TablespaceDependencyTrl), "UsesStorageGroup", "Uses Storage Group", @"
SELECT DISTINCT cast(null as varchar(128)) as Schema, sysibm.rtrim(sgname) as Name, 
    cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Storage Group' as ""OBJECT TYPE"" 
FROM syscat.tablespaces ts
WHERE ts.tbspace = ? and ts.sgname is not null
ORDER BY 2
FOR FETCH ONLY WITH UR", "DB2", "10.0");

                // Joins the tablespace to syscat.dbpartitiongroups by group name, returning that
                // one partition group.
                sqlUsesDbPartitionGroup = new Sql(typeof(TablespaceDependencyTrl), "UsesDbPartitionGroup", "Uses Database Partition Group", @" SELECT DISTINCT CAST(NULL AS VARCHAR(128)) AS SCHEMA, SYSIBM.RTRIM(DPG.DBPGNAME) AS NAME,  CAST('' AS VARCHAR(128)) AS ""SPECIFIC NAME"", 'DBPARTITIONGROUP' AS ""OBJECT TYPE""  FROM SYSCAT.TABLESPACES TS, SYSCAT.DBPARTITIONGROUPS DPG WHERE TS.TBSPACE = ?  AND TS.DBPGNAME = DPG.DBPGNAME ORDER BY 2 FOR FETCH ONLY WITH UR", "DB2", "8.1");

				// Reads no catalog table. The CTE echoes both markers and returns the second one,
				// the database part of the TRL, as a single Database row. For example, parameters
				// {"TS1", "DB1"} yield one row with NAME "DB1".
				sqlUsesDatabase = new Sql(typeof(TablespaceDependencyTrl), "UsesDatabase", "Uses Database", @" with param (TS, TS_DB) as  (  select cast(? as varchar(128)), cast(? as varchar(128)) from sysibm.sysdummy1  )  select cast(null as varchar(128)) as OWNER, cast(TS_DB as varchar(254)) as NAME,  'Database' as TYPE  from param  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
				// DB2ZOS bufferpool from SYSIBM.SYSTABLESPACE. It filters on NAME and then DBNAME,
				// the same order as parameters1.
				sqlUsesBufferpool.Add(@" SELECT DISTINCT  cast(null as varchar(128)) as OWNER, BPOOL as NAME, 'Bufferpool' as TYPE  FROM SYSIBM.SYSTABLESPACE  WHERE NAME = ?  AND DBNAME = ?  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
				// DB2ZOS storage group from SYSTABLEPART, using only parts with STORTYPE 'I'.
				// DISTINCT collapses partitions that share one group into a single row.
				sqlUsesStorageGroup.Add(@" SELECT DISTINCT  cast(null as varchar(128)) as OWNER, STORNAME as NAME, 'Storage Group' as TYPE FROM SYSIBM.SYSTABLEPART  WHERE TSNAME = ?  AND DBNAME = ?  AND STORTYPE = 'I'  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

				// LUW tables whose data, index or long data sits in the tablespace. The single
				// named marker @Parameters1 is repeated instead of using positional markers.
				sqlUsedByTable = new Sql(typeof(TablespaceDependencyTrl), "UsedByTable", "Used By Table", @" SELECT sysibm.rtrim(tabschema) as schema, sysibm.rtrim(tabname) as name,  cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Table' as ""OBJECT TYPE""  FROM syscat.tables  WHERE type in ( 'S', 'T', 'U', 'H')  AND (tbspace = cast(@Parameters1 as varchar(128)) OR index_tbspace = cast(@Parameters1 as varchar(128)) OR long_tbspace  = cast(@Parameters1 as varchar(128)) )  ORDER BY 1, 2  FOR FETCH ONLY WITH UR", "DB2", "8.1");
				// The 9.0 variant also reaches tables whose tbspace is null. It does this through
				// syscat.datapartitions, matching a partition's data or long tablespace id against
				// the id looked up for the tablespace name.
				sqlUsedByTable.Add(@"
                    SELECT sysibm.rtrim (tabschema) AS schema,
                           sysibm.rtrim (tabname) AS name,
                           cast ('' AS VARCHAR (128)) AS ""SPECIFIC NAME"",
                           'Table' AS ""OBJECT TYPE""
                      FROM syscat.tables
                     WHERE type IN ('S', 'T', 'U', 'H')
                       AND (   tbspace = cast (@Parameters1 AS VARCHAR (128))
                            OR index_tbspace = cast (@Parameters1 AS VARCHAR (128))
                            OR long_tbspace = cast (@Parameters1 AS VARCHAR (128)))
                        OR (    tbspace IS NULL
                            AND ((tabschema, tabname) =
                                  ANY (SELECT dp.tabschema, dp.tabname FROM syscat.datapartitions dp
                                        WHERE dp.tbspaceid = 
                                                 (SELECT TBSPACEID FROM syscat.tablespaces
                                                   WHERE tbspace = cast (@Parameters1 AS VARCHAR (128)))
                                           OR dp.long_tbspaceid =
                                                 (SELECT TBSPACEID FROM syscat.tablespaces
                                                   WHERE tbspace = cast (@Parameters1 AS VARCHAR (128)))
                                      )
                                )
                            )
                    ORDER BY 1, 2
                    FOR FETCH ONLY WITH UR", "DB2", "9.0");
                // The 9.7 variant also matches dp.index_tbspaceid. It returns the raw TYPE code
                // instead of the 'Table' literal, and UsedByQueryDoneLUW turns that code into a
                // label.
                sqlUsedByTable.Add(@"
                    SELECT sysibm.rtrim (tabschema) AS schema,
                           sysibm.rtrim (tabname) AS name,
                           cast ('' AS VARCHAR (128)) AS ""SPECIFIC NAME"",
                           TYPE AS ""OBJECT TYPE""
                      FROM syscat.tables
                     WHERE type IN ('S', 'T', 'U', 'H')
                       AND (   tbspace = cast (@Parameters1 AS VARCHAR (128))
                            OR index_tbspace = cast (@Parameters1 AS VARCHAR (128))
                            OR long_tbspace = cast (@Parameters1 AS VARCHAR (128)))
                        OR (    tbspace IS NULL
                            AND ((tabschema, tabname) =
                                  ANY (SELECT dp.tabschema, dp.tabname FROM syscat.datapartitions dp
                                        WHERE dp.tbspaceid = 
                                                 (SELECT TBSPACEID FROM syscat.tablespaces
                                                   WHERE tbspace = cast (@Parameters1 AS VARCHAR (128)))
                                           OR dp.long_tbspaceid =
                                                 (SELECT TBSPACEID FROM syscat.tablespaces
                                                   WHERE tbspace = cast (@Parameters1 AS VARCHAR (128)))
                                           OR dp.index_tbspaceid =
                                                 (SELECT TBSPACEID FROM syscat.tablespaces
                                                   WHERE tbspace = cast (@Parameters1 AS VARCHAR (128)))
                                      )
                                )
                            )
                    ORDER BY 1, 2
                    FOR FETCH ONLY WITH UR", "DB2", "9.7");
                // Same as the 9.7 variant, plus a CONTROL column.
                sqlUsedByTable.Add(@"
                    SELECT sysibm.rtrim (tabschema) AS schema,
                           sysibm.rtrim (tabname) AS name,
                           cast ('' AS VARCHAR (128)) AS ""SPECIFIC NAME"",
                           TYPE AS ""OBJECT TYPE"",
                           CONTROL
                      FROM syscat.tables
                     WHERE type IN ('S', 'T', 'U', 'H')
                       AND (   tbspace = cast (@Parameters1 AS VARCHAR (128))
                            OR index_tbspace = cast (@Parameters1 AS VARCHAR (128))
                            OR long_tbspace = cast (@Parameters1 AS VARCHAR (128)))
                        OR (    tbspace IS NULL
                            AND ((tabschema, tabname) =
                                  ANY (SELECT dp.tabschema, dp.tabname FROM syscat.datapartitions dp
                                        WHERE dp.tbspaceid = 
                                                 (SELECT TBSPACEID FROM syscat.tablespaces
                                                   WHERE tbspace = cast (@Parameters1 AS VARCHAR (128)))
                                           OR dp.long_tbspaceid =
                                                 (SELECT TBSPACEID FROM syscat.tablespaces
                                                   WHERE tbspace = cast (@Parameters1 AS VARCHAR (128)))
                                           OR dp.index_tbspaceid =
                                                 (SELECT TBSPACEID FROM syscat.tablespaces
                                                   WHERE tbspace = cast (@Parameters1 AS VARCHAR (128)))
                                      )
                                )
                            )
                    ORDER BY 1, 2
                    FOR FETCH ONLY WITH UR", "DB2", "10.0");
				
                // LUW indexes whose TbSpaceID equals the tablespace's id. The single marker
                // matches parameters2.
                sqlUsedByIndex = new Sql(typeof(TablespaceDependencyTrl), "UsedByIndex", "Used By Index", " select i.IndSchema as SCHEMA, cast(i.IndName as varchar(254)) as NAME, cast('' as varchar(128)) as \"SPECIFIC NAME\", 'Index' as \"OBJECT TYPE\"  from Syscat.Tablespaces t, Syscat.Indexes i  where t.tbspace = ?  and i.TbSpaceID = t.TbSpaceID  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                // The 9.7 variant unions whole-index placement with index partitions placed
                // through INDPARTITIONTBSPACEID. The TBSPACE filter is applied only after the
                // union, and UNION drops an index that is found both ways.
                sqlUsedByIndex.Add(
                    "WITH INDEXES (SCHEMA, NAME, \"SPECIFIC NAME\", \"OBJECT TYPE\", TBSPACEID, TBSPACE) AS ( " + 
                    "SELECT I.INDSCHEMA AS SCHEMA, CAST(I.INDNAME AS VARCHAR(254)) AS NAME, CAST('' AS VARCHAR(128)) AS \"SPECIFIC NAME\", 'INDEX' AS \"OBJECT TYPE\", T.TBSPACEID AS TBSPACEID, T.TBSPACE AS TBSPACE FROM SYSCAT.TABLESPACES T, SYSCAT.INDEXES I WHERE I.TBSPACEID = T.TBSPACEID " + 
                    "UNION SELECT DISTINCT IP.INDSCHEMA AS SCHEMA, CAST(IP.INDNAME AS VARCHAR(254)) AS NAME, CAST('' AS VARCHAR(128)) AS \"SPECIFIC NAME\", 'INDEX' AS \"OBJECT TYPE\", T.TBSPACEID AS TBSPACEID, T.TBSPACE AS TBSPACE FROM SYSCAT.TABLESPACES T, SYSCAT.INDEXPARTITIONS IP WHERE IP.INDPARTITIONTBSPACEID = T.TBSPACEID " +
                    ") " + 
                    "SELECT SCHEMA, NAME, \"SPECIFIC NAME\", \"OBJECT TYPE\" FROM INDEXES WHERE TBSPACE = ? ORDER BY 4, 1, 2 ASC FOR FETCH ONLY WITH UR", "DB2", "9.7");

				// DB2ZOS tables: TSNAME comes first, then the database name, resolved to a DBID
				// through sysdatabase. The CASE maps type codes to labels, and a code it does not
				// list gives null.
				sqlUsedByTable.Add(@" SELECT  SYSIBM.RTRIM(TB.CREATOR) as owner,  cast(TB.NAME as varchar(254)) as name,  cast('' as varchar(128)) as ""SPECIFIC NAME"",  CASE TB.TYPE  WHEN 'T' THEN 'Table'  WHEN 'V' THEN 'View'  WHEN 'A' THEN 'Alias'  WHEN 'M' THEN 'MQ Table'  WHEN 'G' THEN 'Global temp table'  WHEN 'X' THEN 'Auxiliary Table'  WHEN 'C' THEN 'C'  END as ""OBJECT TYPE""  FROM SYSIBM.SYSTABLES TB  WHERE  TB.TSNAME = ? AND TB.DBID = (select dbid from sysibm.sysdatabase ss where ss.name = ? )  ORDER BY 4, 1, 2  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
				// Same as the 8.1 variant, plus CONTROL, for 10.0.
				sqlUsedByTable.Add(@" SELECT  SYSIBM.RTRIM(TB.CREATOR) as owner,  cast(TB.NAME as varchar(254)) as name,  cast('' as varchar(128)) as ""SPECIFIC NAME"",  CASE TB.TYPE  WHEN 'T' THEN 'Table'  WHEN 'V' THEN 'View'  WHEN 'A' THEN 'Alias'  WHEN 'M' THEN 'MQ Table'  WHEN 'G' THEN 'Global temp table'  WHEN 'X' THEN 'Auxiliary Table'  WHEN 'C' THEN 'C'  END as ""OBJECT TYPE"",  CONTROL  FROM SYSIBM.SYSTABLES TB  WHERE  TB.TSNAME = ? AND TB.DBID = (select dbid from sysibm.sysdatabase ss where ss.name = ? )  ORDER BY 4, 1, 2  FOR FETCH ONLY WITH UR", "DB2ZOS", "10.0");
				// SQL procedures whose EXTERNAL_NAME matches a dependent package DNAME. That
				// package must have BNAME (the tablespace) and BQUALIFIER (the database) matching,
				// with BTYPE P or R.
				sqlUsedByProcedure = new Sql(typeof(TablespaceDependencyTrl), "UsedByProcedure", "Used By Procedure", @" SELECT distinct SYSIBM.RTRIM(p.schema) as owner,   cast(SYSIBM.RTRIM(p.name) as varchar(254)) as name,  SYSIBM.RTRIM(p.specificname) as ""SPECIFIC NAME"", 'Procedure' as ""OBJECT TYPE""  FROM SYSIBM.SYSROUTINES P  WHERE (P.EXTERNAL_NAME) IN (SELECT D.DNAME FROM SYSIBM.SYSPACKDEP D  WHERE D.BTYPE IN ('P', 'R') AND D.BNAME = ? AND D.BQUALIFIER = ?)  AND P.LANGUAGE = 'SQL'  AND P.ROUTINETYPE = 'P'  ORDER BY 4, 1, 2  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
                // Native procedures, those with origin 'N'. They are matched to sysibm.syspackage
                // by collid, specific name and version, where the package contoken appears in a
                // dependency row on the tablespace.
                sqlUsedByNativeSQLProcedure = new Sql(typeof(TablespaceDependencyTrl), "UsedByNativeSQLProcedure", "Used By Native SQL Procedure", @" select SYSIBM.RTRIM(r.Schema) as owner, cast(r.name as varchar(254)) as name, cast(r.SpecificName as varchar(128)) as ""SPECIFIC NAME"", 'Procedure' as ""OBJECT TYPE""  from Sysibm.SysRoutines r  where r.origin = 'N' and (r.collid, r.specificname, r.version) in  ( select p.collid, p.name, p.version from sysibm.syspackage p  where (p.contoken) in  ( select d.dcontoken from sysibm.syspackdep d  where D.BName = ? and D.BQualifier = ? and D.BType IN ('P', 'R') ) )  ORDER BY 4, 1, 2  FOR FETCH ONLY WITH UR", "DB2ZOS", "9.0");
				// Plans depending on the tablespace, joined to sysplan by name to get the plan's
				// creator as owner.
				sqlUsedByPlan = new Sql(typeof(TablespaceDependencyTrl), "UsedByPlan", "Used By Plan", @" SELECT distinct  SYSIBM.RTRIM(p.creator) as owner,  cast(SYSIBM.RTRIM(pd.dname) as varchar(254)) as name,  cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Plan' as ""OBJECT TYPE""  FROM sysibm.sysplandep pd  JOIN sysibm.sysplan p  on pd.dname = p.name  WHERE  bname = ? and bcreator = ?  AND ( ( btype = 'R')  OR ( btype = 'P') )  ORDER BY 4, 1, 2  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
				// NAME is dname, a dot, then version. SPECIFIC NAME carries the contoken as a hex
				// literal, so a HEX result of 1A2B gives X'1A2B'. Matching collid, name and
				// contoken ties each dependency row to its own package version.
				sqlUsedByPackage = new Sql(typeof(TablespaceDependencyTrl), "UsedByPackage", "Used By Package", @" SELECT distinct  SYSIBM.RTRIM(dcollid) as owner,  cast(SYSIBM.RTRIM(dname) || '.' || version as varchar(254)) as name,  cast('X''' || HEX(dcontoken) || '''' as varchar(128)) as ""SPECIFIC NAME"",  'Package' as ""OBJECT TYPE""  FROM  sysibm.syspackdep,  sysibm.syspackage  WHERE  bname = ? and bqualifier = ?  AND ( ( btype = 'R')  OR ( btype = 'P') )  AND collid = dcollid  AND name = dname  AND contoken = dcontoken  ORDER BY 4, 1, 2  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
				// The CTE holds (TS, TS_DB), so each marker is bound only once. It unions trigger
				// packages (DTYPE 'T') depending on the tablespace with triggers defined on tables
				// stored in it, and UNION drops a trigger found both ways.
				sqlUsedByTrigger = new Sql(typeof(TablespaceDependencyTrl), "UsedByTrigger", "Used By Trigger", @" with result (TS, TS_DB) as (  select cast(? as varchar(128)), cast(? as varchar(128)) from sysibm.sysdummy1 )  SELECT DISTINCT  SYSIBM.RTRIM(DCOLLID) as owner,  cast(DNAME as varchar(254)) as name,  cast('' as varchar(128)) as ""SPECIFIC NAME"",  'Trigger' as ""OBJECT TYPE""  FROM sysibm.syspackdep  WHERE  (BQUALIFIER, BNAME) in (select TS_DB, TS from result)  AND BTYPE IN ('R', 'P' )  AND DTYPE =  'T'  UNION  SELECT DISTINCT  SYSIBM.RTRIM(g.schema) as owner,  cast(g.name as varchar(254)) as name,  cast('' as varchar(128)) as ""SPECIFIC NAME"",  'Trigger' as ""OBJECT TYPE""  FROM sysibm.systables t, sysibm.systriggers g  WHERE  (t.dbname, t.tsname) in (select TS_DB, TS from result)  AND t.creator = g.tbowner  AND t.name = g.tbname  ORDER BY 4, 1, 2  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
			}
		}

		public TablespaceDependencyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
            base.HelpFile = "Toad.chm";
            base.HelpTopic = "1003";
			// The description is built from the base Parser's Schema and DatabaseObject, formatted
			// after the TableSpace label.
			this.Description = Global.GetString("{0} {1}.{2}",GlobalString.TableSpace, Parser.Schema, Parser.DatabaseObject);

			// A second parse of the same TRL supplies the bound values. parameters1 holds the
			// object name and then the schema part, which the DB2ZOS queries bind as tablespace
			// and then database. parameters2 holds the object name alone, for queries with a
			// single marker.
			TrlParser p = new TrlParser(trl);
			parameters1 = new object[] {p.DatabaseObject, p.Schema};
			parameters2 = new object[] {p.DatabaseObject};
		}
		private readonly object[] parameters1;
		private readonly object[] parameters2;

		#endregion

		#region Generate

		/// <summary>
		/// Each query gets its own location under /USEDBY, ending in SQL followed by a number. The
		/// numbering restarts for each platform, so SQL2 means indexes on LUW but procedures on
		/// DB2ZOS. The results are concatenated in the order they are added.
		/// </summary>
		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection usedBy = new TrlCollection();
			if(Connection.Type == "DB2")
			{
				// The table query receives both elements of parameters1 while it refers only to
				// @Parameters1; the index query receives parameters2.
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL1", Connection, sqlUsedByTable, parameters1, UsedByQueryDoneLUW));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL2", Connection, sqlUsedByIndex, parameters2, UsedByQueryDoneLUW));
			}
			else
			{
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL1", Connection, sqlUsedByTable, parameters1, UsedByQueryDone));
				usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL2", Connection, sqlUsedByProcedure, parameters1, UsedByQueryDone));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL3", Connection, sqlUsedByPlan, parameters1, UsedByQueryDone));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL4", Connection, sqlUsedByPackage, parameters1, UsedByQueryDone));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL5", Connection, sqlUsedByTrigger, parameters1, UsedByQueryDone));
                // Native SQL procedures are queried only at major version 9 or later, which
                // matches the 9.0 tag of the only variant.
                if (Connection.Version.Major >= 9)
                {
                    usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL6", Connection, sqlUsedByNativeSQLProcedure, parameters1, UsedByQueryDone));
                }
			}	
			return usedBy;
		}

		/// <summary>
		/// Works like GenerateDependUsedBy but under /USES. The LUW queries bind only the
		/// tablespace name, while the DB2ZOS queries bind tablespace and database.
		/// </summary>
		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection uses = new TrlCollection();
			if(Connection.Type == "DB2")
			{
                uses.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USES/SQL1", Connection, sqlUsesBufferpool, parameters2, UsesQueryDoneLUW));
                uses.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USES/SQL2", Connection, sqlUsesDbPartitionGroup, parameters2, UsesQueryDoneLUW));
                // Gated at major version 10 because the LUW storage group query exists only in its
                // 10.0 variant.
                if (Connection.Version.Major >= 10)
                {
                    uses.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USES/SQL3", Connection, sqlUsesStorageGroup, parameters2, UsesQueryDoneLUW));
                }
			}
			else
			{
				uses.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USES/SQL1", Connection, sqlUsesDatabase, parameters1, UsesQueryDone));
				uses.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USES/SQL2", Connection, sqlUsesBufferpool, parameters1, UsesQueryDone));
				uses.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USES/SQL3", Connection, sqlUsesStorageGroup, parameters1, UsesQueryDone));
			}	
			return uses;
		}

		/// <summary>
		/// Returns early when the sender carries no table. The blank substitution is bracketed by
		/// BeginLoadData and EndLoadData, and it covers SCHEMA because the LUW uses queries return
		/// a null Schema in every row.
		/// </summary>
		public void UsesQueryDoneLUW(object sender, EventArgs e)
		{
			FastData.FastTable ft = TrlUtil.GetDataTable(sender);
			if (ft == null)
			{
				return;
			}

			ft.BeginLoadData();
			TrlUtil.SetBlankInsteadOfEmpty(ft, new string[] { "SCHEMA", "NAME" });
			ft.EndLoadData();

			TrlUtil.SetColumnCaption(ft, "NAME", Global.GetString("Name"));
			TrlUtil.SetColumnCaption(ft, "SCHEMA", Global.GetString("Schema"));
            // Passes the TYPE column with the name OBJECT TYPE and the object-type caption.
            TrlUtil.SetColumnName(ft, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
		}

		/// <summary>
		/// The DB2ZOS uses queries return OWNER as null in every row, so that column is hidden
		/// after captioning.
		/// </summary>
		public void UsesQueryDone(object sender, EventArgs e)
		{
			FastData.FastTable ft = TrlUtil.GetDataTable(sender);
			if (ft == null) return;

			TrlUtil.SetColumnCaption(ft, "NAME", Global.GetString("Name"));
			TrlUtil.SetColumnCaption(ft, "OWNER", Global.GetString("Owner"));
            // TYPE is passed with OBJECT TYPE here, before TranslateDB2ObjectTypeName addresses
            // the column by the name OBJECT TYPE; reversing the two calls would change which name
            // the translation is given.
            TrlUtil.SetColumnName(ft, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
			ft.AcceptChanges();

			TrlUtil.HideColumn(ft, "OWNER");
            this.TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");
		}

		/// <summary>
		/// Translates OBJECT TYPE, which holds raw codes from the 9.7-and-later table queries and
		/// the 'Index' or 'INDEX' literal from the index queries. AcceptChanges is called after
		/// that translation.
		/// </summary>
		public void UsedByQueryDoneLUW(object sender, EventArgs e)
		{
			FastData.FastTable ft = TrlUtil.GetDataTable(sender);
			if (ft == null) return;

            TrlUtil.SetColumnCaption(ft, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(ft, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(ft, "OBJECT TYPE", DB2Captions.ObjectType);
			this.TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");
			
            ft.AcceptChanges();
		}

		/// <summary>
		/// BuildNameWithSpecificID runs before translation, so it sees the labels the queries
		/// produced, such as 'Procedure' or 'Package'. Procedures supply a specific name, packages
		/// the hex contoken, and the rest an empty string. SPECIFIC NAME is hidden only after it
		/// has been folded into NAME.
		/// </summary>
		public void UsedByQueryDone(object sender, EventArgs e)
		{
			FastData.FastTable ft = TrlUtil.GetDataTable(sender);
			if (ft == null) return;

            TrlUtil.SetColumnCaption(ft, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(ft, "OWNER", DB2Captions.Owner);
            TrlUtil.SetColumnCaption(ft, "OBJECT TYPE", DB2Captions.ObjectType);
			TrlUtil.BuildNameWithSpecificID(ft, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
			this.TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");
			
			ft.AcceptChanges();

			TrlUtil.HideColumn(ft, "SPECIFIC NAME");
		}

		#endregion 

		/// <summary>
		/// Fixed image index for tablespace nodes.
		/// </summary>
		public int ImageIndex
		{
			get{return 112;}
		}

		public int SelectedImageIndex
		{
			// The selected node reuses the normal image.
			get{return ImageIndex;}
		}

		public int StateImageIndex
		{
			// Returns -1 instead of an image index, so no state image is given.
			get{return -1;}
		}
	}
}
