/*
 * Lists the materialized views of one database. Init registers the ASE query text in
 * CommonSql.ListMaterializedListViews, and the constructor selects that Sql, so Init must run
 * before any list is loaded. The base class runs the query and calls CreateTrl for each row, and
 * each row becomes a MaterializedViewTrl that carries a MaterializedViewData. The loaded data is
 * wrapped in a DBObjectLiveCache, and the remaining members give fixed image indexes, names and
 * the extra Owner and CreationDate columns.
 */
using System.Collections.Generic;
using System.Text;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.MaterializedView
{
    using Quest.Toad.SAP.Trl.Base;
    using Quest.Toad.Db;
    using Quest.Toad.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Cache;
    public sealed class MaterializedViewListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlHasColumnList, ITrlExtraColumnsAvailable, ITrlListSource
    {
        /// <summary>
        /// Database name handed on to every child MaterializedViewTrl.
        /// </summary>
        private readonly string _database;

        public MaterializedViewListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(MaterializedViewListTrl), database, null, null, null, conn), conn)
        {
            this._database = database;
            this.Sql = CommonSql.ListMaterializedListViews;
        }

        /// <summary>
        /// Columns that are null fall back to empty strings. The id and encrypted values are
        /// parsed, so text that does not parse leaves viewId at 0 and isEncrypted at false.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string viewName = string.Empty;
            string owner = string.Empty;
            string type = string.Empty;
            bool isEncrypted = false;

            if (row["name"] != null)
            {
                viewName = row["name"].ToString();
            }
            if (row["viewOwner"] != null)
            {
                owner = row["viewOwner"].ToString();
            }
            if (row["type"] != null)
            {
                type = row["type"].ToString();
            }
            int viewId = 0;
            int.TryParse(row["id"].ToString(), out viewId);
            // bool.TryParse accepts only "true" or "false", ignoring case, so a value rendered as
            // "1" leaves isEncrypted false.
            bool.TryParse(row["encrypted"].ToString(), out isEncrypted);

            MaterializedViewData data = new MaterializedViewData() { ViewName = viewName, Owner = owner, HasEncryptedColumns = isEncrypted };
            MaterializedViewTrl trl = new MaterializedViewTrl(this._database, viewName, owner, data, this.Connection);
            // ViewID is set after construction, because the constructor takes no id.
            trl.ViewID = viewId;

            return trl;
        }

        /// <summary>
        /// The encrypted column is 1 when at least one column of the object has bit 128 of status2
        /// set, and otherwise isnull turns the empty subquery into 0. Only objects of type 'RS' are
        /// listed, joined to sysusers for the owner name and sorted by name.
        /// </summary>
        public static void Init()
        {
            StringBuilder materializedViewQuery = new StringBuilder();
            materializedViewQuery.Append(
                @"select 
                      so.name, su.name as viewOwner, so.crdate as CreationDate, so.type, so.id ,
                      convert(bit,isnull((select convert (bit, isnull(sc.status2, 0) & 128) 
                      from syscolumns sc where sc.id = so.id and convert (bit, isnull(sc.status2, 0) & 128) =1
                      group by convert (bit, isnull(sc.status2, 0) & 128)),0)
                      ) as encrypted
                      FROM sysobjects so, sysusers su
                      WHERE so.uid = su.uid and so.type = 'RS'
                      order by so.name asc");
            // Registered under the "ASE" key with the version string shown; the constructor's Sql
            // assignment depends on this entry.
            CommonSql.ListMaterializedListViews.Add(materializedViewQuery.ToString(), "ASE", "11.0.0");
        }

        #region ITrlImages Members
        /// <summary>
        /// The list folder uses image 277 for both normal and selected states, the same index
        /// MaterializedViewTrl returns, and -1 for no state image.
        /// </summary>
        public int ImageIndex
        {
            get { return 277; }
        }

        public int SelectedImageIndex
        {
            get { return 277; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }
        #endregion
        public override string Description
        {
            get { return Global.GetString("List of Materialized Views"); }
        }

        public override string Name
        {
            get { return Global.GetString("Materialized Views"); }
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
        #region ITrlHasColumnList Members
        public bool HasColumnList
        {
            get { return true; }
        }
        #endregion
        #region ITrlExtraColumnsAvailable Members
        /// <summary>
        /// A new list is built on each read. "1" and "2" are the identifiers given to the Owner and
        /// CreationDate columns.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> extra = new List<TrlExtraColumn>()
                {
                    new SimpleExtraColumn(Global.GetString("Owner"), "1", true),
                    new SimpleExtraColumn(Global.GetString("CreationDate"), "2", false)
                };

                return extra;
            }
        }
        #endregion
        #region ITrlListSource Members
        public bool Sources
        {
            get { return true; }
        }

        public string Caption
        {
            // The caption is the localized "Materialized Views" text from Name.
            get { return Name; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }
        #endregion
    }
}
