/*
 * Lists the views of one database and creates a `ViewTrl` for each row. `Init` registers the
 * catalog query under `CommonSql.ListViews`, the constructor selects it, and the base SQL node
 * runs it and calls `CreateTrl` per row. The node also reports icons, schema placement, the
 * optional Owner and CreationDate columns, and list-source captions to the browser through its
 * interfaces.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAP.Trl.ASE.View
{
    public sealed class ViewListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlHasColumnList, ITrlExtraColumnsAvailable, ITrlListSource
    {
        private readonly string _database;

        public ViewListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(ViewListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = CommonSql.ListViews;
        }

        
        /// <summary>
        /// Name, owner and type fall back to empty when null. The id and encrypted values go
        /// through `TryParse`, so unparsable text leaves `id` at 0 and the encrypted flag at false.
        /// The parsed id is stored twice, in `ViewData.ID` and in `ViewTrl.ViewID`.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string rowname = string.Empty;
            string owner = string.Empty;
            string type = string.Empty;
            bool hasEncryptedColumns = false;
            
            if (row["name"] != null)
                rowname = row["name"].ToString();

            if (row["viewOwner"] != null)
                owner = row["viewOwner"].ToString();

            if (row["type"] != null)
                type = row["type"].ToString();

            int id = 0;
            int.TryParse(row["id"].ToString(), out id);
            bool.TryParse(row["encrypted"].ToString(), out hasEncryptedColumns);
            var dataobj = new ViewData
            {
                ID = id,
                ViewName = rowname,
                Owner = owner,
                HasEncryptedColumns = hasEncryptedColumns
            };
            var viewrl = new ViewTrl(_database, rowname, owner, dataobj, Connection);
            viewrl.ViewID = id;

            return viewrl;
        }

        /// <summary>
        /// Must run before the constructor, so that `CommonSql.ListViews` holds ASE text. The query
        /// joins `sysobjects` to `sysusers` on the owner uid and keeps only objects of type `'V'`.
        /// For each view, `encrypted` is a bit computed by a subquery over the view's `syscolumns`.
        /// It is 1 when at least one column has bit 128 set in `status2`, and `isnull(..., 0)`
        /// turns "no such column" into 0. Rows are sorted by view name.
        /// </summary>
        public static void Init()
        {
            StringBuilder viewListSqlBuilder = new StringBuilder();

            viewListSqlBuilder.Append("select \r\n                      so.name, su.name as viewOwner, so.crdate as CreationDate, so.type, so.id ,\r\n                      convert(bit,isnull((select convert (bit, isnull(sc.status2, 0) & 128) \r\n                      from syscolumns sc where sc.id = so.id and convert (bit, isnull(sc.status2, 0) & 128) =1\r\n                      group by convert (bit, isnull(sc.status2, 0) & 128)),0)\r\n                      ) as encrypted\r\n                      FROM sysobjects so, sysusers su\r\n                      WHERE so.uid = su.uid and so.type = 'V'\r\n                      order by so.name asc");

            // The text is registered under the keys "ASE" and "11.0.0".
            CommonSql.ListViews.Add(viewListSqlBuilder.ToString(), "ASE", "11.0.0");
        }

        #region base class overrides

        /// <summary>
        /// The image and selected image share index 115, which `ViewTrl.ImageIndex` also returns,
        /// so list entries and view nodes show the same icon.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return 115;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return 115;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        public override string Description
        {
            get
            {
                return Global.GetString("List of Views");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Views");
            }
        }

        public bool InSchema
        {
            get
            {
                return true;
            }
        }

        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }
        #endregion

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #region ITrlHasColumnList Members

        public bool HasColumnList
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// A new list is built on every read. The two entries are labelled Owner and CreationDate
        /// and take the arguments "1"/true and "2"/false. `BaseSybaseSqlTrl.GetExtraColumns` reads
        /// this list through `BrowserSettings`.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> extraColumns = new List<TrlExtraColumn>()
				{
					new SimpleExtraColumn(Global.GetString("Owner"), "1",true),
					new SimpleExtraColumn(Global.GetString("CreationDate"), "2",false)
				};
                return extraColumns;
            }
        }

        #endregion
        #region ITrlListSource Members

        public bool Sources
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reuses `Name`, so the caption follows the same `Global.GetString("Views")` text.
        /// </summary>
        public string Caption
        {
            get
            {
                return Name;
            }
        }

        public string DeeperTrlLocation
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}
