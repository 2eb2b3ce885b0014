/*
 * Represents one ASE table in the object tree. It supplies the table's child tabs, rebuilds a
 * CREATE TABLE script from column, lock, compression, segment and partition metadata, and produces
 * drop and rename SQL. Script generation starts in GetTrlSource, which loads columns through
 * ColumnListTrl, table options through TableInfoTab and partitions through GetPartitionSql; each
 * of these runs its own query on the shared connection. Foreign-key relations in both directions
 * create a temporary TableTrl for the other table and map space-separated column names to
 * ColumnTrl objects. Init registers the ASE 15.0.0 text of the unique and check constraint
 * queries. The partition flag is cached both in the instance and through CacheData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Quest.Common.Util.Extensions;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Processing;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.Dov.ASE.Table;
using Quest.Toad.SAP.Doe.ASE.Index;
using Quest.Toad.SAP.Doe.ASE.Table;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Table
{
    /// <summary>Trl for table objects.</summary>
    public sealed class TableTrl : BaseDatabaseObjectWithSourceTrl, ITrlColumnList, ITrlDrop, ITrlRelation, ITrlRename, ITrlComment,
        ICloneable, ISupportScheduleJob, ITrlDependencies
    {
        /// <summary>
        /// Tri-state cache of the partition flag. Null means it is not yet known, so the first read
        /// of HasPartition queries for it; the setter can force a value without any query.
        /// </summary>
        private bool? hasPartition;
        /// <summary>
        /// Holds the constructor's tableData argument after a direct cast. It is null whenever
        /// callers pass null, as GetObjectTrl and GetRenamedTrl do.
        /// </summary>
        private TableData m_TableData;

        public TableData TableData
        {
            get
            {
                return m_TableData;
            }
        }


        /// <summary>
        /// SQL for listing table unique constraints
        /// </summary>
        public static readonly Sql SqlListUniqueConstraints = new Sql(typeof(TableTrl),
            "SqlListUniqueConstraints", "List tables unique constraints");

        /// <summary>
        /// SQL for listing table check constraints
        /// </summary>
        public static readonly Sql SqlListCheckConstraints = new Sql(typeof(TableTrl),
            "SqlListCheckConstraints", "List table check constraints");

        /// <summary>
        /// 
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tableName"></param>
        /// <param name="owner"></param>
        /// <param name="tableData"></param>
        /// <param name="conn"></param>
        public TableTrl(string database, string tableName, string owner, object tableData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(TableTrl), database, tableName, owner, tableData, conn), conn)
        {
            // A null argument stays null. A non-null argument that is not a TableData throws
            // InvalidCastException here.
            m_TableData = (TableData)tableData;
        }

        /// <summary>
        /// Looks in three places, in this order: the in-memory field, the value from
        /// GetCacheData(false), and finally a server query. The query result is written back to
        /// both caches, so later calls never reach the server.
        /// </summary>
        private bool GetPartition(IConnection con, string tableName)
        {
            //if the cached values is present then take it for ever :)
            try
            {
                // If the cached value cannot be converted by Convert.ToBoolean, the empty catch
                // absorbs the exception and the method falls through to the query.
                if (!hasPartition.HasValue && (GetCacheData(false) != null))
                    hasPartition  = Convert.ToBoolean(GetCacheData(false));
            }
            catch
            {}

            if (hasPartition.HasValue)
                return hasPartition.Value;

            bool partitioned = false;
            // The query runs inside a BackgroundProcess scope, which is disposed when the block
            // exits, including when an exception is thrown.
            using ( new BackgroundProcess ( new SimpleBackgroundTask ( "Gadering informations" ) ) )
            {
                // Counts partitions with indid below 2 whose matching sysindexes row has a
                // non-null conditionid. The CASE maps a count of zero to bit 0 and any other count
                // to bit 1, so the result is always a single row with a single column.
                const string sql = @"select case (SELECT Count (1)
                    FROM systabstats sts
                    INNER JOIN sysobjects o on sts.id = o.id 
                    INNER JOIN syspartitions p on sts.partitionid = p.partitionid
                    INNER JOIN sysindexes i on i.id = p.id and i.indid = p.indid
    
                    WHERE  
                    o.name = '{0}'
                    AND p.indid < 2
                    AND p.name LIKE '%'
                    AND i.conditionid IS NOT NULL) WHEN 0
                    THEN convert (bit, 0) 
                    ELSE convert (bit, 1) 
                    END
                    AS 'HasPartition'";


                // The name is inlined through string.Format rather than bound as a parameter, so
                // single quotes are doubled to keep the literal intact; a'b becomes a''b. A null
                // name formats as an empty string.
                string selecteClause = string.Format ( sql, tableName == null ? null : tableName.Replace ( "'", "''" ) );
                var adapter = (ToadDataAdapter)con.Adapter ( selecteClause, null );
                IDataReader reader = adapter.DbDataAdapter.SelectCommand.ExecuteReader ( );
                if ( reader != null )
                {
                    var table = new DataTable ( "Explain output" );
                    // DataTable.Load consumes the whole reader, so the first cell is read from the
                    // loaded table rather than from the reader.
                    table.Load ( reader );
                    // If no rows or columns come back, partitioned keeps its false default, and
                    // false is what gets cached.
                    if ( table != null && table.Rows.Count != 0 && table.Columns.Count != 0 )
                    {
                        partitioned =  Convert.ToBoolean( table.Rows[ 0 ][ 0 ] );
                    }
                }
            }

            // Both caches are updated even when the query returned nothing.
            this.hasPartition = partitioned;
            CacheData ( partitioned );

            return partitioned;
        }

        /// <summary>
        /// Set by callers. Together with IsRemote it chooses the composite image in ImageIndex.
        /// </summary>
        public bool HasEncryptedColumns { get; set; }

        /// <summary>
        /// When true, GetTrlSource emits "create existing table ... at" followed by the remote
        /// path, and skips the lock, compression and partition clauses.
        /// </summary>
        public bool IsRemote { get; set; }

        /// <summary>
        /// Reading calls GetPartition only while the field is null. Assigning a value skips both
        /// the cache lookup and the query.
        /// </summary>
        public bool HasPartition
        {
            get
            {
                if ( !hasPartition.HasValue )
                {
                    return GetPartition ( Connection, Name );
                }
                else
                {
                    return hasPartition.Value;
                }
            }
            set
            {
                hasPartition = value;
            }
        }

        /// <summary>
        /// These four options feed the with clause in GetTrlSource. When IndexCompression is None
        /// at that point, all four are reloaded from the TableInfoTab row; Clone copies all four to
        /// the new instance.
        /// </summary>
        public IndexCompressionEnum IndexCompression { get; set; }

        public EraseResidualEnum EraseResidualData { get; set; }

        public TableCompressionEnum TableCompression { get; set; }

        public LOBCompressionTableEnum LOBCompressionLevel { get; set; }

        /// <summary>
        /// Implement this method to perform initialization work for this object type.
        /// </summary>
        public static void Init()
        {
            // Builds one row per key position: sc.colid serves as the position passed to index_col
            // and index_colorder. The colid bound is keycnt minus 1 when status bit 16 is clear,
            // and keycnt when it is set; for example, keycnt 3 with the bit clear limits colid to
            // at most 2. The first placeholder filters on the table name, and the second is turned
            // into a uid through user_id.
            var sqlUniqueConstraint = new StringBuilder();
            sqlUniqueConstraint.Append (
            @"select 
                  si.name as index_name, 
                  index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id), si.indid, sc.colid) as columns, 
                  index_colorder(so.name, si.indid, sc.colid, so.uid) as orders,
                  so.name as table_name, 
                  su.name as owner, 
                  si.crdate create_date 
                  from 
                  sysindexes si, sysobjects so, syscolumns sc, sysusers su 
                  where 
                  si.id = sc.id and 
                  sc.colid <= si.keycnt - convert(int, ~convert(bit, si.status & 16)) and 
                  si.indid >= 1 and 
                  si.id = so.id and 
                  so.uid = su.uid and 
                  si.id = so.id and 
                  so.uid = su.uid and 
                  si.status2 & 2 = 2 and
                  si.status = 2 and
                  so.name = {{StringQuote(?)}} and
                  so.uid = user_id({{StringQuote(?)}})");

            // Registers this text under the ASE key with version 15.0.0. Before Init runs, the Sql
            // object has no ASE text.
            SqlListUniqueConstraints.Add(sqlUniqueConstraint.ToString(), "ASE", "15.0.0");

            var sqlCheckConstraint = new StringBuilder();
            // Joins each sysconstraints row with status 128 to sysobjects twice: once for the
            // constraint's name and once for its table. The left join to syscomments keeps a
            // constraint even when no text row exists, in which case text is null. The
            // placeholders bind the table name first and then the owner, which is resolved through
            // user_id.
            sqlCheckConstraint.AppendLine (
            @"select 
                        soc.name as constraint_name,
                        sot.name as table_name, 
                        user_name(sot.uid) as owner,
                        scs.text 
                        from 
                        sysconstraints sc
                        join sysobjects soc on sc.constrid = soc.id
                        join sysobjects sot on sc.tableid = sot.id
                        left join syscomments scs on sc.constrid = scs.id
                        where sc.status = 128
                        and sot.name = {{StringQuote(?)}} and sot.uid = user_id({{StringQuote(?)}})");

            SqlListCheckConstraints.Add ( sqlCheckConstraint.ToString(), "ASE", "15.0.0" );
        }

        /// <summary>
        /// Populate this Trl's child list
        /// </summary>
        /// <returns>A populated collection of Trl objects</returns>
        public override TrlCollection GetTrls()
        {
            // Builds a fresh collection on every call, so each tab Trl is a new instance. The
            // column list gets the same schema, object, Parser.Extra[0] and "TABLE" arguments that
            // GetColumnTrls uses.
            var trlCol = new TrlCollection
            {
                new ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "TABLE", Connection),
                TableDataTab.CreateTrl (this, Connection),
                TableInfoTab.CreateTrl(this, Connection ),
                new TableDependencyTrl(Location +"/FULLDEPENDENCES", Connection) {TableTrl = this},                                                    
                PermissionInfoTab.CreateTrl(this, Connection ),
                EstimateSizeTab.CreateTrl(this, Connection ),
                PrimaryKeysTab.CreateTrlGrouped(this, Connection ),
                RelationshipTab.CreateTrl (this, Connection ),
                ForeignKeysTab.CreateReferenceToTrl (this, Connection ),
                UniqueConstraintsTab.CreateUniqueConstraintTrlGrouped (this, Connection ),
                CheckConstraintsTab.CreateCheckConstraintTrl (this, Connection ),
                IndexTab.CreateTrl(this,Connection),
                TableSegmentInfoTab.CreateTrl (this, Connection )
            };

            // The partition tab is added only for servers at 15.0.0 or later, the same version
            // guard GetTrlSource applies before calling GetPartitionSql.
            if (Connection.Version >= new DatabaseVersion("15.0.0"))
            {
                trlCol.Add(PartitionInfoTab.CreateTablePartitionTrl(this, Connection));
            }

            // The script view is appended last, after the optional partition tab.
            trlCol.Add(TableScriptViewControl.CreateTrl(this, Connection));

            return trlCol;
        }

        public ITrl TablePermissions
        {
            // Creates a new permissions Trl on every access; nothing is cached.
            get { return ObjectPermissionsTabTrl.CreateTrl(this, Connection); }
        }

        public override string SubFolder
        {
            get
            {
                // System tables are grouped under a localized folder; any other table returns null
                // and has no subfolder.
                return SystemObject ? Global.GetString ( "System Tables" ) : null;
            }
        }

        public override int ImageIndex
        {
            get
            {
                // The encrypted-column check comes first, so a remote table that also has
                // encrypted columns gets the encrypted composite image.
                if (HasEncryptedColumns)
                    return CompositeImageManager.CompositeImageIndex(new int[] { 718, 111 });

                if ( IsRemote )
                    return CompositeImageManager.CompositeImageIndex ( new int[ ] { 418, 111 } );

                return 111;
            }

        }

        /// <summary>
        /// A readable name to use as an object lookup when searching for an object
        /// of this type.
        /// </summary>
        public override string Description
        {
            get
            {
                // Joins the localized prefix with Parser.DatabaseObject, which is the table name
                // without an owner.
                return Global.GetString("Table - ") + Parser.DatabaseObject;
            }
        }

        public ColumnTrl GetColumnByName(string columnName)
        {
            // Each call reloads the full column list through GetColumnTrls and compares names with
            // ordinal, case-sensitive Equals. It returns null when nothing matches; a null
            // columnName throws, because Equals is called on it.
            return GetColumnTrls().Cast<ColumnTrl>().FirstOrDefault(columnTrl => columnName.Equals(columnTrl.Name));
        }

        public TrlCollection GetColumnTrls()
        {
            // Creates a new ColumnListTrl each time, so every call queries the columns again.
            var trl = new ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "TABLE", Connection);
            return trl.GetTrls();
        }

        public string GetDropSql(object options)
        {
            // Batch is off here, whereas GetRenameSQL turns it on. The options argument is
            // ignored.
            var sqlBuilder = new AseSqlBuilder(Connection) { Batch = false };
            sqlBuilder.DropTable(this);
            return sqlBuilder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // Returns null: dropping a table brings no extra objects along.
            return null;
        }

        /// <summary>
        /// Return an array of relations refered to by this table (parent relations).
        /// </summary>
        /// <returns></returns>
        public TrlRelation[] GetReferedTo()
        {
            // Each row from CreateReferenceFromTrl becomes one TrlRelation. This table is the
            // referenced side, and the referencing table is built as a new TableTrl from the row.
            var arr = new ArrayList();
            FastTable ft = ((SybaseShowTrl)ForeignKeysTab.CreateReferenceFromTrl(this, Connection)).FastTable;
            foreach (FastRow row in ft.Rows)
            {
                var tableId = 0;
                var tableName = string.Empty;
                var owner = string.Empty;
                // If the id does not parse, tableId stays 0.
                int.TryParse(row["referencing_tableid"].ToString(), out tableId);
                tableName = row["referencing_table"].ToString();
                owner = row["referencing_owner"].ToString();

                var data = new TableData()
                {
                    TableID = tableId,
                    TableName = tableName,
                    Owner = owner
                };

                // The temporary TableTrl takes the row's referencing_database, so a table in
                // another database is resolved against that database.
                var referring = new TableTrl(row["referencing_database"].ToString(), tableName, owner, data, Connection);
                // ColumnRelations calls GetColumnByName once per name, and each of those calls
                // loads a full column list. A three-column key therefore triggers three column
                // queries on each side.
                ArrayList referringCols = ColumnRelations(referring, row["referencing_columns"].ToString());
                ArrayList referredCols = ColumnRelations(this, row["referenced_columns"].ToString());

                // The name comes first, then the referenced table and its columns, then the
                // referencing table and its columns.
                var tr = new TrlRelation(row["name"].ToString(), this,
                    (ITrl[])referredCols.ToArray(typeof(ITrl)), referring,
                    (ITrl[])referringCols.ToArray(typeof(ITrl)));
                arr.Add(tr);
            }

            return (TrlRelation[])arr.ToArray(typeof(TrlRelation));
        }

        /// <summary>
        /// Return an array of relations refered to by this table (child relations).
        /// </summary>
        /// <returns></returns>
        public TrlRelation[] GetReferedBy()
        {
            var arr = new ArrayList();
            // Mirrors GetReferedTo using CreateReferenceToTrl rows. This table is the referencing
            // side, and the referenced table is built from the row.
            FastTable ft = ((SybaseShowTrl)ForeignKeysTab.CreateReferenceToTrl(this, Connection)).FastTable;
            foreach (FastRow row in ft.Rows)
            {
                var tableId = 0;
                var tableName = string.Empty;
                var owner = string.Empty;
                int.TryParse(row["referenced_tableid"].ToString(), out tableId);
                tableName = row["referenced_table"].ToString();
                owner = row["referenced_owner"].ToString();

                var data = new TableData()
                {
                    TableID = tableId,
                    TableName = tableName,
                    Owner = owner
                };

                var referring = new TableTrl(row["referenced_database"].ToString(), tableName, owner, data, Connection);
                // referencing_columns are looked up on this table and referenced_columns on the
                // table built from the row, the reverse of GetReferedTo.
                ArrayList referringCols = ColumnRelations(this, row["referencing_columns"].ToString());
                ArrayList referredCols = ColumnRelations(referring, row["referenced_columns"].ToString());

                var tr = new TrlRelation(row["name"].ToString(), referring,
                    (ITrl[])referredCols.ToArray(typeof(ITrl)), this,
                    (ITrl[])referringCols.ToArray(typeof(ITrl)));
                arr.Add(tr);
            }

            return (TrlRelation[])arr.ToArray(typeof(TrlRelation));
        }

        /// <summary>
        /// Splits on single spaces and keeps only the names that resolve to a column. For "a  b"
        /// the split gives "a", "" and "b"; the empty entry matches nothing, so the result can hold
        /// fewer entries than the key has columns.
        /// </summary>
        private static ArrayList ColumnRelations(TableTrl tableTrl, string columns)
        {
            var arr = new ArrayList();
            var columnsArray = columns.Split(' ');
            foreach (var column in columnsArray)
            {
                ColumnTrl columnTrl = tableTrl.GetColumnByName(column);
                if (columnTrl != null) arr.Add(columnTrl);
            }
            return arr;
        }

        /// <summary>
        /// Writes no owner prefix when setuser is true; otherwise it prefixes Parser.Extra[0]. For
        /// owner dbo and table t with setuser false, the script starts "create table dbo.t (".
        /// </summary>
        public string GetTrlSource ( bool setuser )
        {
            var result = new StringBuilder ( );

            if ( setuser )
                result.Append ( IsRemote ? "create existing table " : "create table " );
            else
                result.Append ( IsRemote ? string.Format ( "create existing table {0}.", Parser.Extra[ 0 ] ) : string.Format ( "create table {0}.", Parser.Extra[ 0 ] ) );

            var scheme = (SybaseScheme)Connection.Scheme;

            // The table name is quoted only when the scheme reports that it needs quoting.
            result.Append(scheme.NeedsQuoteInSql(Connection, Name) ? scheme.Quote(Connection, Name, true) : Name);

            result.AppendLine(" (");

            //Columns
            TrlCollection columns = GetColumnTrls();
            // One-based position, used only to decide whether a comma follows the current column.
            int counter = 1;
            foreach (ColumnTrl col in columns)
            {
                result.Append("  ");

                result.Append (scheme.GetQuotedObjectName(Connection, col.Name));

                result.Append(" ");
                // The unsigned types are stored under short names and spelled out here; for
                // example ubigint becomes "unsigned bigint". sysname, longsysname, ident and
                // user-defined types are written by their raw names. Every other type uses
                // col.Datatype.
                if (col.RawDatatype.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.Append("unsigned bigint");
                }
                else if (col.RawDatatype.Equals("uint", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.Append("unsigned int");
                }
                else if (col.RawDatatype.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.Append("unsigned smallint");
                }
                else if (col.RawDatatype.Equals("longsysname", StringComparison.InvariantCultureIgnoreCase)
                    || col.RawDatatype.Equals("sysname", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.Append(col.RawDatatype);
                }
                else if (col.RawDatatype.Equals("ident", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.Append(col.RawDatatype);
                }
                else if(col.IsUserDefindedtype)
                {
                    result.Append(col.RawDatatype);
                }
                else
                {
                    result.Append(col.Datatype);
                }

                // A default is written only when the value is neither null nor DBNull, renders as
                // non-empty text, and DefaultValueType is Value.
                if (col.DefaultValueForGetScript != DBNull.Value
                    && col.DefaultValueForGetScript != null
                    && !String.IsNullOrEmpty(col.DefaultValueForGetScript.ToString())
                    && col.DefaultValueType == DefaultValueTypes.Value)
                {
                    result.Append(string.Format(" default {0} ", col.DefaultValueForGetScript));
                }

                if (col.Identity)
                {
                    result.Append(" identity ");
                }

                // Every column gets exactly one of " null" or " not null".
                result.Append(col.AllowNulls ? " null" : " not null");

                if (col.IseEncrypted)
                {
                    // The key is qualified as database.user.key. The database is EncryptDB, or the
                    // table's schema when EncryptDB is empty; for example "encrypt with
                    // db1.dbo.k1".
                    if (String.IsNullOrEmpty(col.EncryptDB))
                        result.Append(String.Format(" encrypt with {0}.{1}.{2}", this.Parser.Schema, col.EKUser, col.EncryptionKey));
                    else
                        result.Append(String.Format(" encrypt with {0}.{1}.{2}", col.EncryptDB, col.EKUser, col.EncryptionKey));
                }

                // Column compression clauses apply only from 15.7.0 on.
                if (Connection.Version >= new DatabaseVersion("15.7.0"))
                {

                    // check LOB and normal column and add in when not 'off'
                    if ((!col.IsLOBDatatype && !col.Compressed && TableCompression != TableCompressionEnum.None) || (col.IsLOBDatatype && col.LobCompressionLevel == LOBCompressionColumnEnum.Off))
                    {
                        result.Append(" not compressed");
                    }
                    else if (col.IsLOBDatatype && col.LobCompressionLevel != LOBCompressionColumnEnum.Default)
                    {
                        result.AppendFormat(" compressed = {0}", (int)col.LobCompressionLevel);
                    }
                }

                // A check clause is appended verbatim, padded with spaces.
                if (col.Check != DBNull.Value && col.Check != null)
                    result.Append(" " + col.Check + " ");


                // The post-increment compares before counting. With three columns, counter values
                // 1 and 2 are below 3 and add commas; the third column, at 3, adds none.
                if (columns.Count > counter++)
                    result.AppendLine(",");
            }
            
            result.AppendLine("");

            result.Append(")");

            // Lock, identity-gap and compression options are written only for local tables.
            if (!IsRemote)
            {
                var trl = (SybaseShowTrl)TableInfoTab.CreateTrl(this, Connection);
                // Lock clauses are written only when the info query returns exactly one row. Each
                // true flag adds its own line, and bool.Parse throws on any text other than True
                // or False.
                if (trl.FastTable.Rows.Count == 1)
                {
                    result.AppendLine("");

                    FastRow row = trl.FastTable.Rows[0];
                    if (bool.Parse(row["AllPagesLockingScheme"].ToString()))
                    {
                        result.AppendLine("lock allpages");
                    }
                    if (bool.Parse(row["DataPagesLockingScheme"].ToString()))
                    {
                        result.AppendLine("lock datapages");
                    }
                    if (bool.Parse(row["DataRowsLockingScheme"].ToString()))
                    {
                        result.AppendLine("lock datarows");
                    }
                }

                // Lists every index in the schema, then keeps those whose Extra[2] equals this
                // table's name. The loop stops at the first index that includes the identity
                // column and has a non-null gap.
                var indexTrls = new IndexListTrl(Parser.Schema, Connection);
                var tableSql = new StringBuilder();

                foreach (IndexTrl indexTrl in indexTrls.GetTrls())
                {
                    // Extra[1] is deserialized from JSON for every index, before the table-name
                    // check.
                    IndexData data = SybaseTrlParser.JSONDeSerializeObject<IndexData>(indexTrl.Parser.Extra[1]);
                    if (indexTrl.Parser.Extra[2].Equals(Name) && data.IndexIncludesIdentity)
                    {  
                        
                        if (data.IdentityGap != null)
                        {
                            // Starts tableSql with the identity_gap clause, so the compression
                            // block below continues it with a comma instead of a new "with".
                            tableSql.AppendFormat("with identity_gap = {0}", data.IdentityGap);     
                            break;                            
                        }
                    }
                }
                

                // Table-level compression options apply only from 15.7.0 on.
                if (Connection.Version >= new DatabaseVersion("15.7.0"))
                {
                    // The options are reloaded from the server only while IndexCompression is
                    // None. A value set by a caller or copied by Clone keeps all four options
                    // untouched. A reload that finds index compression off leaves IndexCompression
                    // at None, so the next call reloads again.
                    if (IndexCompression == IndexCompressionEnum.None)
                    {
                        if (trl.FastTable.Rows.Count == 1)
                        {
                            FastRow row = trl.FastTable.Rows[0];
                            bool indexCompression = false;
                            // Each option is read only if the column exists and its value is not
                            // null. A missing or unparsable value counts as false, or as 0 for the
                            // LOB level.
                            if (row.Table.Columns.Contains("index_compression") && row["index_compression"] != null)
                            {
                                bool.TryParse(row["index_compression"].ToString(), out indexCompression);
                            }
                            if (indexCompression)
                            {
                                IndexCompression = IndexCompressionEnum.Page;
                            }
                            else
                            {
                                IndexCompression = IndexCompressionEnum.None;
                            }

                            bool eraseResidualData = false;
                            if (row.Table.Columns.Contains("erase_residual_data") && row["erase_residual_data"] != null)
                            {
                                bool.TryParse(row["erase_residual_data"].ToString(), out eraseResidualData);
                            }
                            if (eraseResidualData)
                            {
                                EraseResidualData = EraseResidualEnum.On;
                            }
                            else
                            {
                                EraseResidualData = EraseResidualEnum.Off;
                            }

                            bool rowCompression = false;
                            bool pageCompression = false;
                            int lobCompression = 0;

                            if (row.Table.Columns.Contains("row_compression") && row["row_compression"] != null)
                            {
                                bool.TryParse(row["row_compression"].ToString(), out rowCompression);
                            }

                            if (row.Table.Columns.Contains("page_compression") && row["page_compression"] != null)
                            {
                                bool.TryParse(row["page_compression"].ToString(), out pageCompression);
                            }
                            if (row.Table.Columns.Contains("LOBCompressionLvl") && row["LOBCompressionLvl"] != null)
                            {
                                int.TryParse(row["LOBCompressionLvl"].ToString(), out lobCompression);
                            }

                            // Row is checked after page, so Row wins when both flags are true. If
                            // neither is true, TableCompression keeps its current value.
                            if (pageCompression)
                            {
                                TableCompression = TableCompressionEnum.Page;
                            }
                            if (rowCompression)
                            {
                                TableCompression = TableCompressionEnum.Row;
                            }
                            // Only levels 0 to 9, 100 and 101 are accepted; any other value leaves
                            // LOBCompressionLevel unchanged.
                            if ((lobCompression >= 0 && lobCompression <= 9) || lobCompression == 100 || lobCompression == 101)
                            {
                                LOBCompressionLevel = (LOBCompressionTableEnum)Enum.ToObject(typeof(LOBCompressionTableEnum), lobCompression);
                            }
                        }
                    }

                    // With an identity gap of 10 and Row compression, the text so far reads "with
                    // identity_gap = 10," followed by a new line and " compression = Row,".
                    if (tableSql.Length == 0)
                    {
                        tableSql.Append("with");
                    }
                    else
                    {
                        tableSql.Append(",").AppendLine();
                    }
                    // The enum member's name, such as Page or Row, is written as the compression
                    // value.
                    tableSql.AppendFormat(" compression = {0},", TableCompression.ToString());

                    // Off is written as a word; any other level is written as its integer value.
                    tableSql.AppendFormat("\n lob_compression = {0}", (LOBCompressionLevel == LOBCompressionTableEnum.Off) ? "Off" : ((int)LOBCompressionLevel).ToString());

                    // From 16.0 on, index_compression and erase residual data are added; earlier
                    // versions just end the line.
                    if (Connection.Version >= new DatabaseVersion("16.0"))
                    {
                        tableSql.Append(string.Format(",\n index_compression = {0}, \n", IndexCompression.ToString()));
                        tableSql.Append(" erase residual data ");
                        if (EraseResidualData == EraseResidualEnum.On)
                            tableSql.AppendLine("on");
                        else
                            tableSql.AppendLine("off");
                    }
                    else
                    {
                        tableSql.AppendLine();
                    }
                }

                // For a local table on a server below 15.7.0, only the identity_gap text, if any,
                // is appended.
                result.Append(tableSql.ToString());
            }
            
            // The segment clause uses the first row of the main partition query and applies to
            // remote tables as well.
            ITrl partitionTrl = PartitionInfoTab.CreateMainPartition(this, Connection);
            FastTable partitionInfo = ((ShowTrl)partitionTrl).FastTable;
            if (partitionInfo != null && partitionInfo.Rows.Count > 0)
            {
                result.AppendFormat(" on '{0}'", ((FastRow)partitionInfo.Rows[0])["segment_name"].ToString());
            }

            if (!IsRemote)
            {   
                if ( Connection.Version >= new DatabaseVersion ( "15.0.0" ) )
                {
                    // The partition clause is added only from 15.0.0 on, matching the guard in
                    // GetTrls.
                    result.Append ( GetPartitionSql ( columns ) );
                }
            }
            else
            {
                // Double quotes are removed from RemotePath before the whole path is wrapped in a
                // single pair of double quotes.
                string path = TableData.RemotePath;
                path = path.Replace("\"", "");
                result.AppendLine().AppendFormat(" at \"{0}\"", path);
            }

            return result.ToString();
        }

        /// <summary>
        /// Function for SQL create table script for Partition Info.
        /// </summary>
        /// <returns></returns>
        public string GetPartitionSql(TrlCollection columns)
        {
            //Variables
            PartitionType type = PartitionType.RoundRobin;
            // Runs three PartitionInfoTab queries: partition type, partition rows and key columns.
            // It returns an empty string when the type query yields no rows. Any type text other
            // than roundrobin, range or list is treated as Hash.
            string partitionTypeString = string.Empty;
            StringBuilder partitionResult = new StringBuilder();

            ITrl partitionTypeTrl = PartitionInfoTab.CreatePartitionTypeTrl(this, Connection);
            FastTable typeInfo = ((ShowTrl)partitionTypeTrl).FastTable;
            if (typeInfo != null && typeInfo.Rows.Count > 0)
            {
                partitionTypeString = typeInfo.Rows[0]["partition_type"].ToString().ToLower();

                if (partitionTypeString == "roundrobin")
                {
                    type = PartitionType.RoundRobin;
                }
                else if (partitionTypeString == "range")
                {
                    type = PartitionType.Range;
                }
                else if (partitionTypeString == "list")
                {
                    type = PartitionType.List;
                }
                else
                {
                    type = PartitionType.Hash;
                }
            }
            else
                return string.Empty;
            
            ITrl trl = PartitionInfoTab.CreateTablePartitionTrl(this, Connection);
            FastTable partitions = ((ShowTrl)trl).FastTable;

            foreach (FastRow row in partitions)
            {
                // Strips parentheses, single quotes and the VALUES keyword, and for Range also the
                // "<=". "VALUES <= (100, 'x')" becomes " <= 100, x" and then "100, x". The rows
                // are changed in place in the FastTable returned by the Trl.
                row["Condition"] = row["Condition"].ToString().Replace("(", "").Replace(")", "").Replace("'", "").Replace("VALUES", "");
                if (type == PartitionType.Range && row["Condition"].ToString().IndexOf("<=") >= 0)
                {
                    row["Condition"] = row["Condition"].ToString().Replace("<=", "").Trim();
                }
            }

            FastTable table = partitions;

            string columnString = string.Empty;

            var keyRows = new List<FastRow>();
            ITrl trlPartitionKey = PartitionInfoTab.CreatePartitionKeyTrl(this, Connection);
            FastTable pKeyTable = ((ShowTrl)trlPartitionKey).FastTable;
            foreach (FastRow row in pKeyTable)
            {
                keyRows.Add(row);
            }

            // Key column names are kept in the order the key query returns them.
            string[] partitionKeys = new string[keyRows.Count];

            for (int i = 0; i < keyRows.Count; i++)
            {
                partitionKeys[i] = keyRows[i]["column_name"].ToString();
            }

            if (partitionKeys != null && partitionKeys.Length != 0)
            {
                // Keys are joined with a comma and no space, as in "a,b".
                columnString = String.Join(",", partitionKeys); 
            }
                        
            //Begin outputting partition information
            partitionResult.AppendLine("");

            // Round-robin has no column list and starts with a space. Other types list the keys,
            // as in "partition by range(a,b)(".
            if (type == PartitionType.RoundRobin)
            {
                partitionResult.AppendLine(string.Format(" partition by {0}(", partitionTypeString.ToLower()));
            }
            else
            {
                partitionResult.AppendLine(string.Format("partition by {0}({1})(", partitionTypeString.ToLower(), columnString));
            }

            //Need to build the partition conditions based on the datatype of the column
            StringBuilder partChar = new StringBuilder();
            // Maps each key name to whether its type is an integer type or numeric. For
            // user-defined types, the underlying type is checked. Types outside the list, such as
            // varchar or float, count as non-numeric, so their values are quoted.
            Dictionary<string, bool> columnDataType = new Dictionary<string, bool>();
            bool isNumeric = false;

            if (partitionKeys != null && partitionKeys.Length != 0)
            {
                foreach (string _columnName in partitionKeys)
                {
                    ColumnTrl column = columns.Find(delegate(ITrl param) { return param.Name == _columnName; }) as ColumnTrl;

                    isNumeric = column.RawDatatype.In(new string[]{"bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric"}, StringComparison.InvariantCultureIgnoreCase)
                                || (column.IsUserDefindedtype && column.UserDefindedDatatype.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase));

                    columnDataType.Add(_columnName, isNumeric);
                }
            }
            
            //Go through condition loop to build the row conditions for list and range
            int rowIndex = 0;
            int countRows = 0;
            foreach (FastRow row in table)
            {
                //initialize row by row
                partChar = new StringBuilder();
                countRows = 0;
                // Flag array that is indexed alongside the condition values, so value i is checked
                // against key i.
                bool[] isColumnStringarray = columnDataType.Values.ToArray(); 
                string[] pCondition = row["Condition"].ToString().Split(',');
                
                partChar.Append("(");
                for (int i = 0; i < pCondition.Length; i++)
                {
                    // For List, every value is quoted or left bare according to the first key
                    // alone. For other types, value i is quoted only when the number of values
                    // equals the number of keys and key i is non-numeric. With keys a int and b
                    // varchar, "100, x" becomes (100,'x').
                    if (type == PartitionType.List)
                    {
                        if (!isColumnStringarray[0])
                        {
                            partChar.Append("'" + pCondition[i].Trim() + "'");
                        }
                        else
                        {
                            partChar.Append(pCondition[i].Trim());
                        }
                    }
                    else
                    {
                        if (columnDataType.Count == pCondition.Length && !isColumnStringarray[i])
                        {
                            partChar.Append("'" + pCondition[i].Trim() + "'");
                        }
                        else
                        {
                            partChar.Append(pCondition[i].Trim());
                        }
                    }

                    // Commas go between values and never after the last one.
                    if (countRows != pCondition.Length - 1)
                    {
                        partChar.Append(",");
                    }
                    countRows++;
                }
                
                partChar.Append(")");

                // Range produces "p1 VALUES <= (100,'x') on 'seg1'", List produces the same
                // without "<=", and Hash and round-robin write only the partition name and
                // segment.
                if (type == PartitionType.Range)
                {
                    partitionResult.Append(string.Format("{0} VALUES {1} {2} on '{3}'", row["Partition_Name"].ToString(), "<=", partChar, row["Segment"].ToString()));
                }
                else if (type == PartitionType.List)
                {
                    partitionResult.Append(string.Format("{0} VALUES {1} on '{2}'", row["Partition_Name"].ToString(), partChar, row["Segment"].ToString()));
                }
                else
                {
                    partitionResult.Append(string.Format("{0} on '{1}'", row["Partition_Name"].ToString(), row["Segment"].ToString()));
                }

                // Partitions are separated by a comma and a new line; after the last one, ")"
                // closes the clause opened above.
                if (rowIndex != table.Rows.Count - 1)
                {
                   partitionResult.AppendLine(",");
                }
                else
                {
                    partitionResult.AppendLine(")");
                }

                rowIndex++;
            }

            return partitionResult.ToString();
        }

        /// <summary>
        /// The default source always includes the owner prefix.
        /// </summary>
        protected override string GetTrlSource()
        {
            return GetTrlSource ( false );
        }

        public string GetRenameSQL(string newName)
        {
            // Batch is on here, unlike GetDropSql. The script first switches to the table's
            // database.
            var builder = new AseSqlBuilder(Connection) { Batch = true };

            builder.Use(Parser.Schema);

            var currentUserTrl = new CurrentUserTrl(Parser.Schema, Connection);

            string username = currentUserTrl.GetTrls()[0].Name;
            // The comparison is ordinal and case-sensitive. When the current user differs from the
            // owner, a setuser line and the batch terminator come before the rename; quotes in the
            // owner are doubled.
            if (!username.Equals(Parser.Extra[0]))
            {
                builder.AppendLine(String.Format("setuser '{0}'", Parser.Extra[0] == null ? null : Parser.Extra[0].Replace("'", "''"))).AppendLine(Connection.BatchTerminator);
            }
            builder.RenameAseTableObject(Name, Parser.Extra[0], newName);
            return builder.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        {
            // The schema and owner are re-read by parsing this Trl's string form. TableData is
            // null for the new instance.
            var parser = new SybaseTrlParser(Parser.ToString());
            return new TableTrl(parser.Schema, newName, parser.Owner, null, Connection);
        }

        public string Comment
        {
            get
            {
                // Returns Parser.Extra[0], the same value GetTrlSource prefixes as the owner and
                // GetRenameSQL compares with the current user.
                return Parser.Extra[0];
            }
        }

        public object Clone()
        {
            // Passes the same TableData reference and copies the four compression options. Because
            // IndexCompression is copied, a clone whose value is not None skips the reload in
            // GetTrlSource. HasEncryptedColumns, IsRemote and the partition cache are not copied.
            return new TableTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), TableData, Connection) { IndexCompression = IndexCompression, EraseResidualData = EraseResidualData, TableCompression = TableCompression, LOBCompressionLevel = LOBCompressionLevel };
        }

        #region ISupportScheduleJob

        public bool IsSupportScheduleJob()
        {
            // Always true: tables can always be scheduled as jobs.
            return true;
        }

        #endregion ISupportScheduleJob

        public static TableTrl GetObjectTrl(IConnection conn, string databaseName, string tableName, string tableOwner)
        {
            // Creates the Trl with null TableData.
            return new TableTrl(databaseName, tableName, tableOwner, null, conn);
        }

        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                // Creates a new dependency Trl on every access.
                return new ObjectDependencyTrl(this, Connection, ObjDependency.Table, DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.Table, DependencyType.DependUsedBy);
            }
        }

        /// <summary>
        /// Return an array of relations refered to by this table
        /// </summary>
        /// <returns></returns>
        public TrlCollection GetDependUses()
        {
            // Each call goes through a fresh DependUsesTrl, so nothing is cached between calls.
            return DependUsesTrl.GetDependences();
        }
        /// <summary>
        /// Return an array of relations refered to by this table
        /// </summary>
        /// <returns></returns>
        public TrlCollection GetDependUsedBy()
        {
            // Like GetDependUses, this uses a fresh DependUsedByTrl instance on every call.
            return DependUsedByTrl.GetDependences();
        }
    }
}
