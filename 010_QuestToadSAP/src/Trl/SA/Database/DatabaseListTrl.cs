/*
 * Lists databases for IQ and SQL Anywhere connections, where the registered query returns only the
 * current database with a fixed owner of 'dbo'. Init puts that query on the shared
 * CommonSql.ListDatabases and aliases its columns with the same constants CreateTrl reads, so the
 * query and the reader stay in step. Each row becomes a DatabaseTrl with no data object, and
 * EncapsulateData wraps loaded data in a DBObjectLiveCache.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Database
{
    public sealed class DatabaseListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Used both as SQL column aliases and as row lookup keys.
        /// </summary>
        const string _columnDBName = "databaseName";
        const string _columnOwner = "owner";

        public DatabaseListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(DatabaseListTrl), null, null, null, null, conn), conn)
        {
            Sql = CommonSql.ListDatabases;
        }

        #region BaseTrl implementation

        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string owner = string.Empty;

            // Null columns become empty strings.
            if (row[_columnDBName] != null)
            {
                name = row[_columnDBName].ToString();
            }
            if (row[_columnOwner] != null)
            {
                owner = row[_columnOwner].ToString();
            }
            return new DatabaseTrl(Connection, name, null, owner);
        }

        #endregion

        public static void Init()
        {
            // Produces "select db_name() as databaseName, 'dbo' as owner", so one row is returned
            // for the connected database.
            CommonSql.ListDatabases.Add(string.Format("select db_name() as {0}, 'dbo' as {1}", _columnDBName, _columnOwner), "SQLAnywhere", "9.0.0");
            CommonSql.ListDatabases.Add(string.Format("select db_name() as {0}, 'dbo' as {1}", _columnDBName, _columnOwner), "IQ", "12.7.0");
        }

        #region ITrlImages members

        public bool InSchema { get { return false; } }

        public string ParentDescription { get { return null; } }

        public string SubFolder { get { return null; } }

        public int ImageIndex { get { return (int)DBObjectNodeType.DatabaseDrive; } }

        public int SelectedImageIndex { get { return ImageIndex; } }

        public int StateImageIndex { get { return -1; } }

        #endregion

        #region BaseTrl overrides

        public override string Description { get { return Global.GetString("List of Databases"); } }

        public override string Name { get { return Global.GetString("Databases"); } }

        #endregion

        #region BaseSqlTrl overrides

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region ITrlExtraColumnsAvailable members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Key "1" is the owner column's position in Init's query, after databaseName at 0.
                return new List<TrlExtraColumn>
                           {
                               new SimpleExtraColumn(Global.GetString("Owner"), "1", true)
                           };
            }
        }

        #endregion
    }
}
