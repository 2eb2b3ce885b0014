/*
 * Builds a browsable list of DB2 external tables from SYSCAT.TABLES, either for one schema or
 * across all schemas, and turns each result row into a child node for one table. The static Init
 * fills two shared Sql objects. The main constructor then picks one of them depending on whether
 * the parsed location carries a schema, so Init has to run before any instance is built. CreateTrl
 * reads the name and schema columns of each row to form the child location. ExtraColumnsAvailable
 * offers the other selected columns by position.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using System.Data;

namespace Quest.Toad.DB2.Trl.ExtTable
{
    public sealed class ExtTableListTrl : DB2FilteredSqlTrl, 
        ITrlImages, ITrlHelpTopic, ITrlListSource, ITrlHasColumnList, ITrlTypeExtended, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Shared by all instances and null until Init assigns them; the constructor copies the one
        /// that applies into Sql.
        /// </summary>
        static Sql sqlExtTablesList;
        static Sql sqlExtTablesListAll;

        public ExtTableListTrl(Quest.Toad.Db.IConnection conn, string schemaName)
            : this(TrlUtil.CombineLocation(conn.TypeTrlPath, "EXTTABLE", schemaName), conn)
        {
            // Runs only after the chained constructors have finished, so the location has already
            // been built from schemaName when the check is made.
            TrlUtil.CheckStringIsNotTrl(schemaName, conn);
        }

        /// <summary>
        /// Per-schema query: its one positional marker is bound to the schema, it keeps rows whose
        /// PROPERTY has 'Y' at position 27, and it sorts by table name. This class never replaces
        /// the {{...}} markers itself. The read-only cursor uses uncommitted-read isolation.
        /// </summary>
        private const string EXT_TABLES_LIST_QUERY = @"
SELECT {{Count(Start)}} TabName, TabSchema, 
Definer, TBSpace, Index_TBSpace, Long_TBSpace, Create_Time, Stats_Time, Type , 
Refresh, Const_Checked, Locksize, DataCapture, Volatile, Append_Mode, 
Compression, DropRule, Log_Attribute, Pctfree, Card, Remarks, Control, Property 
{{Count(End)}} 
FROM SYSCAT.TABLES 
WHERE TabSchema = ? 
AND SUBSTR(PROPERTY,27,1) = 'Y' 
{{Filter}} 
{{Count(Start)}} ORDER BY TABNAME {{Count(End)}} 
FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Same select list as the per-schema query but with no schema marker, so it takes no
        /// parameters and sorts by schema, then by table name.
        /// </summary>
        private const string EXT_TABLES_LIST_ALL_QUERY = @"
SELECT {{Count(Start)}} TabName, TabSchema, 
Definer, TBSpace, Index_TBSpace, Long_TBSpace, Create_Time, Stats_Time, Type, 
Refresh, Const_Checked, Locksize, DataCapture, Volatile, Append_Mode, 
Compression, DropRule, Log_Attribute, Pctfree, Card, Remarks, Control, Property  
{{Count(End)}} 
FROM SYSCAT.TABLES 
WHERE SUBSTR(PROPERTY,27,1) = 'Y' 
{{Filter}} 
{{Count(Start)}} ORDER BY TabSchema, TabName {{Count(End)}} 
FOR FETCH ONLY WITH UR";

        public ExtTableListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // A schema in the location selects the per-schema query with that schema as its only
            // parameter; without one, the all-schemas query is used and no parameters are set
            // here.
            if (parser.Schema != null)
            {
                this.Parameters = new object[] { parser.Schema };
                this.Sql = sqlExtTablesList;
                this.Description = Global.GetString("External Tables {0}", parser.Schema);
            }
            else
            {
                this.Sql = sqlExtTablesListAll;
                this.Description = Global.GetString("External Tables");
            }
        }

        public ExtTableListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }

        /// <summary>
        /// Registers both shared statements for DB2 11.5; the all-schemas one is created first and
        /// gets its text through Add. Because it is declared new, it hides the base class Init and
        /// does not call it.
        /// </summary>
        public static new void Init()
        {
            sqlExtTablesList = new Sql(typeof(ExtTableListTrl), "ListExtTables", "External Tables List", EXT_TABLES_LIST_QUERY, "DB2", "11.5");

            sqlExtTablesListAll = new Sql(typeof(ExtTableListTrl), "ListAllExtTables", "List of all External tables in the server instance");
            sqlExtTablesListAll.Add(EXT_TABLES_LIST_ALL_QUERY, "DB2", "11.5");
           
        }

        public override string Name
        {
            get
            {
                return Global.GetString("External Tables");
            }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            ExtTableTrl et;
            // Column 0 is TabName in both queries; trailing whitespace is trimmed before
            // TrlParser.Encode.
            string name = TrlParser.Encode(row[0].ToString().TrimEnd());

            // In the all-schemas list the child path gets an extra schema segment from column 1
            // (TabSchema), and the child shows its schema. For example, location L with row ("T1
            // ", "S1  ") yields L/S1/T1 when encoding leaves those names unchanged; in the
            // per-schema list it would be L/T1.
            if (Parser.Schema == null)
            {
                string schema = TrlParser.Encode(row[1].ToString().TrimEnd());

                et = new ExtTableTrl(Location + "/" + schema + "/" + name, Connection);
                et.ShowSchema = true;
            }
            else
            {
                et = new ExtTableTrl(Location + "/" + name, Connection);
            }

            return et;
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return 523;
            }
        }

        /// <summary>
        /// Returns the same index as ImageIndex, so selected and unselected nodes share one image.
        /// </summary>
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
                return string.Empty;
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

        public override Type FilterInfoType
        {
            get
            {
                return base.FilterInfoType;
            }
        }

        /// <summary>
        /// Wraps each fetched result in a FilterLiveCache built from this list and the raw data.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        #region ITrlListSource Members

        public bool Sources
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ITrlReference Members

        public string Caption
        {
            get
            {
                // Uses the fixed localized Name, so unlike Description the caption does not
                // include the schema.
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

        #region ITrlHasColumnList Members

        public bool HasColumnList
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ITrlTypeExtended Members

        /// <summary>
        /// Reports every schema as eligible whatever the argument, which matches the constructor's
        /// support for a location with no schema.
        /// </summary>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        public bool SupportsAllSchemas
        {
            get
            {
                return true;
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

        public bool SupportsColumnCategories
        {
            get
            {
                return false;
            }
        }
        #endregion


        #region ITrlExtraColumnsAvailable Members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get 
            {
                // A fresh list is built on each read; for any connection type other than DB2 it
                // stays empty.
                List<TrlExtraColumn> extraColumns = new List<TrlExtraColumn>();

                if (Connection.Type == "DB2")
                {
                    // The string keys line up with zero-based positions in both select lists,
                    // where 0 is TabName: 1 is TabSchema, 6 is Create_Time, 19 is Card and 20 is
                    // Remarks. Control and Property, at 21 and 22, are not offered.
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Schema, "1", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Definer, "2", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Tablespace, "3", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.IndexTablespace, "4", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.LongTablespace, "5", false));

                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Created, "6", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.StatisticsTime, "7", false));

                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Type, "8", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Refresh, "9", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.ConstraintsChecked, "10", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.LockSize, "11", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.DataCapture, "12", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Volatile, "13", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.AppendMode, "14", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Compression,"15",false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.DropRule, "16", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.LogAttribute, "17", false));
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.PctFree, "18", false));
                    
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Cardinality, "19", false));
                    
                    extraColumns.Add(new SimpleExtraColumn(DB.DB2Captions.Remarks, "20", false));                    
                }
                return extraColumns;
            }
        }

        #endregion
    }
}
