/*
 * Lists DB2 global variables that have no VARMODULEID, either for the one schema in the TRL or
 * across all schemas. The constructor picks one of two static queries that Init builds, and
 * CreateTrl turns each result row into a GlobalVariableTrl. For full row fetches the adapter gets
 * a hook that translates the VALID, PUBLISHED and READONLY codes into localized yes/no text before
 * each row reaches the table. Extra columns, the help topic and the filter type are offered only
 * when the connection type is "DB2".
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.GlobalVariable
{
    public class GlobalVariableListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlExtraColumnsAvailable, ITrlHelpTopic, ITrlTypeExtended, ITrlType
    {
        private readonly int imageIndex;
        private static Sql sqlGlobalVariables;
        private static Sql sqlGlobalVariablesAll;
        /// <summary>
        /// The two queries differ only in the schema condition and the sort order. CreateTrl relies
        /// on SCHEMA and NAME being columns 0 and 1 in both, and so do the extra-column indexes.
        /// </summary>
        private const string strGlobalVariables = @"SELECT {{Count(Start)}} VARSCHEMA as SCHEMA, VARNAME as NAME, OWNER, CREATE_TIME, 
         VALID, PUBLISHED, READONLY, REMARKS {{Count(End)}} 
      FROM SYSCAT.VARIABLES 
      WHERE VARMODULEID IS NULL AND VARSCHEMA = ? 
      {{Filter}}   
      {{Count(Start)}} ORDER BY VARNAME {{Count(End)}}
      FOR FETCH ONLY WITH UR";
        private const string strGlobalVariablesAll = @"SELECT {{Count(Start)}} VARSCHEMA as SCHEMA, VARNAME as NAME, OWNER, CREATE_TIME, 
         VALID, PUBLISHED, READONLY, REMARKS {{Count(End)}} 
      FROM SYSCAT.VARIABLES 
      WHERE VARMODULEID IS NULL 
      {{Filter}}   
      {{Count(Start)}} ORDER BY VARSCHEMA, VARNAME {{Count(End)}}
      FOR FETCH ONLY WITH UR";

        public GlobalVariableListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
		{
            // With a schema, the single ? gets it and the description names it. Without one, no
            // parameters are set and the all-schemas query sorts by schema first.
            if (Parser.Schema != null)
            {
                Sql = sqlGlobalVariables;
                Parameters = new object[] { parser.Schema };
                Description = Global.GetString("{0} {1}", GlobalString.GlobalVariables, Parser.Schema);
            }
            else
            {
                Sql = sqlGlobalVariablesAll;
            }
            imageIndex = 751;
		}

		public GlobalVariableListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
		{
		}

        public override string Name
        {
            get { return GlobalString.GlobalVariables; }
        }

		public static void Init()
		{
            // Both queries are registered for DB2 9.7.
            sqlGlobalVariables = new Sql(typeof(GlobalVariableListTrl), "ShowGlobalVariables", "Show Global Variables", strGlobalVariables, "DB2", "9.7");
            sqlGlobalVariablesAll = new Sql(typeof(GlobalVariableListTrl), "ShowGlobalVariablesAll", "Show Global Variables for all schemas", strGlobalVariablesAll, "DB2", "9.7");
		}

        protected override ITrl CreateTrl(FastRow row)
        {
            TrlParser trlParserObj = new TrlParser(this);
            // Trailing blanks are removed from the catalog values before they go into the child
            // TRL.
            trlParserObj.Schema = row[0].ToString().TrimEnd();
            trlParserObj.DatabaseObject = row[1].ToString().TrimEnd();
            GlobalVariableTrl variable = new GlobalVariableTrl(trlParserObj.Trl, Connection);
            // In the all-schemas list each child shows its schema, because the same variable name
            // can appear in several schemas.
            if (Parser.Schema == null)
            {
                variable.ShowSchema = true;
            }
            return variable;
        }

        /// <summary>
        /// Extra columns are offered only for the "DB2" connection type. Each index string is the
        /// zero-based position in the SELECT list, so "0" is SCHEMA and "1" is NAME. Keep these in
        /// step with both queries.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>();

                if (Connection.Type == "DB2")
                {
                    columns.Add(new SimpleExtraColumn(GlobalString.Schema, "0", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Owner, "2", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "3", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Valid, "4", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Published, "5", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.ReadOnly, "6", false));
                    columns.Add(new SimpleExtraColumn(GlobalString.Remarks, "7", false));
                }

                return columns;
            }
        }

        /// <summary>
        /// dbNoYes and ReadOnlyValues each line up by index with glblNoYes. N pairs with No and Y
        /// with Yes, while for READONLY N pairs with No and C with Yes.
        /// </summary>
        private static readonly string[] dbNoYes = {"N", "Y"};
        private static readonly string[] glblNoYes = { GlobalString.No, GlobalString.Yes };
        private static readonly string[] ReadOnlyValues = { "N", "C" };
        /// <summary>
        /// Column positions are cached on the first processed row, and -1 means not looked up yet
        /// or not present. If VALID is missing from the table, the lookup runs again for every row.
        /// </summary>
        private int validIndex = -1;
        private int publishedIndex = -1;
        private int readonlyIndex = -1;
        protected override Quest.Toad.Db.ToadDataAdapter CreateAdapter(System.Data.IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            ToadDataAdapter adapter = base.CreateAdapter(connection, filterInfo, countOnly);
            // Count-only adapters don't get the hook, so only full row fetches are translated.
            if (!countOnly)
            {
                adapter.PrePostProcess += ProcessNewRow;
            }
            return adapter;
        }

        private void ProcessNewRow(Object sender, ToadDataAdapter.PrePostProcessArgs args)
        {
            // Data holds the row's values and is changed in place before the row lands in the
            // table.
            object[] data = args.Data;
            FastTable table = args.Table;
            if(validIndex < 0)
            {
                validIndex = table.Columns.IndexOf("VALID");
                publishedIndex = table.Columns.IndexOf("PUBLISHED");
                readonlyIndex = table.Columns.IndexOf("READONLY");
            }

            if (validIndex >= 0)
            {
                // Trailing blanks are trimmed first so that a padded code still matches the lookup
                // arrays.
                data[validIndex] = DBUtil.ReplaceColumnValue(data[validIndex].ToString().TrimEnd(), dbNoYes, glblNoYes);
            }
            if (publishedIndex >= 0)
            {
                data[publishedIndex] = DBUtil.ReplaceColumnValue(data[publishedIndex].ToString().TrimEnd(), dbNoYes, glblNoYes);
            }
            if (readonlyIndex >= 0)
            {
                // READONLY uses its own code pair, N and C, mapped onto the same localized No and
                // Yes.
                data[readonlyIndex] = DBUtil.ReplaceColumnValue(data[readonlyIndex].ToString().TrimEnd(), ReadOnlyValues, glblNoYes);
            }
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            // Connections of any type other than DB2 get no help topic.
            get { return Connection.Type == "DB2" ? "Global_Variables\\Global_Variables.htm" : null; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion ITrlHelpTopic Members

        public override Type FilterInfoType
        {
            get
            {
                // Other connection types get a null filter type and no DB2 filter.
                return Connection.Type == "DB2" ? typeof(GlobalVariableFilterInfo) : null;
            }
        }

        protected override object EncapsulateData(object data)
        {
            // Wraps fetched data in a FilterLiveCache tied to this node.
            return new FilterLiveCache(this, data);
        }

        #region ITrlTypeExtended Members

        /// <summary>
        /// Declared with new, so it hides the base member; calls through this type or the interface
        /// answer true for any schema.
        /// </summary>
        public new bool AvailableInSchema(string schema)
        {
            return true;
        }

        /// <summary>
        /// Together with the schema-less constructor path, this lets the list run across all
        /// schemas.
        /// </summary>
        public bool SupportsAllSchemas
        {
            get { return true; }
        }

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        public bool SupportsColumnCategories
        {
            get { return false; }
        }

        #endregion //ITrlTypeExtended Members
    }
}
