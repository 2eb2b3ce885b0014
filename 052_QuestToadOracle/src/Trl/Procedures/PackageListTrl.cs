/*
 * Lists packages, either for one schema or for every schema the connection can see. The
 * constructor picks the query by whether the parsed location has a schema. CreateTrl builds a
 * PackageTrl from each result row, and fetched data is wrapped in a FilterLiveCache. Init must run
 * first, because both Sql objects have no text until it does.
 */
using System;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using System.Collections.Generic;

namespace Quest.Toad.Oracle.Trl.Procedures
{
    public class PackageListTrl : SqlTrl, ITrlImages, ITrlHelpTopic, ITrlListSource, ITrlExtraColumnsAvailable, ITrlTypeExtended
    {
        /// <summary>
        /// Set only in the single-schema case; otherwise it keeps its default of 0.
        /// </summary>
        private int imageIndex;

        /// <summary>
        /// Created inside Init, so it is null before Init runs, and a constructor called earlier
        /// assigns null to Sql.
        /// </summary>
        private static Sql ListAllPackagesSql;

        private static readonly Sql ListPackages = new Sql(
            typeof (PackageListTrl), "ListPackages", "Show packages");

        public PackageListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // Tests the base Parser's schema, while the parameter below comes from the parser
            // argument. With a schema, the one parameter fills every :f1 in the query.
            if (Parser.Schema != null)
            {
                Name = Global.GetString("Packages");
                Parameters = new object[]
                             {parser.Schema};
                Description = string.Format("{0} {1}", Name, parser.Schema);
                Sql = ListPackages;
                imageIndex = 94;
            }
            else
            {
                // The all-schemas query has no binds, so Parameters and imageIndex are left unset.
                Sql = ListAllPackagesSql;
                Description = GlobalString.Packages;
            }
        }

