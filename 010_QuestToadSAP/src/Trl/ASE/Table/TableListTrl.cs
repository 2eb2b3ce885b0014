/*
 * Lists the user tables (sysobjects rows of type 'U' joined to sysusers) of one ASE database as
 * tree nodes. A constructor picks the query: CommonSql.ListTables for all owners, SqlListWithoutPK
 * with the owner as its one parameter, or any query and parameters handed in. Each result row is
 * turned by CreateTrl into a TableTrl whose TableData holds the table's id, name and owner. Init
 * must run before these queries are used, because it registers their text for ASE from version
 * 11.0.0.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAP.Trl.ASE.Table
{
    /// <summary>
    /// The user tables of an ASE database (all of them, or those of one owner), one TableTrl per
    /// row with its id and owner in TableData.
    /// </summary>
    public sealed class TableListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlHasColumnList, ITrlExtraColumnsAvailable, ITrlListSource
    {
        /// <summary>
        /// Passed to every TableTrl this list creates, so the child nodes belong to the same
        /// database.
        /// </summary>
        private readonly string _database;

        /// <summary>The tables of one owner; the owner is the parameter.</summary>
        public static readonly Sql SqlListWithoutPK = new Sql(typeof(TableListTrl), "SqlListWithoutPK", "List the tables of an owner");

        /// <summary>The segments a table's data and indexes are on; the parameter is owner.table.</summary>
        public static readonly Sql TableSegmentInformation = new Sql(typeof(TableListTrl), "TableSegmentInformation", "Segments of a table");

        /// <summary>
        /// Starts as the all-owners query with no parameters; the other constructors chain here and
        /// then replace Sql.
        /// </summary>
        public TableListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(TableListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = CommonSql.ListTables;
        }

        /// <summary>
        /// The owner fills the single ? placeholder of SqlListWithoutPK.
        /// </summary>
        public TableListTrl(string database, string owner, IConnection conn) : this(database, SqlListWithoutPK, new object[] { owner }, conn)
        {
        }

        /// <summary>
        /// this(database, conn) runs first and sets ListTables, so the Sql assigned here is the one
        /// that stays.
        /// </summary>
        public TableListTrl(string database, Sql sql, object[] parameters, IConnection conn) : this(database, conn)
        {
            Sql = sql;
            Parameters = parameters;
        }

        /// <summary>
        /// Null name or owner columns become empty strings, so the child node never gets a null
        /// name.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string rowname = string.Empty;
            string owner = string.Empty;

            if (row["name"] != null)
                rowname = row["name"].ToString();

            if (row["tableOwner"] != null)
                owner = row["tableOwner"].ToString();

            int id = 0;
            // TryParse leaves id at 0 when the text is not an integer.
            int.TryParse(row["id"].ToString(), out id);
            var dataobj = new TableData
            {
                TableID = id,
                TableName = rowname,
                Owner = owner
            };
            return new TableTrl(_database, rowname, owner, dataobj, Connection);
        }

        public static void Init()
        {
            // The shared SELECT names the owner column tableOwner, which CreateTrl reads by that
            // name.
            const string select = "select so.name, su.name as tableOwner, so.crdate as CreationDate, so.type, so.id\r\n" +
                                  "FROM sysobjects so, sysusers su\r\n" +
                                  "WHERE so.uid = su.uid and so.type = 'U'";
            // The all-owners text appends only the ORDER BY; the owner text below inserts its
            // filter before the ORDER BY so the clauses stay in order.
            CommonSql.ListTables.Add(select + "\r\norder by so.name asc", "ASE", "11.0.0");
            SqlListWithoutPK.Add(select + " and su.name = ?\r\norder by so.name asc", "ASE", "11.0.0");

            var segments = new StringBuilder();
            segments.Append("select distinct s.name from sysindexes i, syssegments s\r\n");
            // object_id(?) takes the owner.table name. distinct collapses the rows of several
            // indexes that sit on the same segment, e.g. two indexes on one segment give that
            // segment's name once.
            segments.Append("where i.id = object_id(?) and i.segment = s.segment\r\n");
            segments.Append("order by s.name");
            TableSegmentInformation.Add(segments.ToString(), "ASE", "11.0.0");
        }

        #region base class overrides

        public int ImageIndex
        {
            get { return 111; }
        }

        public int SelectedImageIndex
        {
            get { return 111; }
        }

        /// <summary>
        /// -1 means the node shows no state image.
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        public override string Description
        {
            get { return Global.GetString("List of Tables"); }
        }

        public override string Name
        {
            get { return Global.GetString("Tables"); }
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
        #endregion

        /// <summary>
        /// Wraps the loaded data in a DBObjectLiveCache bound to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #region ITrlHasColumnList Members

        public bool HasColumnList
        {
            get { return true; }
        }

        #endregion

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// A new list is built on every get, so callers may change it without affecting later
        /// calls.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                return new List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString("Owner"), "1", true),
                    new SimpleExtraColumn(Global.GetString("CreationDate"), "2", false)
                };
            }
        }

        #endregion

        #region ITrlListSource Members

        public bool Sources
        {
            get { return true; }
        }

        /// <summary>
        /// Reuses the localized Name, so the caption reads Tables.
        /// </summary>
        public string Caption
        {
            get { return Name; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }
        #endregion
    }
}
