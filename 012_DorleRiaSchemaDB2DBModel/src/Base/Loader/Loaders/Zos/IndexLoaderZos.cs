/*
 * Loads index metadata from the SYSIBM catalog tables into the DB model in four passes, one per
 * CNS2Loader.QueryInd key. For each key, GetQuery picks SQL that depends on the server version,
 * and GetExtractor returns the row callback that reads that SQL's columns, so the two have to stay
 * in step. IndexesExtractor is the only callback that creates index nodes. The parts, columns and
 * XML pattern callbacks look those nodes up with DB.FindNode, so the Indexes pass has to run
 * before the others. Several reads are gated on the server's major version, matching the columns
 * each query selects at that version.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Zos {
    class IndexLoaderZos : AbstractLoaderZos {
        /// <summary>
        /// Lists the four query kinds this loader answers; both GetQuery and GetExtractor throw
        /// QueryNotSupported for any other key.
        /// </summary>
        public override CNS2Loader.QueryInd[] Keys
        {
            get
            {
                return new[] { CNS2Loader.QueryInd.Indexes, CNS2Loader.QueryInd.IndexParts, CNS2Loader.QueryInd.IndexedColumns, CNS2Loader.QueryInd.IndexXMLPatternsZOS};
            }
	}

	/// <summary>
	/// Returns the catalog query for a key, choosing the older or newer SQL by testing version
	/// against Version9 through IsBetween. If a version falls in neither branch, the case breaks
	/// out and the method returns null, while an unknown key throws. SchemaName is passed along
	/// with the SQL for the {0} placeholder in the ClauseExtension block.
	/// </summary>
	public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, ICNSVersion version) {
		switch (key) {
		    case CNS2Loader.QueryInd.Indexes:
		            if (IsBetween(version, null, Version9)) {
		    // The NULLIF on TBCREATOR yields NULL when the table's creator equals the index
		    // creator (for example, both 'PAYROLL' gives NULL), and IndexesExtractor then falls
		    // back to CREATOR. The Y/N flags are cast to SMALLINT 1/0 so the extractor can read
		    // them with Int16ToBool.
		    return
		        new CNS2Loader.QueryParms(CNS2Loader.QueryInd.Indexes,
		            @"SELECT i.name, SYSIBM.RTRIM(i.creator) AS creator, i.tbname, sysibm.nullif(SYSIBM.RTRIM(i.tbcreator),SYSIBM.RTRIM(i.creator)) AS tbcreator,
  i.uniquerule, sysibm.smallint(CASE WHEN i.clustering = 'Y' THEN 1 ELSE 0 END) AS clustering, sysibm.smallint(CASE WHEN i.clustered = 'Y' THEN 1 ELSE 0 END) AS clustered,
  SYSIBM.RTRIM(i.dbname) as dbname, SYSIBM.RTRIM(i.indexspace) as indexspace, i.bpool, i.pgsize, sysibm.smallint(CASE WHEN i.eraserule = 'Y' THEN 1 ELSE 0 END) AS eraserule,
  sysibm.smallint(CASE WHEN i.closerule = 'Y' THEN 1 ELSE 0 END) AS closerule, sysibm.nullif(SYSIBM.RTRIM(i.createdby),SYSIBM.RTRIM(i.creator)) AS createdby,
  sysibm.rtrim(i.indextype) as INDEXTYPE, i.piecesize, sysibm.smallint(CASE WHEN i.copy = 'Y' THEN 1 ELSE 0 END) AS copy,
  i.remarks, i.padded, i.relcreated, t.type AS tbtype, t.PARTKEYCOLNUM
  FROM sysibm.sysindexes i
  INNER JOIN sysibm.systables t  ON  t.creator = i.tbcreator AND t.name = i.tbname
  WHERE 1=1
--#>SystemObjects
  AND i.uniquerule IN ('D', 'U', 'N', 'P', 'C', 'R', 'G')
--#<SystemObjects
--#>ClauseExtension
  AND i.creator = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR",
		            SchemaName);
		    }
		    // This query selects COMPRESS and IX_EXTENSION_TYPE, which IndexesExtractor reads on
		    // version 9 and later. It selects SPARSE only on version 11 and later, where the
		    // extractor reads that column.
		    if (IsBetween(version, Version9, null)) {
		        // Compared with the older query, this one also right-trims TBNAME, and its
		        // SystemObjects block excludes uniquerule 'X' and table type 'P'. SPARSE is
		        // appended by string concatenation, so the SQL text differs between major versions
		        // 9–10 and 11 and later.
		        return new CNS2Loader.QueryParms(CNS2Loader.QueryInd.Indexes,
		            @"SELECT i.name, SYSIBM.RTRIM(i.creator) AS creator, SYSIBM.RTRIM(i.tbname) as tbname, sysibm.nullif(SYSIBM.RTRIM(i.tbcreator),SYSIBM.RTRIM(i.creator)) AS tbcreator,
  i.uniquerule, sysibm.smallint(CASE WHEN i.clustering = 'Y' THEN 1 ELSE 0 END) AS clustering, sysibm.smallint(CASE WHEN i.clustered = 'Y' THEN 1 ELSE 0 END) AS clustered,
  SYSIBM.RTRIM(i.dbname) as dbname, SYSIBM.RTRIM(i.indexspace) as indexspace, i.bpool, i.pgsize, sysibm.smallint(CASE WHEN i.eraserule = 'Y' THEN 1 ELSE 0 END) AS eraserule,
  sysibm.smallint(CASE WHEN i.closerule = 'Y' THEN 1 ELSE 0 END) AS closerule, sysibm.nullif(SYSIBM.RTRIM(i.createdby),SYSIBM.RTRIM(i.creator)) AS createdby,
  sysibm.rtrim(i.indextype) as INDEXTYPE, i.piecesize, sysibm.smallint(CASE WHEN i.copy = 'Y' THEN 1 ELSE 0 END) AS copy, i.remarks, i.padded, i.relcreated, i.compress,
  t.type AS tbtype, t.PARTKEYCOLNUM, i.IX_EXTENSION_TYPE" + (version.Major >= 11 ? ", i.SPARSE" : "") + @"
--#>v10part
  , i.hash
--#<v10part
   FROM sysibm.sysindexes i
  INNER JOIN sysibm.systables t ON  t.creator = i.tbcreator AND t.name = i.tbname
  WHERE 1=1
--#>SystemObjects
  AND i.uniquerule NOT IN ('X')
  AND t.type NOT IN ('P')
--#<SystemObjects
--#>ClauseExtension
  AND i.creator = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR",
		            SchemaName);
		    }
		            // Reached only when the version fits neither range, so the method falls
		            // through to return null.
		            break;
		    case CNS2Loader.QueryInd.IndexParts:
		        // Left-joins SYSTABLEPART on database, tablespace and partition number to fetch
		        // LIMITKEY, which stays NULL when no table partition matches. Because of the ORDER
		        // BY, partition 0 comes before 1, 2 and so on, and IndexesPartsExtractor appends
		        // non-zero partitions in that arrival order.
		        return new CNS2Loader.QueryParms(CNS2Loader.QueryInd.IndexParts,
		            @"
  SELECT SYSIBM.RTRIM(ip.ixcreator) as ixcreator, ip.ixname,	ip.partition, ip.space, ip.stortype, SYSIBM.RTRIM(ip.vcatname) as vcatname,
  SYSIBM.RTRIM(ip.storname) as storname, ip.pqty, ip.SECQTYI, ip.freepage, ip.pctfree, ip.gbpcache,
  tp.limitkey, i.indextype
  FROM sysibm.sysindexes i
  INNER JOIN sysibm.sysindexpart ip ON  ip.ixcreator = i.creator AND ip.ixname = i.name
  INNER JOIN sysibm.systables t  ON  t.creator = i.tbcreator AND t.name = i.tbname 
  LEFT OUTER JOIN sysibm.systablepart tp ON  tp.dbname = t.dbname AND tp.tsname = t.tsname AND tp.partition = ip.partition
  WHERE 1=1 
--#>SystemObjects
  AND i.uniquerule NOT IN ('X')
  AND t.type NOT IN ('P')
--#<SystemObjects
--#>ClauseExtension
  AND i.creator = {0}
--#<ClauseExtension
  ORDER BY ip.partition
  FOR READ ONLY WITH UR",
		            SchemaName);
		    case CNS2Loader.QueryInd.IndexedColumns:
		            if (IsBetween(version, null, Version9)) {
		    // In the older catalogs key columns come only from SYSKEYS, and sorting by COLSEQ
		    // delivers them in key order.
		    return new CNS2Loader.QueryParms(CNS2Loader.QueryInd.IndexedColumns,
		        @"
SELECT k.ixname, SYSIBM.RTRIM(k.ixcreator) as ixcreator, SYSIBM.RTRIM(k.colname) as colname, k.ordering
  FROM sysibm.syskeys k
  INNER JOIN sysibm.sysindexes i ON  i.creator = k.ixcreator AND i.name = k.ixname
  INNER JOIN sysibm.systables t ON  t.creator = i.tbcreator AND t.name = i.tbname
  WHERE t.type <> 'X'
--#>SystemObjects
  AND i.uniquerule IN ('D', 'U', 'N', 'P', 'C', 'R', 'G')
--#<SystemObjects
--#>ClauseExtension
  AND i.creator = {0}
--#<ClauseExtension
  ORDER BY k.colseq
  FOR READ ONLY WITH UR",
		        SchemaName);
		    }
		    if (IsBetween(version, Version9, null)) {
		        // An index whose IX_EXTENSION_TYPE is 'S' takes its keys from SYSKEYTARGETS and
		        // any other index takes them from SYSKEYS; the join conditions let only one of k
		        // or kt be non-null per row, and COALESCE merges them. ktk supplies the column
		        // name of a key target by COLNO, while a target with COLNO 0 has no column and
		        // yields its DERIVED_FROM text as KEY_EXPRESSION.
		        return new CNS2Loader.QueryParms(CNS2Loader.QueryInd.IndexedColumns,
	            @"
SELECT i.name AS ixname, SYSIBM.RTRIM(i.creator) as ixcreator,  
  SYSIBM.RTRIM(COALESCE(k.colname,ktk.colname)) as colname,   
  SYSIBM.COALESCE(k.ordering, kt.ordering) AS ordering,
  CASE WHEN kt.colno = 0 THEN sysibm.rtrim(kt.derived_from) ELSE NULL END AS key_expression
--#>v10part
  , k.period
--#<v10part  
  FROM sysibm.sysindexes i 
  INNER JOIN sysibm.systables t
    ON  t.creator = i.tbcreator
    AND t.name = i.tbname
  LEFT OUTER JOIN sysibm.syskeys k
    ON  k.ixcreator = i.creator
    AND k.ixname = i.name
    AND i.ix_extension_type <> 'S'
  LEFT OUTER JOIN sysibm.syskeytargets kt
    ON  kt.ixschema = i.creator
    AND kt.ixname = i.name
    AND i.ix_extension_type = 'S'
  LEFT OUTER JOIN sysibm.syskeys ktk
    ON  ktk.ixcreator = i.creator
    AND ktk.ixname = i.name
    AND ktk.COLNO = kt.COLNO

  WHERE t.type <> 'X'
--#>SystemObjects
  AND i.uniquerule NOT IN ('X')
  AND t.type NOT IN ('P')
--#<SystemObjects
--#>ClauseExtension
  AND i.creator = {0}
--#<ClauseExtension
  ORDER BY SYSIBM.COALESCE(k.colseq, kt.keyseq)
  FOR READ ONLY WITH UR",
		        SchemaName);
		    }
		            break;
		    case CNS2Loader.QueryInd.IndexXMLPatternsZOS:
		            if (IsBetween(version, Version9, null)) {
		    // Joins the key targets with KEYSEQ 1 to indexes whose extension type is '' or 'V' and
		    // to the XML relations of the same table, yielding the first key target's DERIVED_FROM
		    // text and data type per index. Outside the Version9-and-later range the case breaks
		    // and null is returned.
		    return new CNS2Loader.QueryParms(CNS2Loader.QueryInd.IndexXMLPatternsZOS,
		        @"SELECT SYSIBM.RTRIM(q.TBNAME) AS tbname ,q.COLNAME, r.KEYSEQ, SYSIBM.RTRIM(i.name) as name, SYSIBM.RTRIM(i.CREATOR) as creator, 
    r.LENGTH, r.IXNAME, r.DATATYPEID, r.DERIVED_FROM, r.ORDERING
  FROM sysibm.syskeytargets r
  INNER JOIN SYSIBM.SYSINDEXES i ON r.KEYSEQ = 1
  INNER JOIN SYSIBM.SYSXMLRELS q ON q.TBNAME = i.TBNAME
  INNER JOIN sysibm.systables t  ON  t.creator = i.tbcreator AND t.name = i.tbname 
--#>ClauseExtension
  AND i.creator = {0}
--#<ClauseExtension
  AND r.IXNAME = i.NAME AND (i.IX_EXTENSION_TYPE = '' or i.IX_EXTENSION_TYPE = 'V')
--#>SystemObjects
  AND i.uniquerule NOT IN ('X')
  AND t.type NOT IN ('P')
--#<SystemObjects

  FOR READ ONLY WITH UR",
		        SchemaName);
		    }
		            break;
		    default:
		        throw QueryNotSupported();
		    }		            
		    return null;
		}

	/// <summary>
	/// Returns the row callback that reads the columns GetQuery selects for the same key.
	/// </summary>
	public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key) {
		switch (key) {
		    case CNS2Loader.QueryInd.Indexes:
		        return new ExtractRecord(IndexesExtractor);
		    case CNS2Loader.QueryInd.IndexParts:
		        return new ExtractRecord(IndexesPartsExtractor);
		    case CNS2Loader.QueryInd.IndexedColumns:
		        return new ExtractRecord(IndexedColumnsExtractor);
		    case CNS2Loader.QueryInd.IndexXMLPatternsZOS:
		        return new ExtractRecord(IndexXmlPatternsExtractor);
		    default:
		        throw QueryNotSupported();
		    }
		}

        /// <summary>
        /// Creates the index node under its schema and fills its attributes from one row of the
        /// Indexes query.
        /// </summary>
        void IndexesExtractor(IDataRecord row)
        {
            NodeId refId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]),
                SQLObject.Schema, CNSTextHelper.TrimEndDB2Name((string)row["NAME"]),
                SQLObject.Index);
            CNS2Index_ZOS index = (CNS2Index_ZOS)DB.CreateAddNode(refId);

            // TBCREATOR arrives as NULL when it equalled CREATOR, and the ?? then uses the index's
            // own creator as the table's schema.
            index.Table = NodeId.Create(CNSTextHelper.TrimEndDB2Name(row["TBCREATOR"] as string) ??
                CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]),
                SQLObject.Schema, CNSTextHelper.TrimEndDB2Name((string)row["TBNAME"]),
                SQLObject.Table);

            // Only the first character of UNIQUERULE is tested. 'C' and 'U' both map to plain
            // Unique, and a letter not listed leaves Type and UniqueRule as the new node had them.
            switch (((string)row["UNIQUERULE"])[0])
            {
                case 'P':
                    index.Type = CNS2Index.TypeInd.UNIQUE;
                    index.UniqueRule = CNS2Index_ZOS.UniqueRuleInd.PrimaryIndex;
                    break;
                case 'X':
                    index.Type = CNS2Index.TypeInd.UNIQUE;
                    index.UniqueRule = CNS2Index_ZOS.UniqueRuleInd.XMLColumnIndex;
                    break;
                case 'R':
                    index.Type = CNS2Index.TypeInd.UNIQUE;
                    index.UniqueRule = CNS2Index_ZOS.UniqueRuleInd.ParentKeyIndex;
                    break;
                case 'G':
                    index.Type = CNS2Index.TypeInd.UNIQUE;
                    index.UniqueRule = CNS2Index_ZOS.UniqueRuleInd.GeneratedColumnIndex;
                    break;
                case 'C':
                case 'U':
                    index.Type = CNS2Index.TypeInd.UNIQUE;
                    index.UniqueRule = CNS2Index_ZOS.UniqueRuleInd.Unique;
                    break;
                case 'N':
                    index.Type = CNS2Index.TypeInd.UNIQUE_WHERE_NOT_NULL;
                    index.UniqueRule = CNS2Index_ZOS.UniqueRuleInd.UniqueWhereNotNull;
                    break;
                case 'D':
                    index.Type = CNS2Index.TypeInd.Default;
                    index.UniqueRule = CNS2Index_ZOS.UniqueRuleInd.DuplicatesAllowed;
                    break;
            }
            // For 'P' the declared IndexType stays Default while RealIndexType records
            // Partitioned; IndexesPartsExtractor may later set both to Partitioned.
            switch (((string)row["INDEXTYPE"])[0])
            {
                case 'D':
                    index.IndexType = index.RealIndexType = CNS2Index_ZOS.IndexTypeInd.DataPartitioned;
                    break;
                case 'P':
                    index.IndexType = CNS2Index_ZOS.IndexTypeInd.Default;
                    index.RealIndexType = CNS2Index_ZOS.IndexTypeInd.Partitioned;
                    break;
                default:
                    index.IndexType = index.RealIndexType = CNS2Index_ZOS.IndexTypeInd.Default;
                    break;
            }
            index.IndexspaceDB = (string)row["DBNAME"];
            index.Indexspace = (string)row["INDEXSPACE"];
            index.Clustering = AbstractLoader.Int16ToBool(row["CLUSTERING"]);
            // COMPRESS is selected only by the version 9 and later query, so reading it on an
            // older server would address a column the row does not have.
            if (ServerVersion.Major >= 9)
            {
                index.Compress = ((string)row["COMPRESS"])[0] == 'Y';
            }
            // A PADDED value other than blank, 'Y' or 'N' leaves Padded unchanged.
            switch (((string)row["PADDED"])[0])
            {
                case ' ':
                    index.Padded = CNS2Index_ZOS.PaddedInd.Blank;
                    break;
                case 'Y':
                    index.Padded = CNS2Index_ZOS.PaddedInd.PADDED;
                    break;
                case 'N':
                    index.Padded = CNS2Index_ZOS.PaddedInd.NOT_PADDED;
                    break;
            }
            index.BufferPool = ((string)row["BPOOL"]).TrimEnd();
            index.CloseRule = AbstractLoader.Int16ToBool(row["CLOSERULE"]);
            index.Defer = false;
            index.PieceSize = (int)row["PIECESIZE"];
            index.CanCopy = AbstractLoader.Int16ToBool(row["COPY"]);
            index.OnAuxilaryTable = ((string)row["TBTYPE"])[0] == 'X';
            // The CompareTo test is true only for versions above V9_0. The 'as string' cast turns
            // DBNull into null, which falls to the default case and sets false.
            if (ServerVersion.CompareTo(CNSVersion.V9_0) > 0)
            {
                switch (row["IX_EXTENSION_TYPE"] as string)
                {
                    case "V":
                    case "N":
                        index.XmlTableIndex = true;
                        break;
                    default:
                        index.XmlTableIndex = false;
                        break;
                }
            }
            index.Comments = AbstractLoader.NotDBNullAndEmptyString(row["REMARKS"]);
            // Use in order to determine owner: it is equal to Creator for self-created object.
            //CREATEDBY	CHAR	NOT NULL	Authorization ID of object creator =CURRENT SQLID (V2)
            // "Because the owner of an index is the schema to which it belongs, you cannot
            // create an index on an alias or a view. "
            index.Qualifier = (row["CREATEDBY"] == DBNull.Value) ? refId.Parent.Name :
                ((string)row["CREATEDBY"]).TrimEnd();
            // Physical attributes on the zero partition are created here only when ERASERULE is
            // set; IndexesPartsExtractor keeps them if they already exist, so this EraseRule value
            // is not lost.
            bool eraseRuleConverted = AbstractLoader.Int16ToBool(row["ERASERULE"]);
            if (eraseRuleConverted)
            {
                index.ZeroPartition.PhysAttrs = new DB2ZOSPhysAttrs(index.RootManager)
                {
                    EraseRule = true
                };
            }
            // "Y".Equals gives false for DBNull and for every value other than 'Y'.
            if (DB.Connection.ServerVersion.Major >= 10)
            {
                index.IsImplicitHashIndex = "Y".Equals(row["HASH"]);
            }
            if (DB.Connection.ServerVersion.Major >= 11)
            {
                // The Indexes query selects SPARSE on version 11 and later, under the same
                // version check as this read.
                index.NullKeys = !"X".Equals(row["SPARSE"]); //[L0538-65566]
            }
        }

        /// <summary>
        /// Adds one partition's storage attributes to an index that IndexesExtractor has already
        /// created. Partition 0 fills the index's ZeroPartition, and every other number appends a
        /// new IdxPartition.
        /// </summary>
        void IndexesPartsExtractor(IDataRecord row)
        {
            NodeId indexId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["IXCREATOR"]),
                SQLObject.Schema, CNSTextHelper.TrimEndDB2Name((string)row["IXNAME"]),
                SQLObject.Index);
            CNS2Index_ZOS index = (CNS2Index_ZOS)DB.FindNode(indexId);
            // For INDEXTYPE "2" rows with a non-zero partition, the owning table is flagged for
            // index-controlled partitioning and both index types are forced to Partitioned,
            // overriding what IndexesExtractor set.
            if ((string)row["INDEXTYPE"] == "2" && (short)row["PARTITION"] != 0)
            {
                //if "2" it is PI
                //partitioned index on ZOS=SimTable->(Indexspace->)PartIndex
                if (DB.FindNode(index.GetTableId()) is CNS2Table_ZOS table)
                {
                    table.IndexControlledPartitioning = true;
                }
                // define/space are set the same for all partitions
                // however for 0-partition it is valid, while on regular partitions
                // not existing parts for PIs don't have stgroup.
                if ((short)row["PARTITION"] == 1)
                {
                    // A SPACE of -1 gives Defined false and any other value gives true; the test
                    // runs on partition 1 only.
                    index.Defined = ((int)row["SPACE"]) != -1;
                }
                index.IndexType = index.RealIndexType = CNS2Index_ZOS.IndexTypeInd.Partitioned;
            }
            CNS2Index_ZOS.IdxPartition pt;
            if ((short)row["PARTITION"] == 0)
            {
                pt = index.ZeroPartition;
            }
            else
            {
                pt = new CNS2Index_ZOS.IdxPartition();
                index.Partitions.Add(pt);
            }
            pt.PartitionNum = (short)row["PARTITION"];
            pt.LimitKey = AbstractLoader.NotDBNullAndEmptyString(row["LIMITKEY"]);
            // ZeroPartition may already carry attributes from IndexesExtractor, so new ones are
            // created only when none exist.
            if (pt.PhysAttrs == null)
            {
                pt.PhysAttrs = new DB2ZOSPhysAttrs(index.RootManager);
            }
            CNS2Loader.ExtractZOSPhysAttr(pt.PhysAttrs, row["STORTYPE"], row["VCATNAME"],
                row["STORNAME"], row["PQTY"],
                row["SECQTYI"], row["FREEPAGE"], row["PCTFREE"],
                0, row["GBPCACHE"]);
        }
        /// <summary>
        /// Adds one key column to an existing index; columns are added in the order the query sorts
        /// its rows.
        /// </summary>
        void IndexedColumnsExtractor(IDataRecord row)
        {
            NodeId idxId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["IXCREATOR"]),
                SQLObject.Schema, CNSTextHelper.TrimEndDB2Name((string)row["IXNAME"]),
                SQLObject.Index);
            CNS2Index_ZOS index = (CNS2Index_ZOS)DB.FindNode(idxId);
            CNS2Index.OrderInd? ordering;
            // The first character of ORDERING chooses the sort: a blank gives null, meaning no
            // explicit order, and any letter other than A, D or R throws.
            switch (((string)row["ORDERING"])[0])
            {
                case ' ':
                    ordering = null;
                    break;
                case 'A':
                    ordering = CNS2Index.OrderInd.Asc;
                    break;
                case 'D':
                    ordering = CNS2Index.OrderInd.Desc;
                    break;
                case 'R': //V10 only
                    ordering = CNS2Index.OrderInd.Random;
                    break;
                default:
                    throw new ApplicationException("Unknown index order type: " + row["ORDERING"]);
            }


            string colName = AbstractLoader.NotDBNullAndEmptyString(row["COLNAME"]);
            bool expression = false;

            // On version 9 and later a non-null KEY_EXPRESSION replaces the column name. For
            // example, 'UPPER(LASTNAME) DESC' matches the regex up to the blank before DESC, and
            // TrimEnd leaves 'UPPER(LASTNAME)'; an expression with no trailing keyword is kept
            // whole.
            if (ServerVersion.Major >= 9 && row["KEY_EXPRESSION"] != DBNull.Value)
            {
                expression = true;
                colName = (string)row["KEY_EXPRESSION"];
                var match = _expressionTrimRegex.Match(colName);
                if (match.Success)
                {
                    // Remove trailing single line comment and ordering from expressions
                    colName = match.Value.TrimEnd();
                }
            }

            
            if (ServerVersion.Major >= 10)
            {
                // A PERIOD of 'B' or 'C' on any key column sets WithoutOverlaps, and other values
                // never clear it, so one such column is enough.
                switch (AbstractLoader.NotDBNullAndEmptyString(row["PERIOD"]))
                {
                    case "B":
                    case "C":
                        index.WithoutOverlaps = true;
                        break;
                }

            } 
            // XMLPatternZOS is non-empty here only if IndexXmlPatternsExtractor has already
            // processed this index.
            if (ServerVersion.Major >= 10
                && !expression
                && string.IsNullOrEmpty(index.XMLPatternZOS)
                && !ordering.HasValue
                && (index.Type == CNS2Index.TypeInd.UNIQUE || index.Type == CNS2Index.TypeInd.UNIQUE_WHERE_NOT_NULL)
            )
            {
                // Some v10 UNIQUE indexes may have a NULL SYSKEYS.ORDERING to assume the default.
                // assume ASC when not ordering is specified and no expression is used.
                // This must not be done against expressions, because expression
                // content gets inserted as column name, and we don't want to overwrite it.
                index.AddColumn(colName, CNS2Index.OrderInd.Default, false, true);
            }
            else
            {
                // For partitioned indices, the order may be ''. Use the default ordering.
                var colDef = index.AddColumn(colName, ordering.GetValueOrDefault(), false, false);
                // Only this branch can see an expression, since the first branch requires none, so
                // it is the one that records IsKeyExpression.
                colDef.IsKeyExpression = expression;
            }
        }

	/// <summary>
	/// Stores the XML pattern and key data type on an index already created by IndexesExtractor;
	/// when several rows match one index, each overwrites the values of the one before.
	/// </summary>
	void IndexXmlPatternsExtractor(IDataRecord row) {
		NodeId cons = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["CREATOR"]),
		    SQLObject.Schema, CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.Index);
		CNS2Index_ZOS index = (CNS2Index_ZOS) DB.FindNode(cons);
		index.XMLPatternZOS = (string) row["DERIVED_FROM"];
		// DATATYPEID is converted to int and mapped through s_dictTypesZOS, and LENGTH becomes the
		// type's precision.
		index.XMLTypeZOS = new CNS2Datatype(index) {TypeInd = CNS2Loader.s_dictTypesZOS[Convert.ToInt32(row["DATATYPEID"])],
		    Precision = Convert.ToInt32(row["LENGTH"])}; 
		}
	/// <summary>
	/// Greedily matches up to the last blank, ')' or '"' that is followed only by ASC, DESC or
	/// RANDOM and optional trailing blanks, ignoring case. The lookahead keeps the keyword itself
	/// out of the match.
	/// </summary>
	readonly Regex _expressionTrimRegex = new Regex(".*[\\s\\)\"](?=\\s*(ASC|DESC|RANDOM)\\s*\\z)", RegexOptions.IgnoreCase);
}
}
