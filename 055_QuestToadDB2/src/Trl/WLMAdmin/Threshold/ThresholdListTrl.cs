/*
 * Lists the DB2 workload-management thresholds read from SYSCAT.THRESHOLDS as a filterable node
 * whose children are one ThresholdTrl per row. Init builds the shared query, and each constructor
 * copies that reference into Sql, so Init has to run before any instance is created. For full data
 * queries, CreateAdapter hooks ProcessNewRow into the adapter, and that handler rewrites the
 * Enabled flag into localized Yes/No text. The extra column list and CreateTrl both address result
 * columns by position, so they depend on the select list order in Init.
 */
using System;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Images;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Trl.WLMAdmin.Threshold
{
    public sealed class ThresholdListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlExtraColumnsAvailable, ITrlHelpTopic, ITrlTypeExtended, ITrlType
    {
        /// <summary>
        /// Shared by every instance and assigned only in Init; until Init runs it is null, and
        /// constructors would copy that null into Sql.
        /// </summary>
        private static Sql sqlList;
        /// <summary>
        /// Maps a column name to its index in the result table. It is built on the first row
        /// ProcessNewRow sees and then reused for the life of this instance, so it is never rebuilt
        /// if the columns change.
        /// </summary>
        private Dictionary<string, int> rowReplace;

        /// <summary>
        /// Takes the query from the static field and derives Description from the type name, giving
        /// the upper-cased "THRESHOLDS" where Name keeps "Thresholds".
        /// </summary>
        public ThresholdListTrl(string trl, TrlParser parser, IConnection conn)
            :
            base(trl, conn)
        {
            Sql = sqlList;
            Description = Global.GetString("{0}", sDB2ObjectType.ToUpper());
        }

        public ThresholdListTrl(string trl, IConnection conn)
            :
            this(trl, new TrlParser(trl), conn)
        {
        }

        public override string Name
        {
            get
            {
                return Global.GetString("{0}", sDB2ObjectType);
            }
        }

        /// <summary>
        /// Initialize the query
        /// </summary>
        public static void Init()
        {
            // Column order matters: THRESHOLDNAME is index 0, which CreateTrl reads, and ENABLED
            // 4, MAXVALUE 7, QUEUESIZE 9, REMARKS 11, CREATE_TIME 13 and ALTER_TIME 14 are the
            // ordinals ExtraColumnsAvailable passes as strings.
            sqlList = new Sql(typeof(ThresholdListTrl),
                "ListThresholds", "ListThresholds",
                @"SELECT T.THRESHOLDNAME, T.COLLECTACTDATA, T.COLLECTACTPARTITION, T.DOMAIN, T.ENABLED,
                              T.ENFORCEMENT, T.EXECUTION, T.MAXVALUE, T.ORIGIN, T.QUEUESIZE, T.QUEUING, T.REMARKS,
                              T.THRESHOLDPREDICATE, T.CREATE_TIME, T.ALTER_TIME
                              FROM SYSCAT.THRESHOLDS T 
                              ORDER BY T.THRESHOLDNAME
                              FOR READ ONLY WITH UR",
                "DB2",
                "9.5");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Thresholds carry no schema, so the schema segment of the child location is filled
            // with the placeholder text. The name's trailing blank padding is trimmed before
            // encoding, so "T1  " gives Location + "/QUEST_SCHEMA_PLACE_HOLDER/" + encoded "T1".
            var t = new ThresholdTrl(
                Location + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(row[0].ToString().TrimEnd()),
                Connection);

            // The schema segment is only a placeholder, so the child does not display a schema.
            t.ShowSchema = false;

            return t;
        }

        protected override object EncapsulateData(object data)
        {
            // The loaded data is wrapped in a FilterLiveCache that is bound to this node.
            return new Quest.Toad.Cache.FilterLiveCache(this, data);
        }

        /// <summary>
        /// Filter info type
        /// </summary>
        public override Type FilterInfoType
        {
            get
            {
                return base.FilterInfoType;
            }
        }

        /// <summary>
        /// Parallel to YesNoSubst below: the value at each index in this array is replaced by the
        /// text at the same index there, so the two arrays must keep the same order and length.
        /// </summary>
        private static readonly string[] YesNoValues = new string[] { "Y", "N" };
        private static readonly string[] YesNoSubst = new string[] { Quest.Toad.DB2.Common.GlobalString.Yes, Quest.Toad.DB2.Common.GlobalString.No };

        /// <summary>
        /// Image index to use for node
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return 701;
            }
        }

        /// <summary>
        /// Image index to use for node when selected
        /// </summary>
        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        /// <summary>
        /// State image index to use for node
        /// </summary>
        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// Help topic for trl
        /// </summary>
        public string HelpTopic
        {
            get
            {
                return "143";
            }
        }

        /// <summary>
        /// Help file for trl
        /// </summary>
        public string HelpFile
        {
            get
            {
                return "TS90.chm";
            }
        }

        /// <summary>
        /// Is this available in the schema?
        /// </summary>
        /// <param name="schema">table/view/etc</param>
        /// <returns>available?</returns>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        /// <summary>
        /// Trl supports all schemas?
        /// </summary>
        public bool SupportsAllSchemas
        {
            get { return false; }
        }

        /// <summary>
        /// The base word used by Name and Description.
        /// </summary>
        private static string sDB2ObjectType = "Thresholds";

        /// <summary>
        /// Extra available columns we can use for this trl
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new list is built on every get. The second argument is the result column
                // ordinal from the list query, for example "4" for ENABLED.
                List<TrlExtraColumn> cols = new List<TrlExtraColumn>();

                cols.Add(new SimpleExtraColumn(Global.GetString("Enabled"), "4", false));
                cols.Add(new SimpleExtraColumn(Global.GetString("Max Value"), "7", false));
                cols.Add(new SimpleExtraColumn(Global.GetString("Queue Size"), "9", false));
                cols.Add(new SimpleExtraColumn(Global.GetString("Create Time"), "13", false));
                cols.Add(new SimpleExtraColumn(Global.GetString("Alter Time"), "14", false));
                cols.Add(new SimpleExtraColumn(Quest.Toad.DB2.Common.GlobalString.Remarks, "11", false));

                return cols;
            }
        }

        protected override ToadDataAdapter CreateAdapter(System.Data.IDbConnection connection, Quest.Toad.Filter.FilterInfo filterInfo, bool countOnly)
        {
            var adapter = base.CreateAdapter(connection, filterInfo, countOnly);

            // Count-only queries return no rows to translate, so the row handler is attached only
            // for data queries.
            if (!countOnly)
            {
                adapter.PrePostProcess += new ToadDataAdapter.PrePostProcessHandler(ProcessNewRow);
            }

            return adapter;
        }

        private void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args)
        {
            var row = args.Data;
            var i = 0;

            // The lookup is built once. Only on a "DB2" connection is the Enabled column looked
            // up; otherwise the map stays empty and no translation happens.
            if (rowReplace == null)
            {
                rowReplace = new Dictionary<string, int>();

                var columns = args.Table;

                if (Connection.Type == "DB2")
                {
                    if ((i = columns.Columns.IndexOf("Enabled")) >= 0)
                    {
                        rowReplace.Add("Enabled", i);
                    }
                }
            }

            // Translate Y/N into displayable values to make it a little easier
            // to read for the user (only for DB2).
            if (!(Connection.Type == "DB2ZOS"))
            {
                // TryGetValue skips the rewrite when the table has no Enabled column.
                if (rowReplace.TryGetValue("Enabled", out i))
                {
                    // Trimming removes CHAR padding before the match, so "Y " becomes "Y" and is
                    // replaced by the localized Yes.
                    row[i] = DB.DBUtil.ReplaceColumnValue(row[i].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                }
            }

        }

        /// <summary>
        /// In the schema?
        /// </summary>
        public bool InSchema
        {
            // Thresholds are not listed under a schema.
            get { return false; }
        }

        /// <summary>
        /// Parent description
        /// </summary>
        public string ParentDescription
        {
            get
            {
                return "WLM Administration";
            }
        }

        /// <summary>
        /// Sub folder location
        /// </summary>
        public string SubFolder
        {
            get
            {
                // No sub folder is used; the node sits directly under its parent.
                return null;
            }
        }


        /// <summary>
        /// Return true if the trl supports extended column categories.
        /// </summary>
        public bool SupportsColumnCategories { get { return false; } }
    }
}
