/*
 * Builds the list of DB2 aliases, either for one schema or for every schema on the connection, and
 * turns each result row into a child alias node. Init must run first: it fills two static Sql
 * objects, each holding one query text per connection type and version string. The constructor
 * only picks one of those objects and binds its parameter. The remaining members tell the
 * surrounding framework how to filter the list, which filter info class to use, which images and
 * help to show, and which extra columns it can read from the row positions the queries return.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Alias
{

    /// <summary>
    /// Row positions matter across this class. The DB2 queries return tabname(0), tabschema(1),
    /// definer(2), base_tabname(3), base_tabschema(4), type(5), create_time(6), STATUS(7),
    /// remarks(8) and alias_type(9). The DB2ZOS queries return NAME(0), CREATOR(1), LOCATION(2),
    /// TBCREATOR(3), TBNAME(4), CREATEDTS(5), STATUS(6) and REMARKS(7). CreateTrl and
    /// ExtraColumnsAvailable index into these layouts.
    /// </summary>
    public sealed class AliasListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlListSource, ITrlHelpTopic,
                                      ITrlExtraColumnsAvailable, ITrlTypeExtended, ITrlType
    {
        /// <summary>
        /// Query used when the path names a schema; it has one ? placeholder bound to that schema.
        /// It stays null until Init runs.
        /// </summary>
        private static Sql sqlAliasList;
        /// <summary>
        /// Query used when no schema is given; it has no ? placeholder, so the constructor sets no
        /// Parameters for it.
        /// </summary>
        private static Sql sqlAliasListAll;
        /// <summary>
        /// Chooses between the two static queries by whether the parser found a schema. It only
        /// copies the static references, so Init must have run before any instance is created.
        /// </summary>
        public AliasListTrl(string trl, TrlParser parser, IConnection conn): base(trl, conn)
        {
            if (parser.Schema != null)
            {
                // The single parameter fills the 'tabSchema = ?' or 'CREATOR = ?' test of the
                // schema query.
                Parameters = new object[] { parser.Schema };
                Sql = sqlAliasList;
                Description = Global.GetString("Aliases {0}", parser.Schema);
            }
            else
            {
                // With no schema the all-aliases query runs, and Parameters is not assigned here.
                Sql = sqlAliasListAll;
                Description = Global.GetString("Aliases");
            }
        }

        /// <summary>
        /// Overload that parses the path itself before delegating.
        /// </summary>
        public AliasListTrl(string trl, IConnection conn): this(trl, new TrlParser(trl), conn)
        {
        }

        /// <summary>
        /// Returns the same localized text whatever the schema, unlike Description, which includes
        /// the schema.
        /// </summary>
        public override string Name
        {
            get
            {
                return Global.GetString("Aliases");
            }
        }

        /// <summary>
        /// Registers the query texts on the two static Sql objects. Each Add attaches another text
        /// tagged with a connection type and version string, so one Sql carries the DB2 8.1, DB2
        /// 9.7 and DB2ZOS forms and the constructor needs no version checks.
        /// </summary>
        public static void Init()
        {
            // DB2 8.1 form: lists table aliases only, each tagged 'T' in alias_type. The left
            // outer join keeps an alias whose base table is missing and labels its type 'Table
            // alias/no base'; otherwise the type stays a raw catalog code, which
            // BaseObjTypeExtraColumn turns into text. The {{Filter}} marker follows the schema
            // test, so filter text starting with AND extends that WHERE clause.
            sqlAliasList = new Sql(typeof(AliasListTrl),
                                   "ListAliases",
                                   "ListAliases",
                                   @"
WITH ALIASES (tabname, tabschema, definer, base_tabname, base_tabschema, type, create_time, STATUS, remarks, alias_type) as
    (select a.tabname, a.tabschema, a.definer, a.base_tabname, a.base_tabschema,
     case when (t.type is null) then 'Table alias/no base' else t.type end as type,
     a.create_time, a.status, a.remarks, 'T' as alias_type
    from syscat.tables a
    left outer join syscat.tables t on a.base_tabschema = t.tabschema and a.base_tabname = t.tabname
    where a.type = 'A')

select {{Count(Start)}}
tabname, tabschema, definer, base_tabname, base_tabschema, type, create_time, STATUS, remarks, alias_type
{{Count(End)}}
from ALIASES t
where tabSchema = ?
 {{Filter}}
{{Count(Start)}} order by tabname, tabschema {{Count(End)}}
for fetch only with UR", "DB2", "8.1");

            // DB2 9.7 form: unions table, module and sequence aliases into the same ten columns,
            // tagging them 'T', 'M' and 'S' in alias_type, which CreateTrl puts into each child
            // path. Status and base type are already turned into text here, and module and
            // sequence rows report STATUS as 'N/A'.
            sqlAliasList.Add(@"
WITH ALIASES
    (tabname, tabschema, definer, base_tabname, base_tabschema, type, create_time, STATUS, remarks, alias_type) as
    (select a.tabname, a.tabschema, a.definer, a.base_tabname, a.base_tabschema,
    case when t.type is null then 'Table / no object'
    --     when t.type = 'A' then 'Alias'
    --     when t.type = 'V' then 'View'
    --     when t.type = 'N' then 'Nickname'
    --     when t.type = 'T' then 'Table'
         else t.type end as type,
    a.create_time,
    case a.status when 'C' then 'Check Pending' when 'N' then 'Normal' when 'X' then 'Inoperative' end as STATUS,
    a.remarks, 'T' as alias_type
    from syscat.tables a
    left outer join syscat.tables t on a.base_tabschema = t.tabschema and a.base_tabname = t.tabname
    where a.type = 'A'
    union all
    select m.modulename as tabname, m.moduleschema as tabschema, m.owner as definer,
    m.base_modulename as base_tabname, m.base_moduleschema as base_tabschema,
    case when mt.moduletype is null then 'Module / no object'
         when mt.moduletype = 'A' then 'Module alias'
         when mt.moduletype = 'M' then 'Module'
         when mt.moduletype = 'P' then 'PL SQL package'
         else mt.moduletype end as type,
     m.create_time, 'N/A' as STATUS, m.remarks, 'M' as alias_type
    from syscat.modules m
    left outer join syscat.modules mt on m.base_moduleschema = mt.moduleschema and m.base_modulename = mt.modulename
    where m.moduletype = 'A'
    union all
    select s.seqname as tabname, s.seqschema as tabschema, s.definer as definer,
    s.base_seqname as base_tabname, s.base_seqschema as base_tabschema,
    case when st.seqtype is null then 'Sequence / no object'
         when st.seqtype = 'A' then 'Sequence alias'
         when st.seqtype = 'I' then 'Identity sequence'
         when st.seqtype = 'S' then 'Sequence'
         else st.seqtype end as type,
    s.create_time, 'N/A' as STATUS, s.remarks, 'S' as alias_type
    from syscat.sequences s
    left outer join syscat.sequences st on s.base_seqschema = st.seqschema and s.base_seqname = st.seqname
    where s.seqtype = 'A')

select {{Count(Start)}}
tabname, tabschema, definer, base_tabname, base_tabschema, type, create_time, STATUS, remarks, alias_type
{{Count(End)}}
from ALIASES t
where tabSchema = ?
 {{Filter}}
{{Count(Start)}} order by tabname, tabschema {{Count(End)}}
for fetch only with UR", "DB2", "9.7");

            // DB2ZOS form: reads SYSIBM.SYSTABLES and returns eight columns with no alias_type,
            // which is why CreateTrl appends a constant 'T' segment for this connection type.
            // CREATOR is the column bound to the schema placeholder.
            sqlAliasList.Add(@"SELECT {{Count(Start)}} NAME, SYSIBM.RTRIM(CREATOR) as CREATOR, SYSIBM.RTRIM(LOCATION) as LOCATION, SYSIBM.RTRIM(TBCREATOR) as TBCREATOR, TBNAME, CREATEDTS, case STATUS when 'I' then 'Incomplete' when 'X' then 'Complete (with Primary Key)' when 'R' then 'Error' else 'Complete' end as STATUS, REMARKS {{Count(End)}} FROM SYSIBM.SYSTABLES WHERE CREATOR = ? AND TYPE = 'A' {{Filter}} {{Count(Start)}} ORDER BY NAME {{Count(End)}} FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // All-schema counterpart of the DB2 8.1 query. There is no schema test here, so 'Where
            // 1 = 1' gives the {{Filter}} marker a WHERE clause to append AND conditions to.
            sqlAliasListAll = new Sql(typeof(AliasListTrl),
                                   "ListAllAliases",
                                   "List all aliases in the server instance",
                                   @"WITH ALIASES (tabname, tabschema, definer, base_tabname, base_tabschema, type, create_time, STATUS, remarks, alias_type) as (select a.tabname, a.tabschema, a.definer, a.base_tabname, a.base_tabschema,  case when (t.type is null) then 'Table alias/no base' else t.type end as type, a.create_time, a.status, a.remarks, 'T' as alias_type from syscat.tables a left outer join syscat.tables t on a.base_tabschema = t.tabschema and a.base_tabname = t.tabname where a.type = 'A') select {{Count(Start)}} tabname, tabschema, definer, base_tabname, base_tabschema, type, create_time, STATUS, remarks, alias_type {{Count(End)}} from ALIASES Where 1 = 1  {{Filter}} {{Count(Start)}} order by tabname, tabschema {{Count(End)}} for fetch only with UR", "DB2", "8.1");

            // All-schema DB2 9.7 form with the same three-way union. It sorts by tabname alone,
            // whereas the other forms also sort by tabschema.
            sqlAliasListAll.Add(@"WITH ALIASES (tabname, tabschema, definer, base_tabname, base_tabschema, type, create_time, STATUS, remarks, alias_type) as (select a.tabname, a.tabschema, a.definer, a.base_tabname, a.base_tabschema, case when t.type is null then 'Table alias/no base'      else t.type end as type, a.create_time, case a.status when 'C' then 'Check Pending' when 'N' then 'Normal' when 'X' then 'Inoperative' end as STATUS, a.remarks, 'T' as alias_type from syscat.tables a left outer join syscat.tables t on a.base_tabschema = t.tabschema and a.base_tabname = t.tabname where a.type = 'A' union all select m.modulename as tabname, m.moduleschema as tabschema, m.owner as definer, m.base_modulename as base_tabname, m.base_moduleschema as base_tabschema, case when mt.moduletype is null then 'Module / no object'      when mt.moduletype = 'A' then 'Module alias'      when mt.moduletype = 'M' then 'Module'      when mt.moduletype = 'P' then 'PL SQL package'      else mt.moduletype end as type,  m.create_time, 'N/A' as STATUS, m.remarks, 'M' as alias_type from syscat.modules m left outer join syscat.modules mt on m.base_moduleschema = mt.moduleschema and m.base_modulename = mt.modulename where m.moduletype = 'A' union all select s.seqname as tabname, s.seqschema as tabschema, s.definer as definer, s.base_seqname as base_tabname, s.base_seqschema as base_tabschema, case when st.seqtype is null then 'Sequence / no object'      when st.seqtype = 'A' then 'Sequence alias'      when st.seqtype = 'I' then 'Identity sequence'      when st.seqtype = 'S' then 'Sequence'      else st.seqtype end as type, s.create_time, 'N/A' as STATUS, s.remarks, 'S' as alias_type from syscat.sequences s left outer join syscat.sequences st on s.base_seqschema = st.seqschema and s.base_seqname = st.seqname where s.seqtype = 'A') select {{Count(Start)}} tabname, tabschema, definer, base_tabname, base_tabschema, type, create_time, STATUS, remarks, alias_type {{Count(End)}} from ALIASES Where 1 = 1  {{Filter}} {{Count(Start)}} order by tabname {{Count(End)}} for fetch only with UR", "DB2", "9.7");

            // All-schema DB2ZOS form: the same eight columns as the schema form, without the
            // CREATOR test.
            sqlAliasListAll.Add(@"SELECT {{Count(Start)}} NAME, SYSIBM.RTRIM(CREATOR) as CREATOR, SYSIBM.RTRIM(LOCATION) as LOCATION, SYSIBM.RTRIM(TBCREATOR) as TBCREATOR, TBNAME, CREATEDTS, case status when 'C' then 'Check Pending' when 'N' then 'Normal' when 'X' then 'Inoperative' end as STATUS, REMARKS {{Count(End)}} FROM SYSIBM.SYSTABLES WHERE TYPE = 'A' {{Filter}} {{Count(Start)}} ORDER BY NAME {{Count(End)}} FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
        }

        /// <summary>
        /// Builds each child's path from the row. With no schema in this node's path, the child
        /// path adds a schema segment and the child shows its schema; otherwise only the name, and
        /// on DB2 the alias type, follow Location. Every segment is right-trimmed and passed
        /// through TrlParser.Encode before being joined with '/'. For example, on DB2 with no
        /// schema, tabschema 'APP ', tabname 'ORD' and alias_type 'S' give Location + '/APP/ORD/S'
        /// when encoding leaves those names unchanged.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            AliasTrl trl = null;
            if (base.Parser.Schema == null)
            {
                // Only the DB2 connection type has the alias_type column at position 9; every
                // other connection type gets a constant 'T' segment.
                if (Connection.Type == "DB2")
                {
                    // 1 - TabSchema
                    // 0 - TabName
                    // 2 - definer
                    // 3 - baseTabname
                    // 4 - baseTabSchema
                    // 9 - alias_type
                    trl = new AliasTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[9].ToString().TrimEnd()), Connection);
                    // This list spans schemas, so the child is told to show its schema; the
                    // schema-scoped branches leave ShowSchema untouched.
                    trl.ShowSchema = true;
                }
                else
                {
                    trl = new AliasTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()) + "/T", Connection);
                    trl.ShowSchema = true;
                }
            }
            else
            {
                if (Connection.Type == "DB2")
                {
                    // The schema is already part of Location here, so only the name and the alias
                    // type are added.
                    trl = new AliasTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[9].ToString().TrimEnd()), Connection);
                }
                else
                {
                   trl = new AliasTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()) + "/T", Connection);
                }
            }
            return trl;
        }

        /// <summary>
        /// Wraps the fetched data in a FilterLiveCache that is given this node as well as the data.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        #region Filtering
        /// <summary>
        /// Picks the filter info class by connection type: AliasFilterInfo for DB2ZOS,
        /// AliasFilterInfoLUW for DB2, and the base class's choice for any other type.
        /// </summary>
        public override Type FilterInfoType
        {
            get
            {
                if (Connection.Type == "DB2ZOS")
                {
                    return typeof(AliasFilterInfo);
                }
                if (Connection.Type == "DB2")
                {
                    return typeof(AliasFilterInfoLUW);
                }
                return (base.FilterInfoType);
            }
        }

        /// <summary>
        /// Returns AND as the filter connector. Every query places {{Filter}} after an existing
        /// WHERE test, either the schema test or 1 = 1, so the appended conditions follow it.
        /// </summary>
        protected override string FilterString
        {
            get
            {
                return "AND";
            }
        }

        #endregion Filtering

        #region ITrlImages implementation
        /// <summary>
        /// Constant image index for alias lists; SelectedImageIndex reuses it.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return 109;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return this.ImageIndex;
            }
        }


        /// <summary>
        /// Returns -1 for every instance instead of an index into the images.
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion ITrlImages implementation

        #region ITrlListSource implementation

        /// <summary>
        /// Always reports that this node supplies a list.
        /// </summary>
        public bool Sources
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Caption follows Name, so it is the localized 'Aliases' text and never includes the
        /// schema.
        /// </summary>
        public string Caption
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Null: no deeper location is offered from this list.
        /// </summary>
        public string DeeperTrlLocation
        {
            get
            {
                return null;
            }
        }

        #endregion ITrlListSource implementation

        #region ITrlHelpTopic

        public string HelpTopic
        {
            get
            {
                return "1";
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


        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Builds a new list on each read. The string ids are result column positions: DB2 shows
        /// positions 1 to 4 and 6 to 8, with the type column shown through BaseObjTypeExtraColumn,
        /// and DB2ZOS shows positions 1 to 7. Any other connection type gets an empty list.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> list = new List<TrlExtraColumn>();

                if (this.Connection.Type == "DB2")
                {
                    list.Add(new SimpleExtraColumn(GlobalString.Schema,  "1", false));
                    list.Add(new SimpleExtraColumn(Util.Global.GetString("Definer"),  "2", false));
                    list.Add(new SimpleExtraColumn(Util.Global.GetString("Base Object Name"),  "3", false));
                    list.Add(new SimpleExtraColumn(Util.Global.GetString("Base Object Schema"),  "4", false));
                    if (this.Connection.Version >= Constants.Versions.V97)
                    {
                        list.Add(new BaseObjTypeExtraColumn("Base Object Type"));
                    }
                    else
                    {
                        list.Add(new BaseObjTypeExtraColumn("Base Object Type"));
                    }
                    list.Add(new SimpleExtraColumn(Util.Global.GetString("Created"),  "6", false));
                    list.Add(new SimpleExtraColumn(Util.Global.GetString("Status"),  "7", false));
                    list.Add(new SimpleExtraColumn(GlobalString.Remarks,  "8", false));
                }
                else if (this.Connection.Type == "DB2ZOS")
                {
                    list.Add(new SimpleExtraColumn(GlobalString.Creator,  "1", false));
                    list.Add(new SimpleExtraColumn(GlobalString.Location,  "2", false));
                    list.Add(new SimpleExtraColumn(Util.Global.GetString("Base Object Creator"),  "3", false));
                    list.Add(new SimpleExtraColumn(Util.Global.GetString("Base Object Name"), "4", false));
                    list.Add(new SimpleExtraColumn(GlobalString.CreatedTime,  "5", false));
                    list.Add(new SimpleExtraColumn(GlobalString.Status, "6", false));
                    list.Add(new SimpleExtraColumn(GlobalString.Remarks, "7", false));
                }
               return list;
            }

        }


        /// <summary>
        /// Extra column that reads the base object type by column name rather than position and
        /// maps the catalog codes in TYPE to readable text.
        /// </summary>
        private sealed class BaseObjTypeExtraColumn : TrlExtraColumn
        {

            /// <summary>
            /// The argument is the column name, which Caption and Id both return.
            /// </summary>
            public BaseObjTypeExtraColumn(string type)
                : base(type, true)
            {
            }

            public override string Caption
            {
                get { return Name; }
            }

            public override string Id
            {
                get { return Name; }
            }

            /// <summary>
            /// Looks up TYPE by name and trims it before matching, so a padded code such as 'V '
            /// still maps to View. Text that the DB2 9.7 queries already produce, such as 'Sequence
            /// alias' or 'Table alias/no base', matches no case.
            /// </summary>
            public override object GetColumnValue(ITrl trl, FastRow row, int currentExtraColumnIndex)
            {
                string tmp = row["TYPE"].ToString().Trim();

                switch (tmp)
                {
                    case "A": return "Alias";
                    case "F": return "Function";
                    case "N": return "Nickname";
                    case "O": return "Privilege";
                    case "I": return "Index";
                    case "R": return "Structured Type";
                    case "S": return "MQ Table";
                    case "X": return "Auxiliary Table";
                    case "T": return "Table";
                    case "U": return "Typed Table";
                    case "H": return "Hierarchy Table";
                    case "V": return "View";
                    case "W": return "Typed View";
                    case "P": return "Procedure";
                    case "K": return "Package";
                    case "PK": return "Primary Key";
                    case "FK": return "Foreign Key";
                    case "CC": return "Check";
                    case "UC": return "Unique";
                    case "TS": return "Tablespace";
                    case "DB": return "Database";
                    case "SQ": return "Sequence";
                }
                // Any value without a case is shown as its trimmed raw text.
                return (row["TYPE"].ToString().Trim());

            }
        }


        #endregion

        #region ITrlType Members
        /// <summary>
        /// Accepts every schema.
        /// </summary>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        /// <summary>
        /// True, matching the constructor, which lists aliases in all schemas when the path has no
        /// schema.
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
        #endregion ITrlType Members

        #region ITrlColumnCategories Members
        /// <summary>
        /// Column categories are not offered for this list.
        /// </summary>
        public bool SupportsColumnCategories
        {
            get { return false; }
        }
        #endregion ITrlColumnCategories Members
    }
}
