/*
 * Lists DB2 histogram templates under the WLM Administration folder and builds one child node per
 * template. The catalog query joins each template to its last bin, so a row carries both the
 * template's attributes and its high bin value. CreateTrl turns each result row into a
 * HistogramTrl, passing the name for the URI and the template ID for usage lookups.
 * ExtraColumnsAvailable offers the remaining select-list columns as optional columns. Init must be
 * called first so the constructor has a query to copy.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Cache;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.WLMAdmin.Histogram
{
    public sealed class HistogramListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlExtraColumnsAvailable, ITrlHelpTopic, ITrlTypeExtended
    {
        private static Sql sqlList;
        private const String sDB2ObjectType = "Histogram Templates";

        public HistogramListTrl(String trl, TrlParser parser, IConnection conn)
            :
            base(trl, conn)
        {
            // The parser argument is not consulted, since the list query takes no parameters.
            Sql = sqlList;
            String sCapitalString = sDB2ObjectType.ToUpper();
            // Description shows the type in upper case, giving "HISTOGRAM TEMPLATES".
            Description = Global.GetString("{0}", sCapitalString);
        }

        public HistogramListTrl(String trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }

        #region ITrl Members

        public override String Name
        {
            get
            {
                return Global.GetString("{0}", sDB2ObjectType);
            }
        }

        public static void Init()
        {
            // The join keeps only the bin whose BINID equals NUMBINS - 1. A template with 20 bins
            // therefore contributes the single row for BINID 19, and that bin's upper value
            // becomes the high bin value.
            sqlList = new Sql(
                typeof(HistogramListTrl)
                , "ListHistograms"
                , "ListHistograms"
                , @"SELECT HT.TEMPLATENAME, HB.BINUPPERVALUE, HT.REMARKS, HT.TEMPLATEID, HT.CREATE_TIME,
                              HT.ALTER_TIME, HT.NUMBINS, HT.TEMPLATEID
                              FROM SYSCAT.HISTOGRAMTEMPLATES HT
                              INNER JOIN SYSCAT.HISTOGRAMTEMPLATEBINS HB 
                              ON HT.TEMPLATEID = HB.TEMPLATEID AND HT.NUMBINS - 1 = HB.BINID
                              ORDER BY HT.TEMPLATENAME
                              FOR READ ONLY WITH UR"
                , "DB2"
                , "9.5");
        }

        // the DataRow is the row in the list result (the result of the ours query) which corresponds to the node in the TRL tree.
        protected override Quest.Toad.Trl.ITrl CreateTrl(FastRow row)
        {
            // row[0] is TEMPLATENAME, with trailing blanks trimmed and encoded for the URI. row[7]
            // is the second TEMPLATEID in the select list, handed to the child for usage lookups.
            // The schema segment is a fixed literal.
            HistogramTrl trl = new HistogramTrl(String.Format("{0}/{1}/{2}", Location, "QUEST_SCHEMA_PLACE_HOLDER", TrlParser.Encode(row[0].ToString().TrimEnd())), Connection, row[7].ToString());
            // Templates are not schema objects (InSchema is false), so the fixed schema segment is
            // not shown.
            trl.ShowSchema = false;
            return trl;
        }

        protected override object EncapsulateData(Object data)
        {
            return new FilterLiveCache(this, data);
        }

        public override Type FilterInfoType
        {
            get { return base.FilterInfoType; }
        }

        #endregion

        #region ITrlImages Members

        /// <summary>
        /// Same image index that HistogramTrl sets on each template node.
        /// </summary>
        public int ImageIndex { get { return 698; } }

        public int SelectedImageIndex { get { return ImageIndex; } }

        public int StateImageIndex { get { return -1; } }

        #endregion

        #region ITrlHelpTopic

        public String HelpTopic { get { return "47"; } }

        public String HelpFile { get { return "TS90.chm"; } }

        #endregion ITrlHelpTopic

        public bool AvailableInSchema(string schema)
        { return true; }

        public bool SupportsAllSchemas { get { return false; } }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> availableCols = new List<TrlExtraColumn>();
                // The second argument of each column is its zero-based position in the sqlList
                // select list; for example "6" is NUMBINS, "1" is BINUPPERVALUE and "2" is
                // REMARKS.
                availableCols.Add(new SimpleExtraColumn(Global.GetString("ID"), "3", false));
                availableCols.Add(new SimpleExtraColumn(Global.GetString("Num Bins"), "6", false));
                availableCols.Add(new SimpleExtraColumn(Global.GetString("High Bin Value"), "1", false));
                availableCols.Add(new SimpleExtraColumn(Global.GetString("Create Time"), "4", false));
                availableCols.Add(new SimpleExtraColumn(Global.GetString("Alter Time"), "5", false));
                availableCols.Add(new SimpleExtraColumn(GlobalString.Remarks, "2", false));
                return availableCols;
            }
        }
        public bool InSchema { get { return false; } }
        public string ParentDescription { get { return "WLM Administration"; } }
        public string SubFolder { get { return null; } }
        public bool SupportsColumnCategories { get { return false; } }
    }
}
