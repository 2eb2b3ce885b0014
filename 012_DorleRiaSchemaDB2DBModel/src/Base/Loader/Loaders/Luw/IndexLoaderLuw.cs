/*
 * Reads DB2 LUW index metadata from the catalog views into the schema model through three queries:
 * indexes, their key columns, and XML index patterns. GetQuery builds each query's SQL for the
 * server version, and GetExtractor returns the callback that turns one result row into model
 * changes. IndexesExtractor creates the index nodes, and the column and XML-pattern extractors
 * look those nodes up again, so index rows must be processed first. The SQL holds marker-bracketed
 * sections such as SystemObjects and ClauseExtension, and the latter carries the {0} schema filter
 * paired with SchemaName.
 */
namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
	using System;
	using DorleRia.Schema.Common.PlInterfaces;
	using DorleRia.Schema.Common.Pl;
	using System.Data;
	using static DorleRia.Schema.DB2.DBModel.CNS2Loader;

	class IndexLoaderLuw : AbstractLoaderLuw
	{
		/// <summary>
		/// The same three keys are the only cases handled by GetQuery and GetExtractor.
		/// </summary>
		public override QueryInd[] Keys
		{
			get { return new QueryInd[] { QueryInd.Indexes, QueryInd.IndexedColumns, QueryInd.IndexXMLPatterns }; }
		}

		public override QueryParms GetQuery( QueryInd key, ICNSVersion version )
		{
			switch( key )
			{
				case QueryInd.Indexes:
					// The open lower bound covers every server up to Version97; this query lacks
					// compression, statistics and partition-count columns, which IndexesExtractor
					// reads only when ServerVersion is at least Version97.
					if( this.IsBetween( version, null, Version97 ) )
					{
						return new QueryParms( key,
												@"
SELECT
  CASE WHEN t.type = 'N' THEN 1 ELSE 0 END AS isnicknameindex,
  sysibm.rtrim(i.indschema)indschema, i.indname, SYSIBM.RTRIM(i.tabschema)tabschema, i.tabname, i.colnames, i.uniquerule, i.made_unique,
  i.colcount, i.unique_colcount, i.indextype,	i.entrytype, i.pctfree, i.user_defined, i.system_required, i.minpctused,
  i.reverse_scans, i.ieschema, i.iename, i.iearguments,  i.definer,
--#>v9part
  i.level2pctfree, i.pagesplit, sysibm.nullif(i.owner,i.definer) AS owner, 
  t.tbspace,
  ts.tbspace as IXSPACE,
--#<v9part
  i.remarks, ci.CountIndex
  FROM syscat.indexes i
  INNER JOIN syscat.tables t ON  t.tabschema = i.tabschema AND t.tabname = i.tabname
  LEFT OUTER JOIN syscat.tabconst tc ON  tc.tabschema = i.indschema AND tc.tabname = i.tabname AND tc.constname = i.indname
--#>v9part
  LEFT OUTER JOIN syscat.tablespaces ts ON  ts.tbspaceid = i.tbspaceid AND t.tbspace IS NULL
--#<v9part
  LEFT OUTER JOIN  (select tabschema,  tabname, count(*) as CountIndex from syscat.indexes group by tabschema,  tabname) ci 
   ON  ci.tabschema = i.tabschema AND ci.tabname = i.tabname
  WHERE 1=1
--#>SystemObjects
  AND i.user_defined = 1
  AND ( t.type <> 'N' OR ( tc.constname IS NULL AND i.uniquerule <> 'P' ) )
--#<SystemObjects
--#>ClauseExtension
  AND i.indschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR",
												SchemaName
											  );
					}
					else if( this.IsBetween( version, Version97, null ) )
					{
						// Adds compression, COLLECTSTATISTCS and a per-index partition count from
						// SYSCAT.INDEXPARTITIONS, and appends nullkeys only from 10.5, the same
						// threshold at which IndexesExtractor reads NULLKEYS.
						return new QueryParms( key,
												@"
SELECT
  CASE WHEN t.type = 'N' THEN 1 ELSE 0 END AS isnicknameindex,
  sysibm.rtrim(i.indschema)indschema, i.indname, SYSIBM.RTRIM(i.tabschema)tabschema, i.tabname, i.colnames, i.uniquerule, i.made_unique,
  i.colcount, i.unique_colcount, i.indextype,	i.entrytype, i.pctfree, i.user_defined, i.system_required, i.minpctused,
  i.reverse_scans, i.ieschema, i.iename, i.iearguments,  i.definer,
  i.level2pctfree, i.pagesplit, sysibm.nullif(i.owner,i.definer) AS owner, 
  t.tbspace,
  ts.tbspace as IXSPACE,
  i.compression, i.COLLECTSTATISTCS,
  i.remarks, ci.CountIndex, ip.CountParts " + ( version.CompareTo( "10.5" ) >= 0 ? ", i.nullkeys" : "" ) + @"
--#>v10part
  , I.PERIODPOLICY
--#<v10part
  FROM syscat.indexes i
  INNER JOIN syscat.tables t ON  t.tabschema = i.tabschema AND t.tabname = i.tabname
  LEFT OUTER JOIN syscat.tabconst tc ON  tc.tabschema = i.indschema AND tc.tabname = i.tabname AND tc.constname = i.indname
  LEFT OUTER JOIN  (select tabschema,  tabname, count(*) as CountIndex from syscat.indexes group by tabschema,  tabname) ci 
   ON  ci.tabschema = i.tabschema AND ci.tabname = i.tabname
 LEFT OUTER JOIN syscat.tablespaces ts ON  ts.tbspaceid = i.tbspaceid AND t.tbspace IS NULL
  LEFT OUTER JOIN  (select  indname,  indschema, count(*) as CountParts from SYSCAT.INDEXPARTITIONS group by indschema,indname) ip  
    ON  ip.indschema = i.indschema AND ip.indname = i.indname
  WHERE 1=1
--#>SystemObjects
  AND i.user_defined = 1
  AND ( t.type <> 'N' OR ( tc.constname IS NULL AND i.uniquerule <> 'P' ) )
--#<SystemObjects
--#>ClauseExtension
  AND i.indschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR",
												SchemaName
											  );
					}
					// A version matching neither range yields null rather than an exception.
					return null;

				case QueryInd.IndexedColumns:
					// Rows are ordered by schema, index and colseq, so IndexedColumnsExtractor
					// adds each index's columns in key order; virtual and text are selected only
					// from 10.5, matching the extractor's check.
					return new QueryParms( key,
												@"
SELECT SYSIBM.RTRIM(i.indschema) as indschema, i.indname, icu.colname, icu.colseq, icu.colorder" + ( version.CompareTo( "10.5" ) >= 0 ? ", icu.virtual, icu.text" : "" ) + @"
  FROM syscat.indexcoluse icu
  INNER JOIN syscat.indexes i ON i.indschema = icu.indschema AND i.indname = icu.indname
  INNER JOIN syscat.tables ts ON  ts.tabschema = i.tabschema AND ts.tabname = i.tabname
  LEFT OUTER JOIN syscat.tabconst tc ON  tc.tabschema = i.indschema AND tc.tabname = i.tabname AND tc.constname = i.indname
  WHERE 1=1
--#>SystemObjects
  AND i.user_defined = 1
  AND ( ts.type <> 'N' OR ( tc.constname IS NULL AND i.uniquerule <> 'P' ) )
--#<SystemObjects
--#>ClauseExtension
  AND i.indschema = {0}
--#<ClauseExtension
  ORDER BY i.indschema, i.indname, icu.colseq
  FOR READ ONLY WITH UR",
												SchemaName
											  );

				case QueryInd.IndexXMLPatterns:
					// XML patterns are queried only from Version9 on; older servers get null.
					if( this.IsBetween( version, Version9, null ) )
					{
						return new QueryParms( key,
												@"
SELECT ixp.indschema, ixp.indname, ixp.typemodel, ixp.datatype, sysibm.smallint(CASE WHEN ixp.hashed= 'Y' THEN 1 ELSE 0 END) AS hashed,
  ixp.length, ixp.pattern, d.typeid
  FROM SYSCAT.INDEXXMLPATTERNS ixp
INNER JOIN syscat.datatypes d ON d.typeschema = 'SYSIBM' AND d.typename = ixp.datatype 
WHERE 1=1
--#>ClauseExtension
  AND ixp.indschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR",
												SchemaName
											  );
					}
					return null;
			}

			// Any key other than the three listed ends here.
			throw this.QueryNotSupported();
		}

		public override ExtractRecord GetExtractor( QueryInd key )
		{
			switch( key )
			{
				case QueryInd.Indexes:
					// Each extractor is called once per row and writes into the DB model.
					return new ExtractRecord( IndexesExtractor );

				case QueryInd.IndexedColumns:
					return new ExtractRecord( IndexedColumnsExtractor );

				case QueryInd.IndexXMLPatterns:
					return new ExtractRecord( IndexXMLPatternsExtractor );
			}
			throw this.QueryNotSupported();
		}

		private void IndexesExtractor( IDataRecord row )
		{
			NodeId iname = NodeId.Create( CNSTextHelper.TrimEndDB2Name(( string )row[ "INDSCHEMA" ] ), SQLObject.Schema, CNSTextHelper.TrimEndDB2Name(( string )row[ "INDNAME" ]), SQLObject.Index_UDB, null );

			// Registering the node here is what lets IndexedColumnsExtractor and
			// IndexXMLPatternsExtractor find it later.
			CNS2Index_UDB ind = ( CNS2Index_UDB )DB.CreateAddNode( iname );

			// The short casts require these flag columns to arrive as 16-bit values; a different
			// type would throw InvalidCastException.
			ind.Enforcing = ( ( short )row[ "SYSTEM_REQUIRED" ] ) == 1;
			ind.UserDefined = ( ( short )row[ "USER_DEFINED" ] ) == 1;

			// The as cast turns a DBNull TABSCHEMA into null, and ?? falls back to the index
			// schema when the trimmed result is null.
			ind.Table = NodeId.Create(CNSTextHelper.TrimEndDB2Name(row["TABSCHEMA"] as string) ?? CNSTextHelper.TrimEndDB2Name((string)row["INDSCHEMA"]), SQLObject.Schema, CNSTextHelper.TrimEndDB2Name((string)row["TABNAME"]), SQLObject.Table, null );

			// ISNICKNAMEINDEX is 1 only when the table's type is 'N', so such indexes are marked
			// specification only.
			ind.SpecificationOnly = Convert.ToBoolean( row[ "ISNICKNAMEINDEX" ], null );

			// Trimming handles blank-padded codes, e.g. "DIM " becomes "DIM"; a code not listed
			// below leaves IndexType unchanged.
			string indType = row[ "INDEXTYPE" ].ToString().TrimEnd();

			switch( indType )
			{
				case "BLOK":
					ind.IndexType = CNS2Index_UDB.IndexTypeInd_UDB.Block;
					break;
				case "CLUS":
					ind.IndexType = CNS2Index_UDB.IndexTypeInd_UDB.Clustered;
					break;
				case "DIM":
					ind.IndexType = CNS2Index_UDB.IndexTypeInd_UDB.DimensionBlock;
					break;
				case "REG":
					ind.IndexType = CNS2Index_UDB.IndexTypeInd_UDB.Regular;
					break;
				case "XPTH":
					ind.IndexType = CNS2Index_UDB.IndexTypeInd_UDB.XMLPath;
					break;
				case "XRGN":
					ind.IndexType = CNS2Index_UDB.IndexTypeInd_UDB.XMLRegion;
					break;
				case "XVIL":
					ind.IndexType = CNS2Index_UDB.IndexTypeInd_UDB.XMLColumnLogical;
					break;
				case "XVIP":
					ind.IndexType = CNS2Index_UDB.IndexTypeInd_UDB.XMLColumnPhysical;
					break;
			}

			// Extension details are read only when an extension name exists; its schema is stored
			// only when it differs from the index's own schema, so an extension in the same schema
			// leaves Schema unset.
			if( row[ "IENAME" ] != DBNull.Value )
			{
				ind.Extension.Name = (string)row[ "IENAME" ];
				if ( row[ "IESCHEMA" ].ToString().TrimEnd() != iname.Parent.Name )
				{
					ind.Extension.Schema = row[ "IESCHEMA" ].ToString();
				}
				ind.ExtensionArgs = AbstractLoader.NotDBNullString( row[ "IEARGUMENTS" ] );
			}

			ind.FreeSpaceAllowed = Convert.ToInt32( row[ "PCTFREE" ] );
			// A catalog value of -1 is stored as 10.
			if( ind.FreeSpaceAllowed == -1 )
				ind.FreeSpaceAllowed = 10;
			ind.OnlineReorgThreshold = Convert.ToInt32( row[ "MINPCTUSED" ] );
			// Indexing [0] throws on an empty string.
			ind.AllowReverseScans = row[ "REVERSE_SCANS" ].ToString()[0] == 'Y';
			ind.Comments = AbstractLoader.NotDBNullAndEmptyString(row["REMARKS"]);

			// Only 'P' and 'U' set Type; any other rule leaves it as it was.
			switch( ( ( String )row[ "UNIQUERULE" ] )[ 0 ] )
			{
				case 'P':
					ind.Type = CNS2Index.TypeInd.PRIMARY;
					break;
				case 'U':
					ind.Type = CNS2Index.TypeInd.UNIQUE;
					break;
			}

			// These columns come from the v9part section of the query, so they are read only on
			// version 9 and later.
			if( ServerVersion.Major >= 9 )
			{
				ind.FreeSpaceAllowedLevel2 = Convert.ToInt32( row[ "LEVEL2PCTFREE" ] );

				switch( ( ( String )row[ "PAGESPLIT" ] )[ 0 ] )
				{
					case 'H':
						ind.PageSplitting = CNS2Index_UDB.PgSplitInd.HIGH;
						break;
					case 'L':
						ind.PageSplitting = CNS2Index_UDB.PgSplitInd.LOW;
						break;
					case 'S':
						ind.PageSplitting = CNS2Index_UDB.PgSplitInd.SYMMETRIC;
						break;
				}

				ind.Tablespace = AbstractLoader.NotDBNullString( row[ "TBSPACE" ] );
				ind.Indexspace = AbstractLoader.NotDBNullString( row[ "IXSPACE" ] );
				// The query joins the index tablespace only when the table's tablespace is null,
				// so a null TBSPACE both marks the table as partitioned and is the case where
				// IXSPACE can be filled.
				ind.TablePartitioned = ind.Tablespace == null;

				if( ServerVersion.CompareTo( Version97 ) >= 0 )
				{
					// A non-null COUNTPARTS means the left join found rows in
					// SYSCAT.INDEXPARTITIONS for this index.
					ind.IxPartitioned = !( row[ "COUNTPARTS" ] == DBNull.Value );
					ind.Compress = ( ( string )row[ "COMPRESSION" ] ) == "Y";

					// Unrecognized or other codes map to Undefined rather than leaving the field
					// as it was.
					switch( ( string )row[ "COLLECTSTATISTCS" ] )
					{
						case "D":
							ind.CollectStats = CNS2Index_UDB.CollectInd.Detailed;
							break;
						case "S":
							ind.CollectStats = CNS2Index_UDB.CollectInd.DetailedUsingSamples;
							break;
						case "Y":
							ind.CollectStats = CNS2Index_UDB.CollectInd.Basic;
							break;
						default:
							ind.CollectStats = CNS2Index_UDB.CollectInd.Undefined;
							break;
					}
				}
			}

			// COUNTINDEX is the number of indexes on the same table, taken from the grouped
			// subquery.
			ind.CountIndexInTable = Convert.ToInt32( row[ "COUNTINDEX" ] );

			// "O".Equals returns false for DBNull, so a missing PERIODPOLICY leaves
			// WithoutOverlaps unset; this check reads the version from DB.Connection rather than
			// ServerVersion.
			if ( DB.Connection.ServerVersion.Major >= 10 && "O".Equals(row["PERIODPOLICY"]) )
			{
				ind.WithoutOverlaps = true;
			}

			if (DB.Connection.ServerVersion.CompareTo("10.5") >= 0)
			{
				// The static object Equals yields false for DBNull, so NullKeys is true only for
				// an exact "Y".
				ind.NullKeys = Equals("Y", row["NULLKEYS"]);
			}
		}

		private void IndexedColumnsExtractor( IDataRecord row )
		{
			NodeId iname = NodeId.Create( CNSTextHelper.TrimEndDB2Name(( string )row[ "INDSCHEMA" ]), SQLObject.Schema, CNSTextHelper.TrimEndDB2Name( ( string )row[ "INDNAME" ]), SQLObject.Index_UDB, null );

			// The index node is expected to exist from IndexesExtractor.
			CNS2Index_UDB ind = ( CNS2Index_UDB )DB.FindNode( iname );

			// A virtual key part ('S' from 10.5 on) uses its expression TEXT as the column name
			// instead of COLNAME.
			bool virtual_ = (ServerVersion.CompareTo("10.5") >= 0) && Equals("S", row["VIRTUAL"]);
			// Included columns carry 'I' in COLORDER, which the switch below maps to Default
			// order.
			bool included = Equals("I", row["COLORDER"]);
			string colname = virtual_ ? (string)row["TEXT"] : (string)row["COLNAME"];
			CNS2Index.OrderInd colorder;

			switch (((string)row["COLORDER"])[0])
			{
				case 'A':
					colorder = CNS2Index.OrderInd.Asc;
					break;
				case 'D':
					colorder = CNS2Index.OrderInd.Desc;
					break;
				case 'R':
					colorder = CNS2Index.OrderInd.Random;
					break;
				default:
					colorder = CNS2Index.OrderInd.Default;
					break;
			}

			ind.AddColumn(colname, colorder, virtual_, included);
		}

		private void IndexXMLPatternsExtractor( IDataRecord row )
		{
			// The index is looked up by name in its schema's Indexes collection; a missing index
			// raises CannotFindOwnerObjectException instead of creating one.
			CNS2Schema schema = DB.CreateSchema( ( string )row[ "INDSCHEMA" ] );
			CNS2Index_UDB index = ( CNS2Index_UDB )schema.Indexes[ ( string )row[ "INDNAME" ] ];
			if ( index == null )
			{
				throw new CannotFindOwnerObjectException();
			}
			index.XMLPattern = ( string )row[ "PATTERN" ];
			// HASHED is the 0/1 smallint built by the query's CASE expression.
			index.XMLHashed = Int16ToBool( row[ "HASHED" ] );
			index.TypeModelIsRejectInvalidValues = ( ( string )row[ "TYPEMODEL" ] ) == "R";
			index.XMLType = new CNS2Datatype( index );
			// TYPEID is mapped to the model's type through s_dictTypesUDB, and LENGTH becomes the
			// precision.
			index.XMLType.TypeInd = CNS2Loader.s_dictTypesUDB[ Convert.ToInt32( row[ "TYPEID" ] ) ];
			index.XMLType.Precision = Convert.ToInt32( row[ "LENGTH" ] );
		}
	}
}
