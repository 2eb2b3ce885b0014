/*
 * Lists foreign keys from the SYS.SYSFOREIGNKEYS view of SQL Anywhere or IQ. Init builds one query
 * filtered to a table and owner, then derives an unfiltered database-wide copy by cutting off its
 * WHERE clause; both are registered for IQ and SQL Anywhere. The constructor selects the
 * database-wide query, and CreateTrl maps each row by column position to a ForeignKeyTrl.
 */
using System.Collections.Generic;
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.ForeignKey
{
    public sealed class ForeignKeyListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Kept so each ForeignKeyTrl is created for the same database the list was built with.
        /// </summary>
        private readonly string _database;

        /// <summary>
        /// Per-table query, taking the table name then the owner in placeholder order.
        /// </summary>
        public static readonly Sql ListForeignKeys = new Sql(typeof (ForeignKeyListTrl),
                                                             "ForeignKeys",
                                                             "List Foreign Keys for a table");

        public static readonly Sql ListForeignKeysForDatabase = new Sql(typeof (ForeignKeyListTrl),
                                                                        "ForeignKeysForDatabase",
                                                                        "List Foreign Keys for a database");

        /// <summary>
        /// Grab's a foreign key from a list.
        /// </summary>
        public static readonly Sql ListForeignKey = new Sql(typeof (ForeignKeyListTrl),
                                                            "ForeignKey",
                                                            "Grab a foreign key");

        public ForeignKeyListTrl(string database, IConnection conn) : base(
            TrlStrings.CreateNewStringTrl(typeof (ForeignKeyListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            // The database-wide query has no placeholders, so this list runs without parameters.
            Sql = ListForeignKeysForDatabase;
        }

        /// <summary>
        /// Columns are read by position, following the select list in Init: 0 is role, 1 is
        /// foreign_creator and 2 is foreign_tname.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            var role = string.Empty;
            var foreignName = string.Empty;
            var primaryName = string.Empty;

            if (row[0] != null)
            {
                role = row[0].ToString();
            }
            if (row[1] != null)
            {
                foreignName = row[1].ToString();
            }
            if (row[2] != null)
            {
                primaryName = row[2].ToString();
            }

            // Column 2 is passed in the owner position and column 1 in the table name position of
            // the ForeignKeyTrl constructor.
            return new ForeignKeyTrl(_database, role, primaryName, foreignName, null, Connection);
        }

        public static void Init()
        {
            // IQ: http://infocenter.sybase.com/help/index.jsp?topic=/com.sybase.infocenter.dc35034.1510/doc/html/haq1425508834724.html

            // SQA: http://infocenter.sybase.com/help/index.jsp?topic=/com.sybase.infocenter.dc36272.1501/doc/html/nyl1211015119251.html

            var sql = new StringBuilder();

            // The columns text holds the foreign and primary columns separated by IS;
            // foreign_column takes the text before the first IS and primary_column the text from
            // two characters after it onward, just past the S.
            sql.Append("select \r\n" +
                           "                    role ,\r\n" +
                           "                    foreign_creator ,\r\n" +
                           "                    foreign_tname,\r\n" +
                           "                    substring([columns],0,charindex('IS',[columns])-1) as foreign_column,\r\n" +
                           "                    primary_creator,\r\n" +
                           "                    primary_tname,\r\n" +
                           "                    substring([columns],charindex('IS',[columns])+2) as primary_column,\r\n" +
                           "                    [columns]\r\n" +
                           "                    from sys.sysforeignkeys where foreign_tname = {{StringQuote(?)}} and foreign_creator = {{StringQuote(?)}}");


            // The per-table and database-wide queries are registered here, with the same text for IQ
            // and SQL Anywhere.
            ListForeignKeys.Add(sql.ToString(), "IQ", "12.7.0");

            ListForeignKeys.Add(sql.ToString(), "SQLAnywhere", "9.0.0");

            // Cuts the text at ' where foreign_tname', leaving the select list and FROM; if that
            // exact text is not found in the query, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            var databaseSql = sql.ToString().Substring(0, sql.ToString().IndexOf(" where foreign_tname"));
            ListForeignKeysForDatabase.Add(databaseSql, "IQ", "12.7.0");
            ListForeignKeysForDatabase.Add(databaseSql, "SQLAnywhere", "9.0.0");
        }

        public int ImageIndex
        {
            get { return (int) ImageEnum.ForeignKey; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public override string Description
        {
            get { return Global.GetString("List of Foreign Keys"); }
        }

        public override string Name
        {
            get { return Global.GetString("Foreign Keys"); }
        }

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Offers one extra column, labelled Table, bound to result column 1.
                return new List<TrlExtraColumn>
                               {
                                   new SimpleExtraColumn(Global.GetString("Table"), "1", true)
                               };
            }
        }
    }
}
