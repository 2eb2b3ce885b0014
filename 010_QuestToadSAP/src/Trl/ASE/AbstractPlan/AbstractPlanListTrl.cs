/*
 * Lists the abstract plans of one database as child tree nodes, one AbstractPlanTrl per row. Init
 * stores the query text in a static Sql that every instance shares, and the constructor points the
 * instance at it. The base class runs the query, and CreateTrl turns each row into a node carrying
 * the database, plan id, owner and group. The class also supplies the folder's icon, captions and
 * one optional Owner column.
 */
namespace Quest.Toad.SAP.Trl.ASE.AbstractPlan
{
    using System.Text;

    using Quest.FastData;
    using Quest.Toad.Db;
    using Quest.Toad.SAP.Trl.Base;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    public sealed class AbstractPlanListTrl : BaseSybaseSqlTrl
        , ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Shared by all instances. It holds no statement text until Init adds one.
        /// </summary>
        private static readonly Sql ListAbstractPlans = new Sql(
            typeof(AbstractPlanListTrl),
            "Abstract plans",
            "A list of abstract plans for a given database" );

        /// <summary>
        /// Kept so that each child node built in CreateTrl is tied to the same database.
        /// </summary>
        private readonly string _database;

        public AbstractPlanListTrl(string database, IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(AbstractPlanListTrl), database, null, null, null, conn), conn)
        {
            this._database = database;
            this.Sql = ListAbstractPlans;
        }

        /// <summary>
        /// Reads columns by position: 0 is the plan id, 1 the owner and 2 the group, in the order
        /// the Init query selects them. Null cells become empty strings, so a plan with no owner
        /// still gets a node, with owner "".
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string id = string.Empty;
            string owner = string.Empty;
            string group = string.Empty;
            if (row[0] != null)
            {
                id = row[0].ToString();
            }

            if (row[1] != null)
            {
                owner = row[1].ToString();
            }

            if (row[2] != null)
            {
                group = row[2].ToString();
            }

            // No plan data object is passed. The child holds only the identifying strings.
            return new AbstractPlanTrl(this._database, id, owner, group, null, this.Connection);
        }

        public static void Init()
        {
            var sql = new StringBuilder();
            // Joins each plan to its group attribute through sysqueryplans.gid. Ordering by id
            // makes the nodes appear in ascending plan id.
            sql.Append("select distinct sqp.id as name, user_name(sqp.uid) as owner, sa.object_cinfo as qpgroup from sysqueryplans sqp, sysattributes sa where sqp.gid = sa.object and sa.class = 12 and sa.attribute = 0 and sa.object_type = 'qp' order by sqp.id asc");
            ListAbstractPlans.Add( sql.ToString(), "ASE", "11.0.0" );
        }

        #region ITrlImages Members

        /// <summary>
        /// Uses the same index as AbstractPlanTrl, so the folder and its items share an icon.
        /// </summary>
        public int ImageIndex
        {
            get { return 721; }
        }

        public int SelectedImageIndex
        {
            get { return this.ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region Overrides of Trl

        public override string Description
        {
            get { return Global.GetString("List of abstract plans"); }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Abstract Plans");
            }
        }

        #endregion

        #region Implementation of ITrlParent

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }
        #endregion

        #region Implementation of IBackgroundTrl
        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region Overrides of BaseTrl
        protected override object EncapsulateData(object data)
        {
            return new global::Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }
        #endregion

        #region Implementation of ITrlExtraColumnsAvailable

        /// <summary>
        /// Key "1" matches the owner column's position in the query and in CreateTrl. A new list is
        /// built on every get.
        /// </summary>
        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                return new System.Collections.Generic.List<TrlExtraColumn>
                           {
                               new SimpleExtraColumn(Global.GetString("Owner"), "1", false)
                           };
            }
        }

        #endregion
    }
}
