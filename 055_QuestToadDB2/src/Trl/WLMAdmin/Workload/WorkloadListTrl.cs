/*
 * Lists DB2 workloads from syscat.workloads, turns each row into a WorkloadTrl child, and supplies
 * image, help, extra-column and type metadata to the tree. Init builds the shared static query,
 * and every constructor assigns it. CreateAdapter attaches ProcessNewRow to adapters that fetch
 * rows but not to count-only adapters. ProcessNewRow maps column names to their indexes once per
 * instance, on the first row. On each row it then replaces coded flag values such as "Y" or "B"
 * with display text, using parallel value and substitution arrays.
 */
using System;
using System.Collections.Generic;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.SchemaWizard;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.WLMAdmin.Workload
{
    public sealed class WorkloadListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlExtraColumnsAvailable, ITrlTypeExtended, ITrlType
    {
        /// <summary>
        /// Set by Init and shared by all instances.
        /// </summary>
        private static Sql sqlList;
        /// <summary>
        /// Used for Name as written and, upper-cased, for Description (for example "WORKLOADS").
        /// </summary>
        private static string sDB2ObjectType = "Workloads";
        /// <summary>
        /// Parallel with YesNoSubst: the code at position i is replaced by the text at position i,
        /// so both arrays must stay the same length and order.
        /// </summary>
        private static readonly string[] YesNoValues = new string[] { "Y", "N" };
        private static readonly string[] YesNoSubst = new string[] { GlobalString.Yes, GlobalString.No }; //Allow for multiple language support
        /// <summary>
        /// "B", "E" and "N" map in order to the three strings below, for example "E" to the
        /// extended aggregate text.
        /// </summary>
        private static readonly string[] CollectAggValues = new string[] { "B", "E", "N" };
        private static readonly string[] CollectAggSubst = new string[] { "Collect Base Aggregate Activity Data", "Collect Extended Aggregate Activity Data", "None" };
        /// <summary>
        /// Codes are in alphabetical order, and CollectAcSubst follows that order, so "S" maps to
        /// the third entry and "X" to the sixth.
        /// </summary>
        private static readonly string[] CollectAcValues = new string[] { "D", "N", "S", "V", "W", "X" };
        private static readonly string[] CollectAcSubst = new string[] { "Activity Data With Details", "None", "Activity Data With Details and Section Environment", "Activity Data With Details and Values",
                                                                      "Activity Data Without Details", "Activity Data With Details, Section Environment and Values" };
        /// <summary>
        /// "C" maps to the coordinator partition text and "D" to all partitions.
        /// </summary>
        private static readonly string[] CollectPartValues = new string[] { "C", "D" };
        private static readonly string[] CollectPartSubst = new string[] { "Database Partition of the Coordinator of the Activity", "All Database Partitions" };

        //Constructors

        public WorkloadListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            Sql = sqlList;
            Description = Global.GetString("{0}", sDB2ObjectType.ToUpper());
        }

        public WorkloadListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
        }

        public override string Name
        {
            get { return Global.GetString("{0}", sDB2ObjectType); }
        }


        /// <summary>
        /// The SELECT puts workloadname at index 0 and workloadid at index 12, and CreateTrl relies
        /// on both positions. Rows are ordered by name and read with uncommitted read.
        /// </summary>
        public static void Init()
        {

            //Note that some of the Enabled, ALLOWACCESS, COLLECTAGGACTDATA, COLLECTACTDATA and COLLECTACTPARTITION columns were originally CHAR(1) data type in R1.0
            //In R1.1 the IBM release changed the data tyepe to CHAR VARING
            sqlList =
                new Sql(
                    typeof(WorkloadListTrl),
                    "ListWorkload",
                    "ListWorkload",
                    @"SELECT  wl.workloadname, wl.evaluationorder, wl.enabled, wl.allowaccess, 
                              wl.serviceclassname, wl.parentserviceclassname,
                              wl.collectaggactdata, wl.collectactdata, wl.collectactpartition, wl.Create_time, wl.alter_Time,
                              wl.remarks, wl.workloadid
                              FROM syscat.workloads wl
                              ORDER BY wl.workloadname
                              FOR READ ONLY WITH UR", 
                    @"DB2", "9.5");
        }

        #region ITrl Members

        protected override Quest.Toad.Trl.ITrl CreateTrl(Quest.FastData.FastRow row)
        {
            // The child path is Location, a fixed placeholder segment, and the encoded name with
            // trailing blanks trimmed ("WL1   " becomes "WL1"). Column 12, workloadid, goes to the
            // child as a string.
            var wlTrl = new WorkloadTrl(Location + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection, row[12].ToString());
            // Matches InSchema returning false; workloads are not shown under a schema.
            wlTrl.ShowSchema = false;
            return wlTrl;
        }

        protected override object EncapsulateData(object data)
        {
            // Rows go into a FilterLiveCache, which pairs with the filtered base class.
            return new FilterLiveCache(this, data);
        }

        public override System.Type FilterInfoType
        {
            get { return base.FilterInfoType; }
        }
        #endregion
        #region ITrlImages Members

        /// <summary>
        /// The selected icon is the same as the normal one, and StateImageIndex returns -1.
        /// </summary>
        public int ImageIndex
        {
            get { return 704; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion


        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "153"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
        #endregion

        #region ITrlType Members
        /// <summary>
        /// Returns true for every schema, while SupportsAllSchemas reports false.
        /// </summary>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        public bool SupportsAllSchemas
        {
            get { return false; }
        }
        #endregion

        #region ITrlExtraColumnsAvailable Members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new list is built on every get. Keys "1" to "11" follow the SELECT positions
                // from evaluationorder through remarks, so workloadname (0) and workloadid (12)
                // are not offered.
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
                columns.Add(new SimpleExtraColumn(Global.GetString("Evaluation Order"), "1",false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Enabled"), "2", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Allow Access"), "3", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Service Class Name"), "4", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Parent Service Class Name"), "5", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Collect Aggregate Activity Data"), "6", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Collect Activity Data"), "7", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Collect Activity Partition"), "8", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Create Time"), "9", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Alter Time"), "10", false));
                columns.Add(new SimpleExtraColumn(GlobalString.Remarks, "11", false));
     
                return columns;
            }
        }
        #endregion

        protected override ToadDataAdapter CreateAdapter(System.Data.IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            ToadDataAdapter adapter = base.CreateAdapter(connection, filterInfo, countOnly);
            // Count-only adapters get no handler, so only row-fetching queries get value
            // substitution.
            if (!countOnly)
            {
                adapter.PrePostProcess += new ToadDataAdapter.PrePostProcessHandler(ProcessNewRow);
            }
            return adapter;
        }

        /// <summary>
        /// Maps a column name to its index in the result table. It stays null until the first row,
        /// then is reused for every later row of this instance and is never cleared.
        /// </summary>
        private Dictionary<string, int> rowReplace = null;

        /// <summary>
        /// Does in place processing of the new table for Toad for DB2 LUW
        /// Replaces the 'Y' and 'N' with 'Yes' and 'No' for this table
        /// Also includes the substituion off on other columns
        /// </summary>
        /// <param name="sender">Who raised this event, probably the ToadDataAdapter</param>
        /// <param name="args">The arguments</param>
        private void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args)
        {
            {
                object[] newRow = args.Data;
                int col;
                // The map is built once, from the first row's table; later rows use the same
                // indexes.
                if (rowReplace == null)
                {
                    rowReplace = new Dictionary<string, int>();
                    FastTable fastTable = args.Table;

                    //For ZOS this columns are valid (PC6177538):
                    //WLNAME, EVALUATION_ORDER, WLENABLED, ALLOW_ACCESS, SERVICE_CLASS, PROCESS_PRIORITY, CORRELATION, COLLECT_ACT_DATA, COLLECT_AGG_ACT_DATA, CREATOR, CREATED, ALTERER, ALTERED, COMMENTS
                    //The other columns will be invalid for ZOS and the add should fail and we should fail gracefully.
                    if (Connection.Type == "DB2")
                    {
                        // Each name is looked up in the table's columns, and names that return -1
                        // are not added. This lookup runs only when Connection.Type is "DB2"; for
                        // any other type the map stays empty.
                        if ((col = fastTable.Columns.IndexOf("Enabled")) >= 0)
                        {
                            rowReplace.Add("Enabled", col);
                        }
                        if ((col = fastTable.Columns.IndexOf("ALLOWACCESS")) >= 0)
                        {
                            rowReplace.Add("ALLOWACCESS", col);
                        }
                        if ((col = fastTable.Columns.IndexOf("COLLECTAGGACTDATA")) >= 0)
                        {
                            rowReplace.Add("COLLECTAGGACTDATA", col);
                        }
                        if ((col = fastTable.Columns.IndexOf("COLLECTACTDATA")) >= 0)
                        {
                            rowReplace.Add("COLLECTACTDATA", col);
                        }
                        if ((col = fastTable.Columns.IndexOf("COLLECTACTPARTITION")) >= 0)
                        {
                            rowReplace.Add("COLLECTACTPARTITION", col);
                        }
                    }
                }
                // DB2ZOS connections skip substitution. Other types reach this block, but a type
                // other than "DB2" has an empty map, so nothing changes.
                if (Connection.Type != "DB2ZOS")
                {

                    if (rowReplace.TryGetValue("Enabled", out col))
                    {
                        // The value is trimmed before lookup, so "Y " becomes "Y" and is replaced
                        // with GlobalString.Yes.
                        newRow[col] = DBUtil.ReplaceColumnValue(newRow[col].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                    }
                    if (rowReplace.TryGetValue("ALLOWACCESS", out col))
                    {
                        newRow[col] = DBUtil.ReplaceColumnValue(newRow[col].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                    }
                    if (rowReplace.TryGetValue("COLLECTAGGACTDATA", out col))
                    {
                        // For example, "B" becomes "Collect Base Aggregate Activity Data".
                        newRow[col] = DBUtil.ReplaceColumnValue(newRow[col].ToString().TrimEnd(), CollectAggValues, CollectAggSubst);
                    }
                    if (rowReplace.TryGetValue("COLLECTACTDATA", out col))
                    {
                        // For example, "W" becomes "Activity Data Without Details".
                        newRow[col] = DBUtil.ReplaceColumnValue(newRow[col].ToString().TrimEnd(), CollectAcValues, CollectAcSubst);
                    }
                    if (rowReplace.TryGetValue("COLLECTACTPARTITION", out col))
                    {
                        newRow[col] = DBUtil.ReplaceColumnValue(newRow[col].ToString().TrimEnd(), CollectPartValues, CollectPartSubst);
                    }
                }
            }
        }

        #region ITrlTypeExtended Members

        /// <summary>
        /// Workloads sit outside schemas, appear under the "WLM Administration" parent with no
        /// subfolder, and have no column categories.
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

        public bool SupportsColumnCategories
        {
            get { return false; }
        }
        #endregion
    }
}
