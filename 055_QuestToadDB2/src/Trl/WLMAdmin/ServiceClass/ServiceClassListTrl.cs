/*
 * Lists the DB2 workload-management service classes from SYSCAT.SERVICECLASSES, using a query
 * registered by the static Init, which must run before any instance is built because the
 * constructor copies it. For data fetches (not count-only ones), every fetched row passes through
 * ProcessNewRow, which rewrites the single-letter prefetch-priority and enabled codes into
 * localized words. Column positions for that rewrite are found once, on the first row, and cached.
 * CreateTrl turns each row into a ServiceClassTrl whose location carries the class name and, if
 * present, its parent name. The remaining members supply the icon, help topic, optional columns
 * and tree placement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2;


namespace Quest.Toad.DB2.Trl.WLMAdmin.ServiceClass
{
	public sealed class ServiceClassListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlExtraColumnsAvailable, ITrlTypeExtended, ITrlType
	{
		/// <summary>
		/// Stays null until Init runs; the constructor assigns whatever it holds at that moment to
		/// Sql.
		/// </summary>
		private static Sql sqlList;

        /// <summary>
        /// Column order here is relied on elsewhere: CreateTrl reads positions 0 and 1, and
        /// ExtraColumnsAvailable refers to positions 1–4 and 10–12. AGENTPRIORITY -32768 is shown
        /// as the literal DEFAULT and any other value as text. The ORDER BY sits inside the derived
        /// table, and WITH UR reads without waiting on locks held by other transactions.
        /// </summary>
        private const string sLUW_Query =
            "SELECT * FROM(\r\n" +
            "                              SELECT S.SERVICECLASSNAME, S.PARENTSERVICECLASSNAME, S.ENABLED, \r\n" +
            "                              (CASE WHEN S.AGENTPRIORITY = -32768 THEN 'DEFAULT' ELSE char(S.AGENTPRIORITY) END) AS AGENTPRIOR_STR,\r\n" +
            "                              S.PREFETCHPRIORITY, S.OUTBOUNDCORRELATOR, S.COLLECTAGGACTDATA, S.COLLECTAGGREQDATA, S.COLLECTACTDATA, S.COLLECTACTPARTITION, S.REMARKS,\r\n" +
            "                              S.CREATE_TIME, S.ALTER_TIME\r\n" +
            "                              FROM SYSCAT.SERVICECLASSES S \r\n" +
            "                              ORDER BY S.SERVICECLASSNAME )\r\n" +
            "                              FOR READ ONLY WITH UR";

        #region Overriden Properties

        /// <summary>
        /// Maps a column name to its position in the fetched row array. It is built lazily on the
        /// first processed row and then kept for the life of this instance, so later rows and later
        /// queries reuse the same positions.
        /// </summary>
        private Dictionary<string, int> rowReplace = null;

        /// <summary>
        /// The row hook is attached only when real rows are fetched; a count-only query yields just
        /// a count, so there are no code values to translate.
        /// </summary>
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            ToadDataAdapter rv = base.CreateAdapter(connection, filterInfo, countOnly);
            if (!countOnly)
            {
                rv.PrePostProcess += new ToadDataAdapter.PrePostProcessHandler(ProcessNewRow);
            }
            return rv;
        }

        /// <summary>
        /// Edits args.Data in place for each row, so the translated text is what ends up stored in
        /// the table.
        /// </summary>
        private void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args)
        {
            object[] values = args.Data;
            int indx;

            if (rowReplace == null)
            {
                rowReplace = new Dictionary<string, int>();
                FastTable tbl = args.Table;
                // Positions are recorded only for the "DB2" connection type. For any other type
                // the dictionary stays empty, and the lookups below find nothing even though the
                // outer check only excludes "DB2ZOS".
                if (Connection.Type == "DB2")
                {
                    if ((indx = tbl.Columns.IndexOf("Enabled")) >= 0)
                    {
                        rowReplace.Add("Enabled", indx);
                    }
                    if ((indx = tbl.Columns.IndexOf("PREFETCHPRIORITY")) >= 0)
                    {
                        rowReplace.Add("PREFETCHPRIORITY", indx);
                    }
                }
            }
            if (Connection.Type != "DB2ZOS")
            {
                if (rowReplace.TryGetValue("PREFETCHPRIORITY", out indx))
                {
                    // TrimEnd removes CHAR padding so the code compares as a single letter. The
                    // code arrays and the substitute arrays pair by position: H→High, L→Low,
                    // M→Medium.
                    values[indx] = DBUtil.ReplaceColumnValue(values[indx].ToString().TrimEnd(), LUW_PrefVal, DB2_PrefValSubst);
                }
                if (rowReplace.TryGetValue("Enabled", out indx))
                {
                    // Same positional pairing: Y→Yes and N→No.
                    values[indx] = DBUtil.ReplaceColumnValue(values[indx].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                }
            }
        }
        public override string Name
        {
            get { return Global.GetString("{0}", sDB2ObjectType); }
        }

        #endregion

        /// <summary>
        /// Sql must already be set by Init here, or the node has no query. The description is the
        /// upper-cased type name, e.g. "SERVICE CLASSES".
        /// </summary>
        public ServiceClassListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlList;
            Description = Global.GetString("{0}", sDB2ObjectType.ToUpper());
        }

        /// <summary>
        /// Builds the parser from the same location string and delegates to the main constructor.
        /// </summary>
        public ServiceClassListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }
        //----------------------------------------------------------------------
        public static void Init()
        {

            sqlList = new Sql(typeof(ServiceClassListTrl),
                              "ListServiceClass", "ListServiceClass",
                              sLUW_Query, "DB2", "9.5");
        }
        //----------------------------------------------------------------------
        protected override ITrl CreateTrl(FastRow row)
        {
            // row[0] is SERVICECLASSNAME and row[1] is PARENTSERVICECLASSNAME, following the
            // SELECT order. A NULL parent (a top-level class) adds no segment, while a named
            // parent adds "/parent" after the class name. Both values are trimmed of CHAR padding.
            string sParentServiceClass = !row[1].Equals(DBNull.Value) ? @"/" + row[1].ToString().TrimEnd() : String.Empty;
            string sServiceClass = row[0].ToString().TrimEnd();

            // For class SC1 under parent P, the location is Location +
            // "/QUEST_SCHEMA_PLACE_HOLDER/SC1/P". ServiceClassTrl reads the trailing segment back
            // as its parent. The cast below requires ServiceClassTrl to derive from ShowTrl, or it
            // throws InvalidCastException.
            ITrl st = new ServiceClassTrl(Location + "/QUEST_SCHEMA_PLACE_HOLDER/" + sServiceClass + sParentServiceClass, Connection);

            ((ShowTrl)st).ShowSchema = false;
            return st;
        }

        /// <summary>
        /// Wraps fetched data in a FilterLiveCache bound to this list node.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        private static string sDB2ObjectType = "Service Classes";

        #region ITrlImages

        /// <summary>
        /// Uses the same image number that ServiceClassTrl assigns to each child node.
        /// </summary>
        public int ImageIndex
        {
            get { return 699; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion ITrlImages

        #region ITrlHelpTopic

        public string HelpTopic
        {
            get { return "87"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion

        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        public bool SupportsAllSchemas
        {
            get { return false; }
        }

        #region ITrlExtraColumnsAvailable
        /// <summary>
        /// A new list is built on each read. The second argument is a position in the SELECT, e.g.
        /// "10" is REMARKS and "11" is CREATE_TIME, so these must change together with the query.
        /// Only the parent column passes true.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> list = new List<TrlExtraColumn>();
                list.Add(new SimpleExtraColumn(Global.GetString("Parent Service Class"), "1", true));
                list.Add(new SimpleExtraColumn(Global.GetString("Enabled"), "2", false));
                list.Add(new SimpleExtraColumn(Global.GetString("Agent Priority"), "3", false));
                list.Add(new SimpleExtraColumn(Global.GetString("Prefetch Priority"), "4", false));
                list.Add(new SimpleExtraColumn(Global.GetString("Create Time"), "11", false));
                list.Add(new SimpleExtraColumn(Global.GetString("Alter Time"), "12", false));
                list.Add(new SimpleExtraColumn(Global.GetString("Remarks"), "10", false));
                return list;
            }
        }
        #endregion

        #region ITrlTypeExtended
        /// <summary>
        /// Service classes are not placed under a schema, in line with SupportsAllSchemas returning
        /// false.
        /// </summary>
        public bool InSchema
        {
            get { return false; }
        }

        public string ParentDescription
        {
            get { return "WLM Administration"; }
        }

        public string SubFolder
        {
            get { return null; }
        }
        #endregion

        //supports the conversoin of numeric/single character data values into strings.
        private static readonly string[] LUW_PrefVal = new string[] { @"H", @"L", @"M" };
        /// <summary>
        /// Localized once, when the type is initialized. The order must match LUW_PrefVal entry for
        /// entry, because substitution is positional.
        /// </summary>
        private static readonly string[] DB2_PrefValSubst = new string[] { Global.GetString("High"), Global.GetString("Low"), Global.GetString("Medium") };
        private static readonly string[] YesNoValues = new string[] { @"Y", "N" };
        /// <summary>
        /// Pairs by position with YesNoValues: Y→Yes, N→No.
        /// </summary>
        private static readonly string[] YesNoSubst = new string[] { Quest.Toad.DB2.Common.GlobalString.Yes, Quest.Toad.DB2.Common.GlobalString.No };
        public bool SupportsColumnCategories
        {
            get
            {
                return false;
            }
        }
    }
}
