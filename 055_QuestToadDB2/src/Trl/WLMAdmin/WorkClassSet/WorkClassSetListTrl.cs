/*
 * Lists the DB2 work class sets read from syscat.workclasssets and turns each row into a child
 * work class set node. Init must run before any constructor, because the constructor copies the
 * shared list query into Sql. CreateTrl reads a row's name and id by column position, and
 * ExtraColumnsAvailable also refers to columns by position. Both therefore depend on the column
 * order of that query. The fetched rows are wrapped in a FilterLiveCache, and the remaining
 * members return fixed values for navigator images, help and grouping.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Dov;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.SqlModeling;

namespace Quest.Toad.DB2.Trl.WLMAdmin.WorkClassSet
{
    #region WorkClassSetListTrl Class
    /// <summary>
    /// WorkClassSetListTrl is the list Trl of the work class sets.
    /// Its data object is a list of WorkClassSet objects.
    /// </summary>
    public sealed class WorkClassSetListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlExtraColumnsAvailable, ITrlHelpTopic, ITrlTypeExtended, ITrlType
    {


        /// <summary>
        /// Builds the list query shared by every instance. Without this call, sqlList stays null
        /// and the constructor assigns null to Sql.
        /// </summary>
        static public void Init()
        {
            // The column order is relied on elsewhere: name at 0, create_time at 1, alter_time at
            // 2, remarks at 3 and the set id at 4.
            sqlList = new Sql(typeof(WorkClassSetListTrl), "ListWorkClassSet", "ListWorkClassSet",
                              @"SELECT t.workclasssetname, t.create_time, t.alter_time, t.remarks, t.WorkClassSetID FROM syscat.workclasssets t
                             ORDER BY t.workclasssetname
                             FOR READ ONLY WITH UR", "DB2", "9.5");

        }

        #region Constructor
        public WorkClassSetListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlList;
            // The description is the upper-cased type text, for example "WORK CLASS SETS", while
            // Name keeps the mixed-case "Work Class Sets".
            Description = Global.GetString("{0}", new object[] { sDB2ObjectType.ToUpper() });
        }

        /// <summary>
        /// Parses trl into a new TrlParser and delegates to the main constructor.
        /// </summary>
        public WorkClassSetListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }
        #endregion Constructor
        // Description for Trl Navigator
        public override string Name
        {
            get
            {
                // Passes the type text through Global.GetString with a "{0}" format.
                return
                    Global.GetString("{0}", new object[] { sDB2ObjectType });
            }
        }

        // Trl for individual row
        protected override ITrl CreateTrl(FastRow row)
        {
            // Builds the child location as this list's Location, then the schema placeholder, then
            // the encoded name trimmed of trailing blanks. For a name "WCS1  " the last segment is
            // the encoding of "WCS1". The id from column 4 goes to the child as its third
            // argument.
            WorkClassSetTrl trl = new WorkClassSetTrl(Location + "/" + TrlParser.QUEST_SCHEMA_PLACE_HOLDER + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()),
                                                      Connection,
                                                      row[4].ToString());
            // Matches InSchema returning false: the child's location carries the placeholder
            // instead of a real schema.
            trl.ShowSchema = false;
            return trl;
        }

        // Setup cache based on filter settings
        protected override object EncapsulateData(object data)
        {

            // Each fetch result is wrapped in a cache bound to this node, rather than being
            // returned raw.
            return new FilterLiveCache(this, data);
        }

        public override Type FilterInfoType
        {
            get
            {
                return base.FilterInfoType;
            }


        }
        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return 703;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return "152";
            }
        }

        public string HelpFile
        {
            get
            {
                return "TS90.chm";
            }
        }
        #endregion

        #region ITrlAvailableSlice Members

        /// <summary>
        /// Returns true for any schema name, including null.
        /// </summary>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        #endregion

        #region ITrlSchemaSelect Members

        public bool SupportsAllSchemas
        {
            get { return false; }
        }

        #endregion

        #region ITrlColumnCategories Members

        public bool SupportsColumnCategories
        {
            get { return false; }
        }
        #endregion //ITrlColumnCategories

        #region ITrlExtraColumnsAvailable Members
        /// <summary>
        /// Builds a new list on every get. The strings "1", "2" and "3" line up with the positions
        /// of create_time, alter_time and remarks in the list query.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> results = new List<TrlExtraColumn>();

                results.Add(new SimpleExtraColumn(Global.GetString("Create Time"), "1", false));
                results.Add(new SimpleExtraColumn(Global.GetString("Alter Time"), "2", false));
                results.Add(new SimpleExtraColumn(GlobalString.Remarks, "3", false));

                return results;
            }
        }
        #endregion

        #region ITrlInSchema Members

        public bool InSchema
        {
            get { return false; }
        }

        #endregion

        #region ITrlTypeExtended Members

        /// <summary>
        /// Groups this list under the "WLM Administration" parent, with no subfolder.
        /// </summary>
        public string ParentDescription
        {
            get { return "WLM Administration"; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// The base text for both Name and Description.
        /// </summary>
        private static string sDB2ObjectType = "Work Class Sets";
        static private Sql sqlList;
    }
    #endregion WorkClassSetListTrl Class
}
