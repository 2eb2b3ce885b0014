using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.StructuredType
{
    /// <summary>
    /// Shows the available Structured Types for a DB2 database
    /// </summary>
    public sealed class StructuredTypeListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlTypeExtended, ITrlExtraColumnsAvailable
    {
        readonly int imageIndex;

        //A SQL sentence to retrieve the  Structured Types for a Schema
        static Sql sqlStructuredTypes;

        //A SQL sentence to retrieve all Structured Types
        static Sql sqlStructuredTypesAll;

        /// <summary>
        /// Constructor for the StructuredTypeListTrl class
        /// </summary>
        /// <param name="trl">The trl for this class</param>
        /// <param name="parser">TrlParser class with information about the trl</param>
        /// <param name="conn">The IConnecion for this class</param>
        public StructuredTypeListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // With a schema the list is limited to it. Without one, types from all schemas are
            // listed.
            if (Parser.Schema != null)
            {
                Sql = sqlStructuredTypes;
                Parameters = new object[] { parser.Schema };
                // The formatted string is not assigned to anything here.
                Global.GetString("Structured Types {0}", Parser.Schema);
            }
            else
            {
                Sql = sqlStructuredTypesAll;
            }
            imageIndex = 231;
        }

        /// <summary>
        /// Constructor for the StructuredTypeListTrl class
        /// </summary>
        /// <param name="trl">The trl for this class</param>
        /// <param name="conn">The IConnecion for this class</param>
        public StructuredTypeListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn) { }

        /// <summary>
        /// Get's the name for this class
        /// </summary>
        public override string Name
        {
            get { return Global.GetString("Structured Types"); }
        }

        public static void Init()
        {
            sqlStructuredTypes = new Sql(typeof(StructuredTypeListTrl),
                "ShowStructuredTypes",
                 "User defined structured types",
                strStructuredTypes, "DB2",
                "8.1");

            sqlStructuredTypesAll = new Sql(typeof(StructuredTypeListTrl),
                "ShowStructuredTypesAll",
                "User defined structured types for all schemas",
                strStructuredTypesAll, "DB2",
                "8.1");

        }
        
        /// <summary>
        /// The Count markers bound the parts that are swapped out when a row count is run instead
        /// of the list. Filter marks where the filter clause is inserted.
        /// </summary>
        static string strStructuredTypes = "select {{Count(Start)}} dt.TypeName, dt.TypeSchema,  dt.Definer, dt.Create_Time, dt.Length, dt.sourceschema, dt.sourcename,  dt.Remarks {{Count(End)}} from SysCat.Datatypes dt where Metatype = 'R'  and  TypeSchema = ?  {{Filter}}  {{Count(Start)}} order by TypeName {{Count(End)}} for fetch only with UR";

        static string strStructuredTypesAll = "select {{Count(Start)}} dt.TypeName, dt.TypeSchema,  dt.Definer, dt.Create_Time, dt.Length, dt.sourceschema, dt.sourcename,  dt.Remarks {{Count(End)}} from SysCat.Datatypes dt where Metatype = 'R' {{Filter}} {{Count(Start)}} order by TypeSchema, TypeName {{Count(End)}} for fetch only with UR";


        /// <summary>
        /// Column 0 is TypeName and column 1 is TypeSchema, matching the select order. When all
        /// schemas are listed, the schema is added as a path segment and shown in the child.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            if (Parser.Schema == null)
            {
				// Path segments are encoded, and the names are trimmed of CHAR padding so the
				// child trl holds the exact names.
				var ret = new StructuredTypeTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                ret.ShowSchema = true;
                return ret;
            }
            return new StructuredTypeTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);  
        }

        /// <summary>
        /// The ImageIndex property for the ITrlImages interface
        /// </summary>
        public int ImageIndex
        {
            get { return imageIndex; }
        }
        
        /// <summary>
        /// The SelectedImageIndex property for the ITrlImages interface
        /// </summary>
        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        /// <summary>
        /// HelpTopic property for the ITrlHelpTopic interface
        /// </summary>
        public string HelpTopic
        {
            get { return "92"; }
        }

        /// <summary> 
        /// The StateImageIndex property for the ITrlImages interface
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// HelpFile property for ITrlHelpTopic interface
        /// </summary>
        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
        /// <summary>
        /// Returns the type of the FilterInfo used by this trl.
        /// </summary>
        public override Type FilterInfoType
        {
            // The filter reuses the distinct type filter info, since both come from
            // SysCat.Datatypes.
            get { return typeof(DistinctTypeFilterInfoLUW); }
        }

        /// <summary>
        /// Produce a data object which is encapsulated by this trl and caches the
        /// unfiltered data.
        /// </summary>
        /// <param name="data">Data returned from existing trl query.</param>
        /// <returns>Data object which encapsulates the data.</returns>
        protected override object EncapsulateData(object data)
        {
            // The cache keeps the unfiltered data, so filters can be applied again without a
            // query.
            return new FilterLiveCache(this, data);
        }

        #region ITrlExtended Members

        public bool AvailableInSchema(string schema)
        {
            return true; // structured types can be created anywhere
        }

        public bool SupportsAllSchemas
        {
            get { return true; }
        }

        #endregion

        #region ITrlTypeExtended Members


        public bool SupportsColumnCategories
        {
            get { return false; }
        }

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            // Structured types are shown under the same datatype folder as distinct types.
            get { return DistinctTypeListTrl.DatatypeFolder; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlExtraColumnsAvailable members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> result = new List<TrlExtraColumn>();
                // Each key is the column position in the select list. For example, "1" is
                // TypeSchema and "7" is Remarks.
                result.Add(new SimpleExtraColumn(GlobalString.Schema, "1", false));
                result.Add(new SimpleExtraColumn(DB2Captions.Definer, "2", false));
                result.Add(new SimpleExtraColumn(DB2Captions.Created, "3", false));
                result.Add(new SimpleExtraColumn(DB2Captions.Length, "4", false));
                result.Add(new SimpleExtraColumn(Global.GetString("Source Schema"), "5", false));
                result.Add(new SimpleExtraColumn(Global.GetString("Source Name"), "6", false));
                result.Add(new SimpleExtraColumn(DB2Captions.Remarks, "7", false));

                return result;
            }
        }

        #endregion
    }
}
