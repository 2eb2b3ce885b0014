/*
 * Represents one database table as a tree node whose child nodes, permission views, foreign-key
 * relations, dependency lists and generated create, drop and rename scripts all come from the same
 * connection and parsed object string. GetTrls lists the tabs that make up the table's view. The
 * relation methods and GetTrlSource rebuild column lists and re-read the key and constraint tabs
 * on every call, so they always reflect the current catalog. Init must add text to the shared
 * static permission query; TableUserPermissions uses that query, so its results depend on Init
 * having run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using iAnywhere.Data.SQLAnywhere;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Dov.SA.Table;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.Dependency;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Table
{
    public sealed class TableTrl : BaseDatabaseObjectWithSourceTrl, ITrlColumnList, ITrlDrop, ITrlRelation, ITrlRename, ITrlComment, ITrlDependencies, ISupportScheduleJob, ICloneable
    {
        #region Init

        /// <summary>
        /// One Sql instance is shared by every TableTrl; Init adds provider-specific text to it,
        /// and TableUserPermissions runs it with this table's parameters.
        /// </summary>
        private static readonly Sql SqlUserPermission = new Sql(typeof(TableTrl), "SqlUserPermission", "List user's permissions of current table");

        #endregion // Init

        /// <summary>
        /// Value stored by the SubFolder setter; the getter ignores it for system tables.
        /// </summary>
        string _subFolder;
        /// <summary>
        /// Stays null unless the constructor or ExtraData supplies a TableData.
        /// </summary>
        private TableData tableData;

        #region [ ctor ]

        /// <summary>
        /// The parts are combined into one trl string for the base class; tableData is only kept
        /// here when it is a TableData.
        /// </summary>
        public TableTrl(string database, string tableName, string owner, object tableData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(TableTrl), database, tableName, owner, tableData, conn), conn)
        {
            // Any other object, including null, is dropped, so ExtraData then returns null.
            if (tableData is TableData)
            {
                this.tableData = tableData as TableData;
            }
        }

        public TableData ExtraData
        {
            get
            {
                return tableData;
            }

            set
            {
                tableData = value;
            }
        }
        #endregion


        #region [ GetTrls ]

        /// <summary>
        /// Tabs are built in display order, and each call creates new child trls.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            // таблица (описание таблицы)
            TrlCollection trlCollection = new TrlCollection
                                              {
                                                  TableInfoTab.CreateTrl(this, Connection), 
                                                  new ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "TABLE", Connection), 
                                                  TableDataTab.CreateTrl(this, Connection),
                                                  UniqueConstraintsTab.CreateTrl(this, Connection),
                                                  CheckConstraintsTab.CreateTrl(this, Connection), 
                                                  IndexTab.CreateTrl(this, Connection),                                                  
                                                  PrimaryKeysTab.CreateTrl(this, Connection), 
                                                  ForeignKeysTab.CreateTrl(this, Connection), 
                                                  TableScriptViewControl.CreateTrl(this, Connection)
                                              };

            // Without the trigger tab the list has nine entries and ForeignKeysTab sits at index
            // 7. Inserting at 7 places the trigger tab right after PrimaryKeysTab (index 6) and
            // moves ForeignKeysTab to 8. Only SQLAnywhereProvider connections get the tenth tab.
            if (Connection.Provider is SQLAnywhereProvider)
                trlCollection.Insert(7, TriggerTab.CreateTrl(this, Connection));

            return trlCollection;
        }

        /// <summary>
        /// A new permissions trl is created on each read.
        /// </summary>
        public ITrl TablePermissions
        {
            get
            {
                return ObjectPermissionsTabTrl.CreateTrl(this, Connection);
            }
        }

        /// <summary>
        /// Each read creates a fresh non-caching trl. The union query has two where clauses, each
        /// with a table-name and a creator placeholder filled in order, so the parameters repeat as
        /// Name, Extra[0], Name, Extra[0].
        /// </summary>
        public SybaseShowTrl TableUserPermissions
        {
            get
            {
                SybaseShowTrlNoCache trl = new SybaseShowTrlNoCache(Location + "/TABLEUSERPERMISSIONS", Connection, null)
                {
                    Name = Global.GetString("Properties"),
                    Sql = SqlUserPermission,
                    Parameters = new Object[] { Name, Parser.Extra[0], Name, Parser.Extra[0] }
                };
                return trl;
            }
        }

        #endregion

        public override string SubFolder
        {
            get
            {
                // System objects always report the localized "System Tables" folder, whatever was
                // set.
                if (SystemObject)
                {
                    return Global.GetString("System Tables");
                }
                return _subFolder;
            }
            set
            {
                _subFolder = value;
            }
        }

        #region [ Init ]

        /// <summary>
        /// Registers one permission query that unions column-level grants from SYSCOLPERM with
        /// table-level grants from systableperm. Each permission column is encoded as '2' when
        /// grantable, '1' when granted and '0' otherwise. Column rows leave insert, delete and
        /// alter null. Table rows report the column as 'All'. The same text is added for the IQ and
        /// SQLAnywhere providers.
        /// </summary>
        public static void Init()
        {
            StringBuilder sb = new StringBuilder();
            // Column grants are grouped per table, grantee, grantor and column. For example, a
            // column with privilege types 1 and 8 gives a count of 2, a min of 1 and a max of 8.
            // That yields S='1', U='1' and R='0', unless the grantable subquery for a type returns
            // 'Y', which turns that flag into '2'.
            sb.AppendLine(@"select distinct tbl.table_name as object_name,
user_name(tbl.creator) as owner,
IFNULL( auth.auth, 'N', 'Y' ) AS user_group, 
--user_name(colPerm.grantee) as grantee,
--user_name(colPerm.grantor) as grantor,
(select name from sysusers where uid=colPerm.grantee) as grantee,
(select name from sysusers where uid=colPerm.grantor) as grantor,
colPerm.S as 'select',
colPerm.I as 'insert',
colPerm.D as 'delete',
colPerm.U as 'update',
colPerm.A as 'alter',
colPerm.R as 'reference',
col.column_name
--null as privilege_type,
--null as is_grantable
from
(SELECT ColP.table_id,ColP.grantee,ColP.grantor,ColP.column_id,
if (select isnull(is_grantable,'N') from SYS.SYSCOLPERM where table_id=ColP.table_id and grantee=ColP.grantee and grantor=ColP.grantor and column_id=ColP.column_id and privilege_type=1)='Y' then '2' else (if min(privilege_type)=1 then '1' else '0' endif) endif as S,
if (select isnull(is_grantable,'N') from SYS.SYSCOLPERM where table_id=ColP.table_id and grantee=ColP.grantee and grantor=ColP.grantor and column_id=ColP.column_id and privilege_type=16)='Y' then '2' else (if Max(ColP.privilege_type)=16 then '1' else '0' endif) endif as R,
if (select isnull(is_grantable,'N') from SYS.SYSCOLPERM where table_id=ColP.table_id and grantee=ColP.grantee and grantor=ColP.grantor and column_id=ColP.column_id and privilege_type=8)='Y' then '2' else (if (count(ColP.privilege_type)=3 
  or (count(ColP.privilege_type)=1 and min(ColP.privilege_type)=8)
  or (count(ColP.privilege_type)=2 and (min(ColP.privilege_type)=8 or max(ColP.privilege_type)=8))) then '1' else '0' endif) endif as U,
null as I,
null as D,
null as A
FROM SYS.SYSCOLPERM ColP
group by ColP.table_id,ColP.grantee,ColP.grantor,ColP.column_id) colPerm inner join systableperm tblPerm
  on colPerm.table_id = tblPerm.stable_id inner join systab tbl 
  on tblPerm.stable_id = tbl.table_id left join sysuserauthority auth ON auth.user_id = tblPerm.grantee AND auth.auth = 'GROUP'  
  left join systabcol col on colPerm.table_id = col.table_id and colPerm.column_id = col.column_id 
where tbl.table_name = {{StringQuote(?)}} and tbl.creator = user_id({{StringQuote(?)}})
union
select 
tbl.table_name as object_name,
user_name(tbl.creator) as owner,
IFNULL( auth.auth, 'N', 'Y' ) AS user_group, 
user_name(tblPerm.grantee) as grantee,
user_name(tblPerm.grantor) as grantor,
if tblPerm.selectauth='G' then '2' ELSE ( IF tblPerm.selectauth = 'Y' THEN '1' ELSE '0' ENDIF ) ENDIF AS 'select', 
if tblPerm.insertauth='G' then '2' ELSE ( IF tblPerm.insertauth = 'Y' THEN '1' ELSE '0' ENDIF ) ENDIF AS 'insert',  
if tblPerm.deleteauth='G' then '2' ELSE ( IF tblPerm.deleteauth = 'Y' THEN '1' ELSE '0' ENDIF ) ENDIF AS 'delete', 
if tblPerm.updateauth='G' then '2' ELSE ( IF tblPerm.updateauth = 'Y' THEN '1' ELSE '0' ENDIF ) ENDIF AS 'update', 
if tblPerm.alterauth='G' then '2' ELSE ( IF tblPerm.alterauth = 'Y' THEN '1' ELSE '0' ENDIF ) ENDIF AS 'alter',  
if tblPerm.referenceauth='G' then '2' ELSE ( IF tblPerm.referenceauth = 'Y' THEN '1' ELSE '0' ENDIF ) ENDIF AS 'reference',
'All' as column_name
--null as privilege_type,
--null as is_grantable
from systableperm tblPerm join systab tbl 
  on tblPerm.stable_id = tbl.table_id left join sysuserauthority auth 
  on auth.user_id = tblPerm.grantee AND auth.auth = 'GROUP'
where tbl.table_name = {{StringQuote(?)}} and tbl.creator = user_id({{StringQuote(?)}})");

            // The same query string is attached under both provider names, each with its own
            // version string.
            SqlUserPermission.Add(sb.ToString(), "IQ", "15.0.0");
            SqlUserPermission.Add(sb.ToString(), "SQLAnywhere", "9.0.0");
        }

        #endregion

        public override int ImageIndex
        {
            get
            {
                return 111;
            }
        }

        public override string Description
        {
            get
            {
                // Combines a localized prefix with the object name taken from the parser.
                return Global.GetString("Table - ") + Parser.DatabaseObject;
            }
        }


        /// <summary>
        /// Each call rebuilds the column list through GetColumnTrls and compares names with
        /// case-sensitive string.Equals. It returns null when nothing matches and throws if
        /// columnName is null, because Equals is called on it.
        /// </summary>
        public ColumnTrl GetColumnByName(string columnName)
        {
            return GetColumnTrls().Cast<ColumnTrl>().FirstOrDefault(columnTrl => columnName.Equals(columnTrl.Name));
        }

        public TrlCollection GetColumnTrls()
        {
            // Builds a new ColumnListTrl each time, with the same arguments that GetTrls uses for
            // its column tab.
            return new ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "TABLE", Connection).GetTrls();
        }


        #region ITrlDrop

        /// <summary>
        /// The options argument is not read; the builder runs non-batched and produces the drop
        /// statement for this table.
        /// </summary>
        public string GetDropSql(object options)
        {
            var builder = new AseSqlBuilder(Connection) {Batch = false};
            builder.DropTable(this);
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // No extra objects are dropped along with the table.
            return null;
        }

        #endregion

        #region ITrlRelation

        /// <summary>
        /// Takes a database connection, runs the reverse foreign-key query, and releases the
        /// connection in finally even when reading throws.
        /// </summary>
        public TrlRelation[] GetReferedTo()
        {
            var arrayList = new ArrayList();
            var conn = (SAConnection)Connection.Db(ConnectionType.Default);
            try
            {
                var cmd = conn.CreateCommand();

                var sql = InitSql.ListForeignKeysReverse.String(Connection,false);
                // Each placeholder becomes this table's name as a quoted literal, with single
                // quotes doubled: O'Brien becomes 'O''Brien'. A null Name becomes ''.
                cmd.CommandText = sql.Replace("{{StringQuote(?)}}","'"+(Name ?? string.Empty).Replace("'", "''")+"'");
                using (var dr =cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Reader column 1 is passed as the table name and column 0 as the owner.
                        // The schema is always this table's schema.
                        var rightTable = new TableTrl(Parser.Schema, dr.GetString(1), dr.GetString(0), null, Connection);

                        var description = dr.GetString(4);
                        var columns = dr.GetString(5);
                        // Only tokens 0 and 2 of the space-split string are read. For "x IS y",
                        // token 2 ("y") is looked up in this table and token 0 ("x") in the other.
                        // A string with fewer than three tokens throws on the index.
                        var columnNames = columns.Split(' ');
                        var firstColumns = ColumnRelations(this, columnNames[2]);
                        var lastColumns = ColumnRelations(rightTable, columnNames[0]);

                        // This table is the left side of the relation and the referenced table the
                        // right side. Columns that cannot be found are already left out.
                        var relation = new TrlRelation(description, this, (ITrl[])firstColumns.ToArray(typeof(ITrl)),
                                    rightTable, (ITrl[])lastColumns.ToArray(typeof(ITrl)));
                        arrayList.Add(relation);

                    }
                }
            }
            finally
            {
                Connection.Release(conn);
            }

            return (TrlRelation[])arrayList.ToArray(typeof(TrlRelation));
        }

        /// <summary>
        /// Reads this table's own foreign keys from ForeignKeysTab and turns each row into a
        /// relation. The primary table is placed on the left and this table on the right. The
        /// acquired connection is released in finally.
        /// </summary>
        public TrlRelation[] GetReferedBy()
        {
            var arrayList = new ArrayList();

            var conn = (SAConnection)Connection.Db(ConnectionType.Default);
            try
            {
                SybaseShowTrl showTrl;
                
                showTrl = (SybaseShowTrl)ForeignKeysTab.CreateTrl(this, Connection);

                FastTable ft = showTrl.FastTable;

                foreach (FastRow dr in ft.Rows)
                {
                    string tableName = "";
                    string owner = "";
                    string schema = "";
                    // The primary table is always built in this table's schema; only its name and
                    // creator come from the row.
                    schema = Parser.Schema;
                    tableName = dr["primary_tname"].ToString();
                    owner = dr["primary_creator"].ToString();

                    var leftTable = new TableTrl(schema, tableName, owner, null, Connection);

                    // This table's columns come from foreign_column and the primary table's
                    // columns from primary_column.
                    var leftColumns = ColumnRelations(this, dr["foreign_column"].ToString());
                    var rightColumns = ColumnRelations(leftTable, dr["primary_column"].ToString());

                    // The row's role becomes the relation description. The argument order puts the
                    // primary table and its columns first, then this table and its foreign-key
                    // columns.
                    var relation = new TrlRelation(dr["role"].ToString(), leftTable, (ITrl[])rightColumns.ToArray(typeof(ITrl)), this, (ITrl[])leftColumns.ToArray(typeof(ITrl)));
                    arrayList.Add(relation);
                }
            }
            finally
            {
                Connection.Release(conn);
            }
            
            return (TrlRelation[])arrayList.ToArray(typeof(TrlRelation));
        }


        /// <summary>
        /// Splits on single spaces and keeps the found columns in order. Unknown names, including
        /// empty tokens from doubled spaces, are skipped without error. Every lookup rebuilds the
        /// table's column list.
        /// </summary>
        private static ArrayList ColumnRelations(TableTrl tableTrl, string columns)
        {
            var arrayList = new ArrayList();
            var columnNames = columns.Split(' ');
            
            foreach (var columnName in columnNames)
            {
                ColumnTrl columnTrl = tableTrl.GetColumnByName(columnName);
                if (columnTrl != null)
                {
                    arrayList.Add(columnTrl);
                }
            }
            return arrayList;
        }

        #endregion

        /// <summary>
        /// Builds a full create table script: a header with Extra[0] as the qualifier, one line per
        /// column, an optional dbspace clause, and then the foreign-key, check, primary-key and
        /// unique alter statements.
        /// </summary>
        protected override string GetTrlSource()
        {
            var sourceSqlBuilder = new StringBuilder();

            sourceSqlBuilder.Append(string.Format("create table {0}.", Parser.Extra[0]));
            var scheme = ((SAScheme)Connection.Scheme);
            // The table name is quoted only when the scheme reports that it needs quoting; column
            // names always go through GetQuotedObjectName.
            if (scheme.NeedsQuoteInSql(Connection, Name))
                sourceSqlBuilder.Append(scheme.Quote(Connection, Name, true));
            else
                sourceSqlBuilder.Append(Name);
            sourceSqlBuilder.AppendLine(" (");
            TrlCollection columns = GetColumnTrls();
            var primaryKeyCols = new TrlCollection();

            // i counts columns from 1, so a comma follows every column but the last. With three
            // columns, 3>1 and 3>2 add commas, but 3>3 does not.
            int i = 1;
            foreach (ColumnTrl column in columns)
            {
                sourceSqlBuilder.Append("  ");
                sourceSqlBuilder.Append(scheme.GetQuotedObjectName(Connection,column.Name));
                sourceSqlBuilder.Append(" ");
                // The three unsigned short names are spelled out. The listed types and
                // user-defined types keep their raw name, and every other type uses Datatype.
                if (column.RawDatatype.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase))
                {
                    sourceSqlBuilder.Append("unsigned bigint");
                }
                else if (column.RawDatatype.Equals("uint", StringComparison.InvariantCultureIgnoreCase))
                {
                    sourceSqlBuilder.Append("unsigned int");
                }
                else if (column.RawDatatype.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase))
                {
                    sourceSqlBuilder.Append("unsigned smallint");
                }
                else if ((column.RawDatatype.Equals("longsysname", StringComparison.InvariantCultureIgnoreCase)) || (column.RawDatatype.Equals("sysname", StringComparison.InvariantCultureIgnoreCase)))
                {
                    sourceSqlBuilder.Append(column.RawDatatype);
                }
                else if ((column.RawDatatype.Equals("datetime", StringComparison.InvariantCultureIgnoreCase)) || (column.RawDatatype.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase)))
                {
                    sourceSqlBuilder.Append(column.RawDatatype);
                }
                else if ((column.RawDatatype.Equals("BLOB", StringComparison.InvariantCultureIgnoreCase)) || (column.RawDatatype.Equals("CLOB", StringComparison.InvariantCultureIgnoreCase)))
                {
                    sourceSqlBuilder.Append(column.RawDatatype);
                }
                else if (column.IsUserDefindedtype)
                {
                    sourceSqlBuilder.Append(column.RawDatatype);
                }
                else
                {
                    sourceSqlBuilder.Append(column.Datatype);
                }

                // Within a column line the clauses are always appended as default, identity,
                // nullability, then any check text.
                if (column.DefaultValueForGetScript != null)
                {
                    sourceSqlBuilder.Append(string.Format(" DEFAULT {0} ", column.DefaultValueForGetScript));
                }
                if (column.Identity)
                {
                    sourceSqlBuilder.Append(" identity ");
                }
                sourceSqlBuilder.Append(column.AllowNulls ? " null" : " not null");
                if (column.PrimaryKey)
                {
                    primaryKeyCols.Add(column);
                }
                if (!String.IsNullOrEmpty(column.Check))
                {
                    sourceSqlBuilder.Append(" " + column.Check);
                }
                if (columns.Count > i++)
                {
                    sourceSqlBuilder.AppendLine(",");
                }
            }
            sourceSqlBuilder.AppendLine("");
            sourceSqlBuilder.Append(")");
            // The first returned row's dbspace_name is written in double quotes. An empty result
            // just ends the line.
            var dbSpaceTrl=TableDBSpaceTab.CreateTrl(this, Connection);
            var ft = ((BaseSqlTrl)dbSpaceTrl).FastTable;
            if (ft.Rows.Count > 0)
            {
                sourceSqlBuilder.AppendLine(string.Format(" in \"{0}\"",ft.Rows[0]["dbspace_name"]));
            }
            else
            {
                sourceSqlBuilder.AppendLine();
            }

            // Constraints come after the create statement, in this order: foreign keys, checks,
            // primary key, unique.
            sourceSqlBuilder.Append(GetForeignKeyScript());
            sourceSqlBuilder.Append(GetCheckConstraintScript());
            sourceSqlBuilder.Append(GetPrimaryKeyScript());
            sourceSqlBuilder.Append(GetUniqueConstraintScript());
            
            return sourceSqlBuilder.ToString();
        }

        #region [ GetForeignKeyScript ]

        /// <summary>
        /// Emits one alter statement per foreign-key row, each preceded by the connection's batch
        /// terminator line.
        /// </summary>
        private string GetForeignKeyScript()
        {
            var builder = new StringBuilder();

            var foreignKey = (SybaseShowTrl)ForeignKeysTab.CreateTrl(this, Connection);

            for (int i = 0; i < foreignKey.FastTable.Rows.Count; i++)
            {
                builder.AppendLine(Connection.BatchTerminator);
                builder.AppendLine(string.Format("alter table {0}", TrlScheme.ObjectName(this)));
                var roleName = QuotedUtil.Quote(Connection, foreignKey.FastTable.Rows[i]["role"].ToString(), true);// relationship_name
                
                const string IsString = " IS ";
                // The columns field holds comma-separated pairs, each split on " IS ": part 0 is
                // read as the local column and part 1 as the referenced one. A pair without " IS "
                // throws at index 1. Each name is quoted on its own.
                var columnPairs = foreignKey.FastTable.Rows[i]["columns"].ToString().Split(',').Select(p => p.Split(new string[] { IsString }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
                var refColumns = string.Join(",", columnPairs.Select(p => QuotedUtil.Quote(Connection, p[0].Trim(), true)));
                var primaryTableName = QuotedUtil.Quote(Connection, foreignKey.FastTable.Rows[i]["primary_tname"].ToString(), true); // remote_table_name
                var primaryColumn = string.Join(",", columnPairs.Select(p => QuotedUtil.Quote(Connection, p[1].Trim(), true)));
                // The owner and the table name are quoted separately before being joined with a
                // dot.
                var primaryTableOwner = QuotedUtil.Quote(Connection, foreignKey.FastTable.Rows[i]["primary_creator"].ToString(), true); // remote_table_owner

                // For columns "a IS x,b IS y" this yields "constraint r foreign key (a,b)
                // references o.t(x,y)".
                var dropForeignKeyScript = $"constraint {roleName} foreign key ({refColumns}) references {primaryTableOwner}.{primaryTableName}({primaryColumn}) ";
                builder.AppendLine($"add {dropForeignKeyScript}");
            }

            return builder.ToString();

        }
        #endregion

        #region [ GetCheckConstraintScript ]

        /// <summary>
        /// Emits one alter statement per check-constraint row. The constraint name is quoted, but
        /// check_defn is inserted as read.
        /// </summary>
        private string GetCheckConstraintScript()
        {
            var builder = new StringBuilder();

            var foreignKey = (SybaseShowTrl)CheckConstraintsTab.CreateTrl(this, Connection);

            for (int i = 0; i < foreignKey.FastTable.Rows.Count; i++)
            {
                builder.AppendLine(Connection.BatchTerminator);
                builder.AppendLine(string.Format("alter table {0}", TrlScheme.ObjectName(this)));
                var constraintName = QuotedUtil.Quote(Connection, foreignKey.FastTable.Rows[i]["constraint_name"].ToString(), true);
                var checkDefn = foreignKey.FastTable.Rows[i]["check_defn"];

                var dropCheckConstraintScript = $"constraint {constraintName} {checkDefn}";
                builder.AppendLine($"add {dropCheckConstraintScript}");
            }

            return builder.ToString();
        }

        #endregion

        #region [ GetPrimaryKeyScript ]

        /// <summary>
        /// Builds a single alter statement for all primary-key rows and returns an empty string
        /// when there are none.
        /// </summary>
        private string GetPrimaryKeyScript()
        {
            var builder = new StringBuilder();
            var primaryKeys = (SybaseShowTrl) PrimaryKeysTab.CreateTrl(this, Connection);

            if (primaryKeys.FastTable.Rows.Count > 0)
            {
                builder.AppendLine(Connection.BatchTerminator);
                builder.AppendLine(string.Format("alter table {0}", TrlScheme.ObjectName(this)));
            }

            string columns = string.Empty;
            int nn = 0;
            // nn advances in step with i, so a comma follows every column except the last: rows c1
            // and c2 give "c1,c2".
            for (int i = 0; i < primaryKeys.FastTable.Rows.Count; i++)
            {
                var columnName = primaryKeys.FastTable.Rows[i]["column_name"].ToString();
                columns += QuotedUtil.Quote(Connection, columnName, true);
                if (nn < primaryKeys.FastTable.Rows.Count - 1)
                {
                    columns += ",";
                }
                ++nn;
            }

            if (primaryKeys.FastTable.Rows.Count > 0)
            {
                // The constraint name is taken from the first row only.
                var constraintName = primaryKeys.FastTable.Rows[0]["constraint_name"].ToString();
                var constraint = $"constraint {QuotedUtil.Quote(Connection, constraintName, true)} primary key({columns})";
                builder.AppendLine($"add {constraint}");
            }
            return builder.ToString();
        }

        #endregion

        #region [ GetUniqueConstraintScript ]
        private string GetUniqueConstraintScript()
        {
            var builder = new StringBuilder();
            var uniqueConstraint = (SybaseShowTrl)UniqueConstraintsTab.CreateTrl(this, Connection);

            // Rows are grouped by constraint name in order of first appearance, and each unique
            // constraint gets its own alter statement.
            var constraintNames = new List<string>();
            // Maps each constraint name to its comma-joined quoted columns, while constraintNames
            // keeps the output order.
            var constraintColumns = new Dictionary<string, string>();
            for (int i = 0; i < uniqueConstraint.FastTable.Rows.Count; i++)
            {
                var constraintName = uniqueConstraint.FastTable.Rows[i]["constraint_name"].ToString();
                var columnName = uniqueConstraint.FastTable.Rows[i]["column_name"].ToString();
                var quotedColumn = QuotedUtil.Quote(Connection, columnName, true);
                if (!constraintColumns.ContainsKey(constraintName))
                {
                    constraintNames.Add(constraintName);
                    constraintColumns[constraintName] = quotedColumn;
                }
                else
                {
                    // For rows (u1,a), (u2,c), (u1,b), this gives u1 -> "a,b" and u2 -> "c", so
                    // u1's statement is emitted before u2's.
                    constraintColumns[constraintName] += "," + quotedColumn;
                }
            }

            foreach (var constraintName in constraintNames)
            {
                builder.AppendLine(Connection.BatchTerminator);
                builder.AppendLine(string.Format("alter table {0}", TrlScheme.ObjectName(this)));
                var constraint = $"constraint {QuotedUtil.Quote(Connection, constraintName, true)} unique({constraintColumns[constraintName]})";
                builder.AppendLine($"add {constraint}");
            }
            return builder.ToString();
        }
        #endregion

        #region [ RENAME ]

        public string GetRenameSQL(string newName)
        {
            // The builder runs batched and selects the schema with Use before the rename
            // statement.
            var builder = new AseSqlBuilder(Connection) { Batch = true };
            builder.Use(Parser.Schema).RenameObject(Name, newName);
            return builder.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        {
            // The renamed trl keeps the schema and the owner read from SybaseTrlParser, and
            // carries no table data.
            return new TableTrl(Parser.Schema, newName, ((SybaseTrlParser)Parser).Owner, null, Connection);
        }

        #endregion

        public string Comment
        {
            // Returns the same Extra[0] value that GetTrlSource uses as the create-table
            // qualifier.
            get { return Parser.Extra[0]; }
        }
  
        /// <summary>
        /// Both spellings of this check return true.
        /// </summary>
        public bool ISSupportScheduleJob()
        {
            return true;
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        } 
        public object Clone()
        {
            // Extra[0] is passed in the owner position of the constructor. The tableData reference
            // is shared with the clone, not copied.
            return new TableTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), tableData, Connection);
        }

        /// <summary>
        /// A new dependency trl is created on each read, so GetDependUses queries through a fresh
        /// instance every time.
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.Table, DependencyType.DependUses);
            }
        }

        /// <summary>
        /// Same pattern as DependUsesTrl, but asking for the objects that use this table.
        /// </summary>
        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.Table, DependencyType.DependUsedBy);
            }
        }


        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

    }
}
