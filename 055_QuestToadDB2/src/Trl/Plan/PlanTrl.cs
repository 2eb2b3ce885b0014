/*
 * Represents a single plan in the object tree and supplies the actions built on it: child views,
 * drop SQL, comment and owner lookup, cloning and dependencies. Init has to run first, because
 * grants and comment lookups use the static Sql objects it creates. CreateTlrCollection builds
 * each child trl from this trl's Location plus a suffix. It gives one PlanPropertyTrl to both the
 * properties entry and the SQL view. Owner and Comment query the catalog on first use and keep the
 * result for later reads.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe;

namespace Quest.Toad.DB2.Trl.Plan
{
    /// <summary>
    /// This trl represents a particular PLAN on zOS only.
    /// </summary>
    public sealed class PlanTrl : DB2ObjectTrl, ITrlDrop, ITrlDropOption, ITrlComment, ITrlSource, ICloneable, ITrlDependencies
    {
        #region Fields

        private string m_owner;
        /// <summary>
        /// Read and written through the Explain property; Clone copies it only on z/OS connections.
        /// </summary>
        private bool m_explain = false;

        #endregion // Fields

        #region Properties

        public bool Explain
        {
            get { return m_explain; }
            set { m_explain = value; }
        }

        #endregion // Properties

        #region Constructor & Initialization

        /// <summary>
        /// Lets a caller that already has the remarks skip the catalog lookup in Comment.
        /// </summary>
        public PlanTrl(string trl, string comment, IConnection conn) : this(trl, conn)
        {
            CachedComment = comment;
        }

        public PlanTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            Description = string.Format(GlobalString.Plans + " {0}", Name);

			OnlyMemory = false;

			// set the paket icon
			ImageIndex = ((int)Common.DB2Images.Plan);

            // Plans whose parsed name begins with 'DSN' are flagged as system objects; the test is
            // case-sensitive.
            if (Parser.DatabaseObject.StartsWith("DSN"))
                SystemObject = true;
   		}

		#endregion // Constructor & Initialization

		#region Methods

		protected internal override TrlCollection CreateTlrCollection()
		{
			// Created once and shared, so the properties entry and the SQL view use the same
			// instance.
			PlanPropertyTrl propertyTrl = new PlanPropertyTrl(Location + "/PROPERTIES", Connection);
			return new TrlCollection(
                propertyTrl,
                new PlanPackagesTrl(this.Location + "/PACKAGE", this.Connection),
				new PlanDBRMsTrl(this.Location + "/DBRM", this.Connection),
				CreatePlanGrantsTrl(Location + "/PRIVILEGE", Connection, Description),
				new PlanDependencyTrl(Location + "/DEPENDENCY", Connection),
				new PlanSQLTrl(Location + "/SQL", Connection, propertyTrl),
				DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
				);
		}

        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        public string Owner
        {
            get
            {
                // A null owner triggers a one-off property query with background processing
                // switched off before FastTable is read. If no row or no CREATOR column comes
                // back, the field stays null and the next read queries again; the setter can
                // preset it to skip the query.
                if (this.m_owner == null)
                {
                    var planPropertyTrl = new PlanPropertyTrl(Location + "/PROPERTIES", Connection);
                    planPropertyTrl.BackgroundProcessing = false;
                    var ft = planPropertyTrl.FastTable;

                    if (ft.Rows.Count > 0 && ft.Columns.Contains("CREATOR"))
                        this.m_owner = ft.Rows[0]["CREATOR"].ToString().TrimEnd();
                }

                return this.m_owner;
            }
            set
            {
                this.m_owner = value;
            }
        }

		#region Plan Grants code

        private static Sql sqlPlanGrants;
        private static Sql sqlPlanComment;

        private const string strPlanComment_ZOS = "SELECT SYSIBM.RTRIM(Remarks) as Remarks from sysibm.sysplan where Name = ? for fetch only with UR";

        private const string strPlanGrants = "SELECT Distinct SYSIBM.RTRIM(Grantee) AS Grantee, SYSIBM.RTRIM(Grantor) AS Grantor, BindAuth as Bind, ExecuteAuth as Execute " +
                                                "from sysibm.sysplanauth where Name = ? order by Grantee, Grantor for fetch only with UR";

        /// <summary>
        /// Must run before CreatePlanGrantsTrl or Comment is used, because both rely on these
        /// static Sql objects.
        /// </summary>
        public static void Init()
        {
            sqlPlanGrants = new Sql(typeof(ObjectGrantsViewControl), "ShowPlanAuth", "Show Plan Auth", strPlanGrants, DB2ObjectTypeInfo.DB2ZOS, "8.1");
            sqlPlanComment = new Sql(typeof(PlanTrl), "GetPlanComment", "Get Plan Comment", strPlanComment_ZOS, DB2ObjectTypeInfo.DB2ZOS, "8.1");
        }

        /// <summary>
        /// The plan name parsed from the uri fills the single parameter of the grants query.
        /// PlanGrantsQueryDone post-processes the result table once the query finishes.
        /// </summary>
        public static ITrl CreatePlanGrantsTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl tlr = new ShowListTrl(uri, conn, new ShowTrlCallback(CreateGrantsGridControl), new CreateTrlCallback(ObjectGrantsViewControl.CreateChildTrl));

			TrlParser parser = new TrlParser(uri);
			tlr.Sql = sqlPlanGrants;
			tlr.Name = DB2Captions.Grants;
			tlr.Description = description;
			tlr.HelpFile = "Toad.chm";
			tlr.HelpTopic = "1003";
			tlr.Parameters = new object[] { parser.DatabaseObject };

            tlr.QueryDone += new EventHandler(PlanGrantsQueryDone);
			return tlr;
		}

		public static Control CreateGrantsGridControl(ShowTrl trl, Control oldControl)
		{
			ObjectGrantsViewControl control = (ObjectGrantsViewControl) ObjectGrantsViewControl.CreateControl(trl, oldControl);
			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser  = false;
			control.Grid.ShowNavigatorPanel = Grid.SettingOverride.Disabled;

			return control;
        }

        public static Control CreateSimpleGridControl(ShowTrl trl, Control oldControl)
        {
            SimpleGridViewControl control = (SimpleGridViewControl)SimpleGridViewControl.CreateControl(trl, oldControl);
            control.Grid.AllowOpenInReportDesigner = false;
            control.Grid.AllowOpenInTableBrowser = false;
            control.Grid.ShowNavigatorPanel = Grid.SettingOverride.Disabled;

            return control;
        }

        public static void PlanGrantsQueryDone(object sender, EventArgs e)
        {
            FastTable table = TrlUtil.GetDataTable(sender);
            // Returns without changes when the sender yields no table.
            if (table == null)
                return;
            DBUtil.CondenseGrants(table, true);
            DBUtil.DescribePackageGrantColumns(table);
        }

	        #endregion // Plan Grants code

		#region Drop

		/// <summary>
		/// Example: plan PAYPLN with a PlanDropOption gives 'FREE PLAN (PAYPLN) FLAG(x)', where x
		/// is option.Flag as text, followed by the connection's statement terminator. The name is
		/// double-quoted only when the scheme says it needs quoting, and any other options object
		/// adds no FLAG clause.
		/// </summary>
		public string GetDropSql(object options)
        {
            //http://publib.boulder.ibm.com/infocenter/db2luw/v8/index.jsp?topic=/com.ibm.db2.udb.doc/admin/r0001995.htm
            string sql_drop = "FREE PLAN (" +
                (Connection.Scheme.NeedsQuoteInSql(Connection, Parser.DatabaseObject) ? DB2TrlParser.DoubleQuote(Parser.DatabaseObject) : Parser.DatabaseObject) + ")";

            PlanDropOption option;
            if ((option = options as PlanDropOption) != null)
            {
                //For zOS 9.0
                sql_drop = sql_drop + " FLAG(" + option.Flag.ToString() + ")";
            }

            return sql_drop + Connection.StatementTerminator;
        }

        public object DropOptions
        {
            // Returns a fresh option object on every read, so settings made on one copy do not
            // carry over to the next.
            get { return new PlanDropOption(); }
        }

        #endregion // Drop

        #region ITrlDropOption Members

        object ITrlDropOption.GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }

        #endregion

        #region ITrlComment Members

        public string Comment
        {
            get
            {
                // A missing row and a NULL remark both store null as the cached comment.
                if (!HasCachedComment)
                {				
					// Create an instance of the TrlParser class
					TrlParser parser = new TrlParser(this);
					// Use the sql statement object string method to lookup the correct sql
					IDataReader rdr = Connection.Query(sqlPlanComment.String(Connection, false), parser.DatabaseObject);
					// Read the row if there is one				
					if(rdr.Read() && (!rdr.IsDBNull(0)))
						CachedComment = rdr.GetString(0);
					else
						CachedComment = null;					
					rdr.Dispose();
                }
                return CachedComment;
            }
        }

        #endregion

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        /// <summary>
        /// Implement ICloneable, as AccessObjectCache asks for it...
        /// Overridden to set explain flag
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The clone is rebuilt from Location and gets the cached comment. The explain flag is
            // carried over only on z/OS, and the owner is not copied, so the clone looks it up
            // again.
            PlanTrl element = new PlanTrl(this.Location, Connection);
            element.CachedComment = CachedComment;
            if (this.Connection.Type == DB2ObjectTypeInfo.DB2ZOS)
            {
                element.m_explain = this.m_explain;
            }
            return element;
        }
        #endregion // Methods

        #region ITrlDependencies Members

        public TrlCollection GetDependUses()
        {
            // Each call builds a new PlanDependencyTrl on the DEPENDENCY child path and delegates
            // to it.
            return new PlanDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new PlanDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }
        #endregion
    }
}
