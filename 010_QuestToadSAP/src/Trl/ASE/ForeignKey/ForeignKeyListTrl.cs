/*
 * Builds the tree node that lists every foreign key in one ASE database and turns each result row
 * into a ForeignKeyTrl for the same database and connection. Init must run before any query is
 * made, because it registers the SQL text for ASE 11.0.0 on five static Sql objects, and the
 * constructor selects the database-wide one. Four of those texts are built from one shared select
 * over sysconstraints, sysreferences and sysobjects, with different filters added before a common
 * sort order. The fifth reads the older syskeys catalog instead. Rows are wrapped in a
 * DBObjectLiveCache before use, and the extra column list points at result columns by their index.
 */
#region

using System.Text;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.SAP.Trl.Base;

#endregion

namespace Quest.Toad.SAP.Trl.ASE.ForeignKey
{
    public sealed class ForeignKeyListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Database name given to every ForeignKeyTrl built from a row, so each child belongs to
        /// the same database as this list.
        /// </summary>
        private readonly string _database;

        public ForeignKeyListTrl(string database, IConnection conn)
          : base(TrlStrings.CreateNewStringTrl(typeof(ForeignKeyListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            // The list node always runs the database-wide query; the other Sql objects are used
            // elsewhere for single keys or for one table.
            Sql = ListForeignKeysForDatabase;
        }
        public static readonly Sql ListReferenceToForeignKeys = new Sql(typeof(ForeignKeyListTrl), "ListReferenceToForeignKeys", "List Foreign Keys for a table");
        public static readonly Sql ListReferenceFromForeignKeys = new Sql(typeof(ForeignKeyListTrl), "ListReferenceFromForeignKeys", "List Foreign Keys for a table");
        public static readonly Sql AltListForeignKeys = new Sql(typeof(ForeignKeyListTrl), "AltForeignKeys", "List Foreign Keys for a table from syskeys");
        public static readonly Sql ListForeignKeysForDatabase = new Sql(typeof(ForeignKeyListTrl), "ForeignKeysForDatabase", "List Foreign Keys for a database");
        public static readonly Sql ListForeignKey = new Sql(typeof(ForeignKeyListTrl), "ForeignKey", "Grab a foreign key");



        /// <summary>
        /// Turns one result row into a ForeignKeyTrl, using an empty string wherever a column is
        /// null. With the database-wide query from Init, column 0 is the constraint name, column 1
        /// the referencing table and column 3 the referencing owner; columns 1 and 3 are read into
        /// owner and table here and passed in that order.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string owner = string.Empty;
            string table = string.Empty;

            if (row[0] != null)
            {
                name = row[0].ToString();
            }

            if (row[1] != null)
            {
                owner = row[1].ToString();
            }

            if (row[3] != null)
            {
                table = row[3].ToString();
            }

            // The fifth argument is null, so the child gets no extra data object.
            ForeignKeyTrl trl = new ForeignKeyTrl(_database, name, table, owner, null, Connection);
            return trl;

        }

        /// <summary>
        /// Registers the SQL text for all five Sql objects under the "ASE" provider and version
        /// 11.0.0, and has to run before any of them is executed.
        /// </summary>
        public static void Init()
        {
            StringBuilder sb = new StringBuilder();
            // The shared select ends with "where (1=1)" so that every variant can add its filter
            // starting with "and", and the database-wide list can add nothing. The column order
            // matters: CreateTrl reads columns 0, 1 and 3, and ExtraColumnsAvailable points at
            // columns 1 and 2. Each side of the key is built by joining up to 16 column names with
            // spaces and trimming the end. The referenced table, its columns and its database are
            // looked up through sr.pmrydbid, so keys that point into another database resolve
            // there.
            sb.AppendLine(@"select 
                      object_name(sc.constrid) name, 
                      object_name(sr.tableid) referencing_table, so.crdate as CreationDate, 
                      user_name(so.uid) referencing_owner, 
                      isnull(sr.frgndbname, db_name()) referencing_database, 
                      sr.tableid referencing_tableid,
                      rtrim( 
                      col_name(sr.tableid, fokey1) + ' ' +  
                      col_name(sr.tableid, fokey2) + ' ' + 
                      col_name(sr.tableid, fokey3) + ' ' + 
                      col_name(sr.tableid, fokey4) + ' ' + 
                      col_name(sr.tableid, fokey5) + ' ' + 
                      col_name(sr.tableid, fokey6) + ' ' + 
                      col_name(sr.tableid, fokey7) + ' ' + 
                      col_name(sr.tableid, fokey8) + ' ' + 
                      col_name(sr.tableid, fokey9) + ' ' + 
                      col_name(sr.tableid, fokey10) + ' ' + 
                      col_name(sr.tableid, fokey11) + ' ' + 
                      col_name(sr.tableid, fokey12) + ' ' + 
                      col_name(sr.tableid, fokey13) + ' ' + 
                      col_name(sr.tableid, fokey14) + ' ' + 
                      col_name(sr.tableid, fokey15) + ' ' + 
                      col_name(sr.tableid, fokey16)) referencing_columns, 
                      object_name(sr.reftabid, sr.pmrydbid) referenced_table, 
                      isnull(user_name(so2.uid),user_name(so.uid)) referenced_owner, 
                      coalesce(sr.pmrydbname, db_name(sr.pmrydbid), db_name()) referenced_database, 
                      rtrim( 
                      col_name(sr.reftabid, refkey1, sr.pmrydbid) + ' ' +  
                      col_name(sr.reftabid, refkey2, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey3, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey4, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey5, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey6, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey7, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey8, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey9, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey10, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey11, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey12, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey13, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey14, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey15, sr.pmrydbid) + ' ' + 
                      col_name(sr.reftabid, refkey16, sr.pmrydbid)) referenced_columns, 
                      sr.reftabid referenced_tableid,
                      sr.keycnt number_of_columns 
                      from sysconstraints sc 
                      join sysreferences sr on sc.constrid = sr.constrid 
                      join sysobjects so on  sc.constrid = sr.constrid and sr.tableid = so.id 
                      join sysusers su on  so.uid = su.uid 
                      left join sysobjects so2 on sr.reftabid  = so2.id where (1=1) ");

            StringBuilder sb2 = new StringBuilder();
            // The order clause is kept apart from the select so that each filtered variant can put
            // its condition between the two.
            sb2.AppendLine(" order by object_name(sc.constrid) asc");

            // Without a filter this lists every foreign key in the current database, sorted by
            // constraint name.
            ListForeignKeysForDatabase.Add(sb.ToString()+sb2.ToString(),"ASE","11.0.0");
            // Filters by constraint name. The placeholder is written as {{StringQuote(?)}} and is
            // added to the where clause before the shared order by.
            ListForeignKey.Add(sb + "and object_name(sc.constrid) = {{StringQuote(?)}}" + sb2,"ASE","11.0.0");
            // Finds keys declared on a given table, with two placeholders in order: the table
            // name, then the owner name, which is matched through user_id on the referencing
            // table's sysobjects row.
            ListReferenceToForeignKeys.Add(sb + "and object_name(sr.tableid) = {{StringQuote(?)}} and so.uid = user_id({{StringQuote(?)}})" + sb2, "ASE", "11.0.0");
            // Finds keys that point at a given table. The name is resolved in the referenced
            // database, and the owner is matched on the left-joined so2 row for the referenced
            // table.
            ListReferenceFromForeignKeys.Add(sb + "and object_name(sr.reftabid, sr.pmrydbid) = {{StringQuote(?)}} and so2.uid = user_id({{StringQuote(?)}})" + sb2, "ASE", "11.0.0");

            var sb3 = new StringBuilder();
            // Alternative listing from syskeys with type 2, filtered by one table name. It gives
            // up to 8 key columns for each side, along with the owner of each table, which it
            // looks up through sysobjects subqueries.
            sb3.Append(@"select db_name() databaseName,
       object_name(sk.id) tableName,
       user_name((select so.uid from sysobjects so where so.id = sk.id)) userName,
       object_name(sk.depid) depTableName,
       user_name((select uid from sysobjects where id = sk.depid)) depUserName,
       rtrim(col_name(sk.id, key1) + ' ' +
       col_name(sk.id, key2) + ' ' +
       col_name(sk.id, key3) + ' ' +
       col_name(sk.id, key4) + ' ' +
       col_name(sk.id, key5) + ' ' +
       col_name(sk.id, key6) + ' ' +
       col_name(sk.id, key7) + ' ' +
       col_name(sk.id, key8) + ' ') columns,
       rtrim(col_name(sk.depid, depkey1) + ' ' +
       col_name(sk.depid, depkey2) + ' ' +
       col_name(sk.depid, depkey3) + ' ' +
       col_name(sk.depid, depkey4) + ' ' +
       col_name(sk.depid, depkey5) + ' ' +
       col_name(sk.depid, depkey6) + ' ' +
       col_name(sk.depid, depkey7) + ' ' +
       col_name(sk.depid, depkey8) + ' ') depcolumns
       from syskeys sk
       where sk.type = 2 and object_name(id) = {{StringQuote(?)}}
       order by object_name(id) asc");

            // Adding an empty string turns the StringBuilder into the string that Add takes.
            AltListForeignKeys.Add(sb3+"", "ASE","11.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return 490; }
        }

        public int SelectedImageIndex
        {
            // Uses the same image when the node is selected.
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrl Members

        public override string Description
        {
            get { return Global.GetString("List of Foreign Keys"); }
        }

        public override string Name
        {
            get { return Global.GetString("Foreign Keys"); }
        }

        #endregion

        public bool InSchema { get { return true; } }
        public string ParentDescription { get { return null; } }
        public string SubFolder { get { return null; } }

        #region Overrides of FastSqlTrl

        /// <summary>
        /// Each fetched result is wrapped in a DBObjectLiveCache that belongs to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region ITrlExtraColumnsAvailable Members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // The second argument is the index of the result column as a string. With the
                // database-wide query, "1" is referencing_table and "2" is CreationDate, and only
                // the table column starts out visible.
                List<TrlExtraColumn> extraColumns = new List<TrlExtraColumn> {
                              new SimpleExtraColumn(Global.GetString("Table"), "1", true),
                              new SimpleExtraColumn(Global.GetString("CreationDate"), "2", false),
                            };

                return extraColumns;
            }
        }
        #endregion

    }


}