        /// <summary>
        /// Builds the parser from the location string itself.
        /// </summary>
        public PackageListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
        }

        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        /// <summary>
        /// The getter ignores the value the constructor assigns and always returns
        /// GlobalString.Packages.
        /// </summary>
        public override string Name
        {
            get { return GlobalString.Packages; }
        }

        /// <summary>
        /// Registers 9.0 and 8.1 variants of the single-schema query with lowercase "dba" or "all".
        /// For example, "SYS.{0}_objects" becomes "SYS.dba_objects". The all-schemas query has only
        /// 8.1 entries.
        /// </summary>
        public static void Init()
        {
            ListPackages.Add(string.Format(sqlPackages9i, "dba"), "Oracle", "9.0", "DBA");
            ListPackages.Add(string.Format(sqlPackages9i, "all"), "Oracle", "9.0", "NONDBA");

            ListPackages.Add(string.Format(sqlPackages8i, "dba"), "Oracle", "8.1", "DBA");
            ListPackages.Add(string.Format(sqlPackages8i, "all"), "Oracle", "8.1", "NONDBA");

            ListAllPackagesSql = new Sql(typeof(FunctionListTrl), "ListAllPackages", "List all functions in the server instance");
            ListAllPackagesSql.Add(string.Format(listAllPackages, "dba"), "Oracle", "8.1", "DBA");
            ListAllPackagesSql.Add(string.Format(listAllPackages, "all"), "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// In all-schemas mode the location takes the owner from column 8 and the name from column
        /// 0, both trimmed, for example Location + "/SCOTT/PKG_A", and the schema is shown. In
        /// schema mode only the name is appended, and the row is passed on to PackageTrl.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            PackageTrl tr;
            if (Parser.Schema == null)
            {
                tr = new PackageTrl(Location + "/" + TrlParser.Encode(row[8].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                tr.ShowSchema = true;
            }
            else
            {
                tr = new PackageTrl(Location + "/" + TrlParser.Encode(row[0]), Connection, row);
            }
            return tr;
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
            get { return ""; }
        }

        public string HelpFile
        {
            get { return ""; }
        }

        #endregion

        #region ITrlListSource Members

        public bool Sources
        {
            get { return true; }
        }

        public string Caption
        {
            get { return Description; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }

        #endregion

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Builds a new list on each read. "STATUS_1" refers to a column by name. "3" is the
        /// 0-based position of last_ddl_time in both single-schema queries.
        /// </summary>
        public virtual List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> result = new List<TrlExtraColumn>();
                result.Add(new SimpleExtraColumn(Global.GetString("Status"), "STATUS_1", false));
                result.Add(new SimpleExtraColumn(Global.GetString("Last DDL"), "3", false));
                return result;
            }
        }

        #endregion


        #region ITrlTypeExtended Members

        /// <summary>
        /// Packages are offered in any schema, and for all schemas at once.
        /// </summary>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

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

        #endregion

        /// <summary>
        /// Columns in order: name 0, type 1, valid 2, last_ddl_time 3, object_id 4, created 5,
        /// debuginfo 6, AUTHID 7, STATUS_1 8. A package is invalid if its spec or its body status
        /// is not VALID, and a missing status counts as VALID. debuginfo defaults to 'false' and
        /// AUTHID to CURRENT_USER.
        /// </summary>
        private static string sqlPackages9i =
"SELECT o.object_name, o.object_type, CASE WHEN (o.valid1 = 'false') THEN 'false' " +
   "WHEN (o.valid2 = 'false')  THEN 'false' ELSE 'true' END valid, o.last_ddl_time, o.object_id, o.created, " +
 "NVL((SELECT DECODE (NVL (c.debuginfo, 'F'), 'T', 'true', 'F', 'false') FROM SYS.all_probe_objects c WHERE c.object_id = o.object_id), 'false') debuginfo, " +
"(SELECT distinct NVL (p.AUTHID, 'CURRENT_USER') AUTHID FROM SYS.{0}_procedures p WHERE owner = :f1 and p.object_name(+) = o.object_name) AUTHID " + 
 ", CASE WHEN (o.valid1 = 'false') THEN 'INVALID' WHEN (o.valid2 = 'false')  THEN 'INVALID' ELSE 'VALID' END  STATUS_1 " +
 "FROM (SELECT a.object_name, a.object_type, DECODE (NVL (a.status, 'VALID'), 'VALID', 'true', 'false') valid1, " +
 "(SELECT DECODE (NVL (b.status, 'VALID'), 'VALID', 'true', 'false') FROM SYS.{0}_objects b WHERE b.owner = :f1 and b.object_type(+) = 'PACKAGE BODY' AND a.owner = b.owner(+) " +
"AND a.object_name = b.object_name(+)) valid2, a.last_ddl_time, a.object_id, a.created, a.status " +
  "FROM SYS.{0}_objects a WHERE a.owner = :f1 AND a.object_type = 'PACKAGE') o ORDER BY 2, 1";

        /// <summary>
        /// Same test as the 9i query, but STATUS_1 is at 6, debuginfo at 7, and AUTHID is always
        /// null at 8.
        /// </summary>
        private static string sqlPackages8i =
"SELECT o.object_name, o.object_type, CASE WHEN (o.valid1 = 'false') THEN 'false' " +
   "WHEN (o.valid2 = 'false')  THEN 'false' ELSE 'true' END valid, o.last_ddl_time, o.object_id, o.created, " +
   "CASE WHEN (o.valid1 = 'false') THEN 'INVALID' WHEN (o.valid2 = 'false')  THEN 'INVALID' ELSE 'VALID' END  STATUS_1 , " +
 "NVL((SELECT DECODE (NVL (c.debuginfo, 'F'), 'T', 'true', 'F', 'false') FROM SYS.all_probe_objects c WHERE c.object_id = o.object_id), 'false') debuginfo, " +
"null AUTHID FROM (SELECT a.object_name, a.object_type, DECODE (NVL (a.status, 'VALID'), 'VALID', 'true', 'false') valid1, " +
 "(SELECT DECODE (NVL (b.status, 'VALID'), 'VALID', 'true', 'false') FROM SYS.{0}_objects b WHERE b.owner = :f1 and b.object_type(+) =  'PACKAGE BODY' AND a.owner = b.owner(+) " +
"AND a.object_name = b.object_name(+)) valid2, a.last_ddl_time, a.object_id, a.created, a.status " +
"FROM SYS.{0}_objects a WHERE a.owner = :f1 AND a.object_type = 'PACKAGE') o ORDER BY 2, 1";

        /// <summary>
        /// Reads the {0}_objects view chosen by privilege level. The owner is selected last so that CreateTrl
        /// can read it at index 8.
        /// </summary>
        private static string listAllPackages =
                            @"SELECT o.object_name, o.object_type, 
   CASE WHEN (DECODE (NVL (o.status, 'VALID'), 'VALID', 'true', 'false') = 'false') THEN 'false' 
   WHEN ((SELECT DECODE (NVL (b.status, 'VALID'), 'VALID', 'true', 'false') FROM SYS.{0}_objects b WHERE b.object_type(+) =  'PACKAGE BODY' AND o.owner = b.owner(+) 
AND o.object_name = b.object_name(+)) = 'false')   THEN 'false' ELSE 'true' END valid, 
   o.last_ddl_time, o.object_id, o.created, 
   (SELECT DECODE (NVL (c.debuginfo, 'F'), 'T', 'true', 'F', 'false') FROM SYS.all_probe_objects c WHERE c.object_id = o.object_id) debuginfo, 
   (SELECT distinct NVL (p.AUTHID, 'CURRENT_USER') AUTHID FROM SYS.{0}_procedures p WHERE p.owner = o.owner AND p.object_name(+) = o.object_name) AUTHID, 
   owner 
 FROM SYS.{0}_objects o 
 WHERE o.object_type = 'PACKAGE' 
 ORDER BY owner, object_type";
    }
}
