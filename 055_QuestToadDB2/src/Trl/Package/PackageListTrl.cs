/*
 * Lists DB2 packages, either in one schema or across the whole server, for LUW connections (type
 * "DB2") and z/OS connections (type "DB2ZOS"). Init builds the static Sql objects from three query
 * texts, and the constructor chooses among them by whether a schema was parsed from the trl and by
 * connection type. For full fetches, CreateAdapter hooks ProcessNewRow into the adapter, which
 * rewrites coded catalog values in each row into readable text using paired code and text arrays.
 * CreateTrl then turns each row into a PackageTrl whose path is built from schema or collection,
 * name, token and version. Both methods cache column positions from the first row they see and
 * reuse them afterwards.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Filter;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Conn;
using Quest.Toad.Util;
using Quest.Toad.Editors;
using Quest.Toad.DB2.Filter;

namespace Quest.Toad.DB2.Trl.Package
{
    /// <summary>
    /// The -1 index fields and rowReplace are filled from the first row this instance handles and
    /// are never reset, so one instance assumes every result it processes has the same column
    /// layout.
    /// </summary>
    public sealed class PackageListTrl : DB2FilteredSqlTrl, ITrlTypeExtended, ITrlType, ITrlExtraColumnsAvailable, ITrlImages, ITrlHelpTopic
    {
        /// <summary>
        /// Set once in the constructor; ImageIndex and SelectedImageIndex both return it unchanged.
        /// </summary>
        private readonly int imageIndex;

        /// <summary>
        /// Column positions used by CreateTrl. A value of -1 means not yet looked up, and the test
        /// schemaIndex &lt; 0 is the only trigger for filling them, so all are set together. On LUW
        /// this holds the PKGSCHEMA position, and on z/OS the COLLID position.
        /// </summary>
        private int schemaIndex = -1;
        private int nameIndex = -1;
        private int idIndex = -1;
        private int versionIndex = -1;
        private int remarksIndex = -1;
        /// <summary>
        /// Only the z/OS branch of CreateTrl fills ownerIndex, typeIndex and explainIndex. They
        /// stay -1 on LUW.
        /// </summary>
        private int ownerIndex = -1;
        private int typeIndex = -1;
        private int explainIndex = -1;
        /// <summary>
        /// Only the LUW branch fills this. It points at the REFSBYCOUNT subquery column.
        /// </summary>
        private int refsByCountIndex = -1;
        /// <summary>
        /// Maps a catalog column name to its position in the row array. It is built by
        /// ProcessNewRow on the first row and keyed by the same names it tests. A column missing
        /// from the result never gets a key, so its values are left as fetched.
        /// </summary>
        private Dictionary<string, int> rowReplace;

        /// <summary>
        /// Shared code list for plain Y/N flags. Different text arrays reuse it, for example for
        /// OPERATIVE, COMMA and QUOTE.
        /// </summary>
        private static readonly string[] YesNoValues = { "Y", "N" };
        /// <summary>
        /// These texts come from Global.GetString or GlobalString once, when the type initializes.
        /// Every code array in this block is paired with a text array of the same length, position
        /// for position.
        /// </summary>
        private static readonly string[] YesNoSubst = new string[] { GlobalString.Yes, GlobalString.No };
        /// <summary>
        /// The empty entry matches a blank code once ProcessNewRow trims it. A TYPE of all blanks
        /// trims to "" at position 2, which pairs with "Bind Package" at position 2.
        /// </summary>
        private static readonly string[] ZOS_TypeValues = { "T", "N", "" };
        private static readonly string[] ZOS_TypeSubst = new string[] { "Trigger", "Native SQL Routine", "Bind Package" };
        private static readonly string[] ZOS_ValidValues = { "A", "H", "Y", "N" };
        private static readonly string[] ZOS_ValidSubst = new string[] { Global.GetString("Yes (Altered)"), Global.GetString("No (Altered)"), GlobalString.Yes, GlobalString.No };
        /// <summary>
        /// Paired with YesNoValues when OPERATIVE is translated, so N lines up with the text that
        /// carries the rebind hint.
        /// </summary>
        private static readonly string[] ZOS_OperSubst = new string[] { GlobalString.Yes, Global.GetString("No (BIND or REBIND required)") };
        private static readonly string[] ZOS_ValidateValues = { "B", "R" };
        private static readonly string[] ZOS_ValidateSubst = new string[] { Global.GetString("At bind time"), Global.GetString("At run time") };
        /// <summary>
        /// The trailing empty code pairs with "Not specified", the same pattern the other z/OS
        /// arrays use for a blank catalog value.
        /// </summary>
        private static readonly string[] ZOS_IsoValues = { "R", "S", "T", "U", "" };
        private static readonly string[] ZOS_IsoSubst = new string[] { "Repeatable read", "Cursor stability", "Read stability", "Uncommitted read", Global.GetString("Not specified") };
        private static readonly string[] ZOS_DeferprepValues = { "A", "B", "C", "" };
        private static readonly string[] ZOS_DeferprepSubst = new string[] { Global.GetString("Data currency required for all cursors"), Global.GetString("Data currency not required for ambiguous cursors"), Global.GetString("Data currency required for ambiguous cursors"), Global.GetString("Not specified") };
        private static readonly string[] ZOS_DeferprepareValues = { "Y", "N", "" };
        private static readonly string[] ZOS_DeferprepareSubsts = new string[] { GlobalString.Yes, GlobalString.No, Global.GetString("Not specified") };
        private static readonly string[] ZOS_DegreeValues = { "" };
        private static string[] ZOS_DegreeSubst = new string[] { Global.GetString("1(migrated)") };
        private static readonly string[] ZOS_DynamicValues = { "B", "D", "E", "H", "I", "R", "" };
        private static readonly string[] ZOS_DynamicSubst = new string[] { "BIND", "DEFINEBIND", "DEFINERUN", "INVOKEBIND", "INVOKERUN", "RUN", Global.GetString("Not specified") };
        /// <summary>
        /// The z/OS query casts ENCODING_CCSID to VARCHAR, so the value arrives as text. Only the
        /// code "0" has a replacement here.
        /// </summary>
        private static readonly string[] ZOS_EncodingValues = { "0" };
        private static readonly string[] ZOS_EncodingSubst = new string[] { Global.GetString("Default") };
        private static readonly string[] ZOS_ImmedValues = { "Y", "N", "1", "" };
        private static readonly string[] ZOS_ImmedSubst = new string[] { GlobalString.Yes, GlobalString.No, Global.GetString("PH1(at or before phase 1 commit)"), Global.GetString("Migrated package") };
        private static readonly string[] ZOS_ReleaseValues = { "C", "D", "" };
        private static readonly string[] ZOS_ReleaseSubst = new string[] { Global.GetString("At commit"), Global.GetString("At deallocate"), Global.GetString("Not specified") };
        /// <summary>
        /// Here N, Y and 1 pair with NONE, ALWAYS and ONCE in that order, so the text order differs
        /// from the code order.
        /// </summary>
        private static readonly string[] ZOS_ReoptValues = { "N", "Y", "1" };
        private static readonly string[] ZOS_ReoptSubst = new string[] { "NONE", "ALWAYS", "ONCE" };
        private static readonly string[] ZOS_SQLErrorValues = { "C", "N" };
        private static readonly string[] ZOS_SQLErrorSubst = new string[] { "CONTINUE", "NOPACKAGE" };
        private static readonly string[] ZOS_LangValues = { "B", "C", "D", "F", "P", "2", "3", "4", "" };
        private static readonly string[] ZOS_LangSubst = new string[] { Global.GetString("Assembler language"), "OS/VS COBOL", Global.GetString("C language"), "Fortran", "PL/1", Global.GetString("VS COBOL II or IBM COBOL Release 1"), Global.GetString("IBM COBOL Release 2"), "C++", Global.GetString("Trigger or remotely bound package") };
        private static readonly string[] ZOS_CharValues = { "K", "A" };
        private static readonly string[] ZOS_CharSubst = new string[] { Global.GetString("Precompiled with SBCS CCID 290 (Katakana)"), Global.GetString("Not precompiled with SBCS CCID 290 (Katakana)") };
        /// <summary>
        /// Used together with YesNoValues for the COMMA column. QuoteSubst on the next line plays
        /// the same role for QUOTE.
        /// </summary>
        private static readonly string[] ZOS_CommaSubst = new string[] { GlobalString.Yes, Global.GetString("No (Period used)") };
        private static readonly string[] ZOS_QuoteSubst = new string[] { GlobalString.Yes, Global.GetString("No (Apostrophe used)") };
        private static readonly string[] ZOS_RemoteValues = { "C", "D", "K", "L", "N", "Y" };
        private static readonly string[] ZOS_RemoteSubst = new string[] { Global.GetString("Package created by BIND COPY"), Global.GetString("Package created by BIND COPY with OPTIONS(COMMAND)"), Global.GetString("Package copied from a remotely bound package"), Global.GetString("Package copied from a remotely bound package with OPTIONS(COMMAND)"), Global.GetString("Package locally bound from a DBRM"), Global.GetString("Package bound on behalf of a remote requester") };
        private static readonly string[] ZOS_DBProtValues = { "D", "P" };
        private static readonly string[] ZOS_DBProtSubst = new string[] { "DRDA", Global.GetString("DB2 private protocol") };
        private static readonly string[] ZOS_RelboundValues = { "K", "L", "M", "" };
        private static readonly string[] ZOS_RelboundSubst = new string[] { Global.GetString("Bound on DB2 Version 7"), Global.GetString("Bound on DB2 Version 8"), Global.GetString("Bound on DB2 Version 9"), Global.GetString("Bound prior to DB2 Version 7") };
        private static readonly string[] ZOS_IBMReqdValues = { "N", "Y", "H", "I", "J", "K", "L", "M" };
        private static readonly string[] ZOS_IBMReqdSubst = new string[] { GlobalString.No, GlobalString.Yes, Global.GetString("H (DB2 Version 4 dependent)"), Global.GetString("I (DB2 Version 6 dependent)"), Global.GetString("J (DB2 Version 6 dependent)"), Global.GetString("K (DB2 Version 7 dependent)"), Global.GetString("L (DB2 Version 8 dependent)"), Global.GetString("M (DB2 Version 9 dependent)") };
        /// <summary>
        /// The arrays from here on serve the non-z/OS branch of ProcessNewRow.
        /// </summary>
        private static readonly string[] LUW_ValidValues = { "Y", "N", "X" };
        private static readonly string[] LUW_ValidSubst = new string[] { Global.GetString("Valid"), Global.GetString("Not valid"), Global.GetString("Inoperative") };
        private static readonly string[] LUW_FormatValues = { "0", "1", "2", "3", "4", "5" };
        private static readonly string[] LUW_FormatSubst = new string[] { Global.GetString("Client"), "USA", "EUR", Global.GetString("ISO date, time"), Global.GetString("JIS date, time"), Global.GetString("Local date, time") };
        /// <summary>
        /// LUW isolation codes have two letters. CS sits at position 2 here and pairs with "Cursor
        /// stability" at position 2 of LUW_IsoSubst, a different order from the z/OS one-letter
        /// codes.
        /// </summary>
        private static readonly string[] LUW_IsoValues = { "RR", "RS", "CS", "UR" };
        private static readonly string[] LUW_IsoSubst = new string[] { "Repeatable read", "Read stability", "Cursor stability", "Uncommitted read" };
        private static readonly string[] LUW_BlockingValues = { "N", "U", "B" };
        private static readonly string[] LUW_BlockingSubst = new string[] { Global.GetString("No blocking"), Global.GetString("Block unambiguous cursors"), Global.GetString("Block all cursors") };
        private static readonly string[] LUW_LanglvlValues = { "0", "1" };
        private static readonly string[] LUW_LanglvlSubst = new string[] { "SAA1", "SQL92E/MIA" };
        private static readonly string[] LUW_ExplainlvlValues = { "P" };
        private static readonly string[] LUW_ExplainlvlSubst = new string[] { Global.GetString("Plan Selection level") };
        private static readonly string[] LUW_ExplainmodeValues = { "Y", "N", "A" };
        private static readonly string[] LUW_ExplainmodeSubst = new string[] { Global.GetString("Yes(static)"), GlobalString.No, Global.GetString("All(static and dynamic)") };
        private static readonly string[] LUW_ExplainsnapValues = { "Y", "N", "A" };
        private static readonly string[] LUW_ExplainsnapSubst = new string[] { Global.GetString("Yes(static)"), GlobalString.No, Global.GetString("All(static and dynamic)") };
        /// <summary>
        /// Degree codes are compared as text after trimming, so "ANY" must match exactly, with no
        /// trailing blanks.
        /// </summary>
        private static readonly string[] LUW_DegreeValues = { "1", "ANY" };
        private static readonly string[] LUW_DegreeSubst = new string[] { GlobalString.No, Global.GetString("Determined by the database manager") };
        private static readonly string[] LUW_IntraPValues = { "Y", "N", "F" };
        private static readonly string[] LUW_IntraPSubst = new string[] { GlobalString.Yes, GlobalString.No, Global.GetString("Can") };
        private static readonly string[] LUW_ValidateValues = { "B", "R" };
        private static readonly string[] LUW_ValidateSubst = new string[] { Global.GetString("All checking must be performed during BIND"), Global.GetString("Reserved") };
        private static readonly string[] LUW_DynamicValues = { "B", "D", "E", "H", "I", "R" };
        private static readonly string[] LUW_DynamicSubst = new string[] { "BIND", "DEFINEBIND", "DEFINERUN", "INVOKEBIND", "INVOKERUN", "RUN" };
        private static readonly string[] LUW_SQLErrorValues = { "C", "N" };
        private static readonly string[] LUW_SQLErrorSubst = new string[] { Global.GetString("Continue"), Global.GetString("No package") };

        /// <summary>
        /// Chooses the description, the query and its parameters from the parsed trl and the
        /// connection type. The static Sql fields are copied here, so Init has to have run first.
        /// </summary>
        public PackageListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // With a schema, the list covers one schema. Without one, the list spans the whole
            // server.
            if (parser.Schema != null)
            {
                // The single parameter binds the ? in the LUW "where PKGSCHEMA = ?" clause.
                Parameters = new object[] { parser.Schema };
                Description = Global.GetString("{0} {1}", GlobalString.Packages, parser.Schema);
                Sql = PackageListTrl.sqlPackages;
            }
            else
            {
                Description = GlobalString.Packages;
                // Only a "DB2" (LUW) connection has a separate all-schemas text. Other types fall
                // back to sqlPackages, which Init also registers with the z/OS text.
                if (this.Connection.Type == "DB2")
                {
                    Sql = PackageListTrl.sqlPackagesAll;
                }
                else
                {
                    Sql = PackageListTrl.sqlPackages;
                }
            }
            this.Name = GlobalString.Packages;
            imageIndex = 236;
        }

        /// <summary>
        /// Convenience overload that builds the TrlParser from the trl string itself and then
        /// delegates.
        /// </summary>
        public PackageListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }

        /// <summary>
        /// LUW query for one schema. The positions in its select list are what
        /// ExtraColumnsAvailable refers to: PKGSCHEMA is 0, PKGVERSION is 2 and REMARKS is 32.
        /// {{Count(Start)}}/{{Count(End)}} bracket the parts that a count query leaves out, and
        /// {{Filter}} receives the filter text. "for fetch only with UR" makes the read read-only
        /// at uncommitted-read isolation.
        /// </summary>
        const string strPackages = @"select {{Count(Start)}} PKGSCHEMA, PKGNAME, PKGVERSION, BOUNDBY, DEFINER, " +
        "DEFAULT_SCHEMA, VALID, " +
        "'X''' || HEX(UNIQUE_ID) || '''' AS UNIQUE_ID, TOTAL_SECT, FORMAT, " +
        "ISOLATION, BLOCKING, INSERT_BUF, LANG_LEVEL, FUNC_PATH, QUERYOPT, " +
        "EXPLAIN_LEVEL, EXPLAIN_MODE, EXPLAIN_SNAPSHOT, SQLWARN, SQLMATHWARN, " +
        "EXPLICIT_BIND_TIME, LAST_BIND_TIME, CODEPAGE, DEGREE, MULTINODE_PLANS, " +
        "INTRA_PARALLEL, VALIDATE, DYNAMICRULES, SQLERROR, REFRESHAGE, " +
        "TRANSFORMGROUP, REMARKS, " +
        "(SELECT count(*) FROM SYSCAT.ROUTINEDEP rd " +
        "WHERE rd.BTYPE = 'K' AND rd.BSCHEMA = p.PKGSCHEMA AND rd.BNAME = p.PKGNAME) AS REFSBYCOUNT  " +
        "{{Count(End)}} from SYSCAT.PACKAGES p where PKGSCHEMA = ? {{Filter}} " +
        "{{Count(Start)}} order by PKGNAME {{Count(End)}} for fetch only with UR";

        /// <summary>
        /// z/OS query. Its text columns are RTRIM'd in SQL, which is why CreateTrl reads COLLID and
        /// NAME without TrimEnd. It has no WHERE ahead of {{Filter}}, and it orders by NAME,
        /// COLLID, VERSION and CONTOKEN, so packages with the same name across collections and
        /// versions come out together.
        /// </summary>
        const string strPackages_ZOS = @"select {{Count(Start)}} SYSIBM.RTRIM(NAME) AS NAME, SYSIBM.RTRIM(OWNER) AS OWNER, " +
        "SYSIBM.RTRIM(COLLID) AS COLLID, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN, TYPE, " +
        "VALID, OPERATIVE, SYSIBM.RTRIM(CREATOR) AS CREATOR, TIMESTAMP, BINDTIME, " +
        "SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER, SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER, PATHSCHEMAS, " +
        "PKSIZE, AVGSIZE, VALIDATE, ISOLATION, DYNAMICRULES, CAST(ENCODING_CCSID AS VARCHAR(10)) " +
        "AS ENCODING_CCSID, EXPLAIN, IMMEDWRITE, KEEPDYNAMIC, SYSIBM.RTRIM(OPTHINT) AS OPTHINT, RELEASE, " +
        "REOPTVAR, SQLERROR, PCTIMESTAMP, PDSNAME, HOSTLANG, CHARSET, DEC31, MIXED, " +
        "COMMA, QUOTE, DBPROTOCOL, RELBOUND, FUNCTIONTS, IBMREQD, REMOTE, SYSENTRIES, " +
        "SYSIBM.RTRIM(REMARKS) AS REMARKS {{Count(End)}} from SYSIBM.SYSPACKAGE {{Filter}} " +
        "{{Count(Start)}} order by NAME, COLLID, VERSION, CONTOKEN {{Count(End)}} for fetch only with UR";

        /// <summary>
        /// Same select list and positions as strPackages, but without the schema predicate. Rows
        /// are ordered by PKGSCHEMA and then PKGNAME, so packages stay grouped by schema.
        /// </summary>
        const string strPackagesAll = @"select {{Count(Start)}} PKGSCHEMA, PKGNAME, PKGVERSION, BOUNDBY, DEFINER, " +
        "DEFAULT_SCHEMA, VALID, " +
        "'X''' || HEX(UNIQUE_ID) || '''' AS UNIQUE_ID, TOTAL_SECT, FORMAT, " +
        "ISOLATION, BLOCKING, INSERT_BUF, LANG_LEVEL, FUNC_PATH, QUERYOPT, " +
        "EXPLAIN_LEVEL, EXPLAIN_MODE, EXPLAIN_SNAPSHOT, SQLWARN, SQLMATHWARN, " +
        "EXPLICIT_BIND_TIME, LAST_BIND_TIME, CODEPAGE, DEGREE, MULTINODE_PLANS, " +
        "INTRA_PARALLEL, VALIDATE, DYNAMICRULES, SQLERROR, REFRESHAGE, " +
        "TRANSFORMGROUP, REMARKS, " +
        "(SELECT count(*) FROM SYSCAT.ROUTINEDEP rd " +
        "WHERE rd.BTYPE = 'K' AND rd.BSCHEMA = p.PKGSCHEMA AND rd.BNAME = p.PKGNAME) AS REFSBYCOUNT " +
        "{{Count(End)}} from SYSCAT.PACKAGES p {{Filter}} " +
        "{{Count(Start)}} order by PKGSCHEMA, PKGNAME {{Count(End)}} for fetch only with UR";

        /// <summary>
        /// Built by Init and shared by all instances. The constructor assigns one of them to Sql.
        /// </summary>
        static private Sql sqlPackages;
        static private Sql sqlPackagesAll;

        /// <summary>
        /// Registers the query texts. The LUW single-schema text is stored under "DB2" with the
        /// z/OS variant added under "DB2ZOS" in the same Sql object. The all-schemas object holds
        /// only the LUW text.
        /// </summary>
        static public void Init()
        {
            sqlPackages = new Sql(typeof(PackageListTrl), "ShowPackages", "User defined packages", strPackages, "DB2", "8.1");
            sqlPackages.Add(strPackages_ZOS, "DB2ZOS", "8.1");
            sqlPackagesAll = new Sql(typeof(PackageListTrl), "ShowPackagesAll", "All user defined packages in a server instance", strPackagesAll, "DB2", "8.1");
        }

        override public string Name
        {
            get { return GlobalString.Packages; }
        }

        /// <summary>
        /// Turns one fetched row into a PackageTrl. The path always starts from this list's trl
        /// with the row's schema or collection set on the parser. After that, LUW appends name,
        /// unique id and version, and z/OS sets the name as the database object and appends token
        /// and version.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            TrlParser trl = new TrlParser(this);

            if (this.Connection.Type == "DB2")
            {
                // All LUW positions are looked up on the first row only. A column that is absent
                // leaves a negative index, which the reads below do not guard against.
                if (schemaIndex < 0)
                {
                    schemaIndex = row.Table.Columns.IndexOf("PKGSCHEMA");
                    nameIndex = row.Table.Columns.IndexOf("PKGNAME");
                    idIndex = row.Table.Columns.IndexOf("UNIQUE_ID");
                    versionIndex = row.Table.Columns.IndexOf("PKGVERSION");
                    remarksIndex = row.Table.Columns.IndexOf("REMARKS");
                    refsByCountIndex = row.Table.Columns.IndexOf("REFSBYCOUNT");
                }

                // The schema must be assigned before trl.Trl is read on the next line, because the
                // path is built from it. TrimEnd drops any trailing padding from the catalog
                // value.
                trl.Schema = row[schemaIndex].ToString().TrimEnd();
                // Example: with schema S1, name P1, id X'00AB' and version V2, the new path is the
                // parser's path for S1 followed by /P1/X'00AB'/V2, each part passed through
                // TrlParser.Encode. Name and version are trimmed and the id is not.
                PackageTrl trlPackage = new PackageTrl(trl.Trl + "/" + TrlParser.Encode(row[nameIndex].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[idIndex].ToString()) + "/" + TrlParser.Encode(row[versionIndex].ToString().TrimEnd()), row[remarksIndex].ToString(), Connection);
                // The schema is shown only when the list spans all schemas, where rows from
                // different schemas sit side by side.
                trlPackage.ShowSchema = Parser.Schema == null;
                // Any routine dependency counted by REFSBYCOUNT marks the package as
                // system-created. A count of 0 leaves the flag false.
                trlPackage.CreatedBySystem = Convert.ToInt16(row[refsByCountIndex]) > 0;
                return trlPackage;
            }
            else
            {
                // z/OS positions, looked up once in the same way as the LUW ones, but from the
                // column names of strPackages_ZOS.
                if (schemaIndex < 0)
                {
                    schemaIndex = row.Table.Columns.IndexOf("COLLID");
                    nameIndex = row.Table.Columns.IndexOf("NAME");
                    idIndex = row.Table.Columns.IndexOf("CONTOKEN");
                    versionIndex = row.Table.Columns.IndexOf("VERSION");
                    remarksIndex = row.Table.Columns.IndexOf("REMARKS");
                    ownerIndex = row.Table.Columns.IndexOf("OWNER");
                    typeIndex = row.Table.Columns.IndexOf("TYPE");
                    explainIndex = row.Table.Columns.IndexOf("EXPLAIN");
                }

                // COLLID plays the schema role in the path. It is already trimmed by SYSIBM.RTRIM
                // in the query.
                trl.Schema = row[schemaIndex].ToString();
                trl.DatabaseObject = row[nameIndex].ToString();
                // Only the consistency token and the trimmed version are appended, because the
                // package name travels in trl.DatabaseObject set just above.
                PackageTrl trlPackage = new PackageTrl(trl.Trl + "/" + TrlParser.Encode(row[idIndex].ToString()) + "/" + TrlParser.Encode(row[versionIndex].ToString().TrimEnd()), row[remarksIndex].ToString(), Connection);
                trlPackage.Owner = row[ownerIndex].ToString();
                string explain = row[explainIndex].ToString();
                // Matches both the raw code Y and the localized Yes, since ProcessNewRow may
                // already have replaced the EXPLAIN value with YesNoSubst text.
                trlPackage.Explain = explain.TrimEnd() == "Y" || explain == GlobalString.Yes;
                // The TYPE value is handed to PackageTrl.XlateType as read, whether still a code
                // or already replaced.
                trlPackage.Type = PackageTrl.XlateType(row[typeIndex].ToString());
                return trlPackage;
            }
        }

        #region ITrlType Members

        /// <summary>
        /// Packages count as schema objects only on LUW connections.
        /// </summary>
        bool ITrlType.InSchema
        {
            get { return Connection.IsLuw(); }
        }

        /// <summary>
        /// On LUW the list appears under the additional-objects parent. Elsewhere there is no
        /// parent description.
        /// </summary>
        string ITrlType.ParentDescription
        {
            get
            {
                if (!Connection.IsLuw())
                {
                    return null;
                }
                return GlobalString.AdditionalObjects;
            }
        }

        /// <summary>
        /// No subfolder, and column categories are not supported. Both are fixed answers.
        /// </summary>
        public string SubFolder
        {
            get { return null; }
        }

        public bool SupportsColumnCategories
        {
            get { return false; }
        }

        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        /// <summary>
        /// -1 means no state image, while the normal and selected images share imageIndex.
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return "60";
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

        /// <summary>
        /// Picks the filter class by connection type. A connection that is neither DB2ZOS nor DB2
        /// falls back to the base filter type.
        /// </summary>
        public override Type FilterInfoType
        {
            get
            {
                if (this.Connection.Type == "DB2ZOS")
                {
                    return typeof(PackageFilterInfo);
                }
                else if (this.Connection.Type == "DB2")
                {
                    return typeof(PackageFilterInfoLUW);
                }
                else
                {
                    return base.FilterInfoType;
                }
            }
        }

        /// <summary>
        /// Wraps fetched data in a FilterLiveCache bound to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        /// <summary>
        /// Without a schema, the query in use (strPackagesAll on LUW, strPackages_ZOS otherwise)
        /// has no where clause before {{Filter}}, so the filter text must open one. With a schema,
        /// the base string is used unchanged.
        /// </summary>
        protected override string FilterString
        {
            get
            {
                if (Parser.Schema == null)
                    return "WHERE";
                return base.FilterString;
            }
        }

        /// <summary>
        /// Offers optional columns. Each second argument is the zero-based position of that column
        /// in the matching query's select list. A new list is built on every read.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
                if (this.Connection.Type == "DB2")
                {
                    // Version maps to "2" = PKGVERSION and is the only LUW entry given true as the
                    // third argument. The entries then run without gaps through "32" = REMARKS,
                    // leaving out schema, name and the REFSBYCOUNT column at 33.
                    columns.Add(new SimpleExtraColumn(GlobalString.Version, "2", true));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Bound By"), "3", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Definer"), "4", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Default Schema"), "5", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Valid, "6", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Unique Package ID"), "7", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Total Sections"), "8", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Date/Time Format"), "9", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Isolation, "10", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Blocking"), "11", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Buffered Inserts"), "12", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("LANG_LEVEL"), "13", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("FUNC_PATH"), "14", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Optimization Class"), "15", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("EXPLAIN Level"), "16", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("EXPLAIN Bind Option"), "17", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("EXPLSNAP Bind Option"), "18", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("SQL Warning"), "19", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Bind DFT_SQLMATHWARN"), "20", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("EXPLICIT_BIND_TIME"), "21", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("LAST_BIND_TIME"), "22", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.CodePage, "23", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("DEGREE"), "24", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Mult-node"), "25", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Intra-parallel Use"), "26", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Validate, "27", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Dynamic Rules"), "28", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("SQLERROR Option"), "29", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("REFRESHAGE"), "30", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("TRANSFORMGROUP"), "31", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "32", false));
                }
                else
                {
                    // On z/OS, Collection maps to "2" = COLLID and Version to "3" = VERSION. These
                    // two are the only entries given true. NAME at 0 and OWNER at 1 are not
                    // offered.
                    columns.Add(new SimpleExtraColumn(GlobalString.Collection, "2", true));
                    columns.Add(new SimpleExtraColumn(GlobalString.Version, "3", true));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Consistency Token"), "4", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.PackageType, "5", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Valid, "6", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Operative, "7", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Creator, "8", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Created, "9", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Bind Time"), "10", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Data Share Member"), "11", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Qualifier, "12", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Path Schemas"), "13", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Base Section Size"), "14", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Average Section Size"), "15", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Validate, "16", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Isolation, "17", false));
                    // The list jumps from 17 to 27 = PCTIMESTAMP, so positions 18 through 26
                    // (DYNAMICRULES through SQLERROR) are not offered as extra columns.
                    columns.Add(new SimpleExtraColumn(Global.GetString("Precompile Time"), "27", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("PDS Name"), "28", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("DBRM Host Language"), "29", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Precompile System SBCS CCSID"), "30", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Precompile DEC31"), "31", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Precompile Mixed Data"), "32", false));
                    // It jumps again from 32 = MIXED to 35 = DBPROTOCOL, skipping COMMA at 33 and
                    // QUOTE at 34. It then runs through 41 = REMARKS.
                    columns.Add(new SimpleExtraColumn(Global.GetString("Database Protocol"), "35", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Bind Time Release"), "36", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Function Resolved"), "37", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Required"), "38", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Package Source"), "39", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("SYSPKSYSTEM Entries"), "40", false));
                    columns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "41", false));
                }
                return columns;
            }
        }

        /// <summary>
        /// Every schema qualifies, which matches the all-schemas path the constructor supports when
        /// no schema is given.
        /// </summary>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        public bool SupportsAllSchemas
        {
            get { return true; }
        }

        /// <summary>
        /// The row hook is attached only for full fetches. A count-only adapter is returned without
        /// ProcessNewRow.
        /// </summary>
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            ToadDataAdapter adapter = base.CreateAdapter(connection, filterInfo, countOnly);
            if (!countOnly)
            {
                adapter.PrePostProcess += ProcessNewRow;
            }
            return adapter;
        }

        /// <summary>
        /// Runs for each fetched row before it is stored. It replaces coded values by writing into
        /// args.Data, so the row is changed in place. Each value is converted with ToString and
        /// trimmed, then passed to DBUtil.ReplaceColumnValue with the code array and text array
        /// paired for that column.
        /// </summary>
        private void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args)
        {
            object[] row = args.Data;
            int index;
            // The map is built once, from the table of the first row. Later rows reuse it, so the
            // column layout must not change during this instance's life.
            if (rowReplace == null)
            {
                rowReplace = new Dictionary<string, int>();
                FastTable table = args.Table;
                // The column names tested depend on the connection type. Only names found in the
                // table (IndexOf >= 0) are added, so one list can serve queries that select
                // different columns.
                if (this.Connection.Type == "DB2ZOS")
                {
                    if ((index = table.Columns.IndexOf("TYPE")) >= 0) rowReplace.Add("TYPE", index);
                    if ((index = table.Columns.IndexOf("VALID")) >= 0) rowReplace.Add("VALID", index);
                    if ((index = table.Columns.IndexOf("OPERATIVE")) >= 0) rowReplace.Add("OPERATIVE", index);
                    if ((index = table.Columns.IndexOf("VALIDATE")) >= 0) rowReplace.Add("VALIDATE", index);
                    if ((index = table.Columns.IndexOf("ISOLATION")) >= 0) rowReplace.Add("ISOLATION", index);
                    if ((index = table.Columns.IndexOf("DEFERPREP")) >= 0) rowReplace.Add("DEFERPREP", index);
                    if ((index = table.Columns.IndexOf("DEFERPREPARE")) >= 0) rowReplace.Add("DEFERPREPARE", index);
                    if ((index = table.Columns.IndexOf("DEGREE")) >= 0) rowReplace.Add("DEGREE", index);
                    if ((index = table.Columns.IndexOf("DYNAMICRULES")) >= 0) rowReplace.Add("DYNAMICRULES", index);
                    if ((index = table.Columns.IndexOf("ENCODING_CCSID")) >= 0) rowReplace.Add("ENCODING_CCSID", index);
                    if ((index = table.Columns.IndexOf("EXPLAIN")) >= 0) rowReplace.Add("EXPLAIN", index);
                    if ((index = table.Columns.IndexOf("IMMEDWRITE")) >= 0) rowReplace.Add("IMMEDWRITE", index);
                    if ((index = table.Columns.IndexOf("KEEPDYNAMIC")) >= 0) rowReplace.Add("KEEPDYNAMIC", index);
                    if ((index = table.Columns.IndexOf("RELEASE")) >= 0) rowReplace.Add("RELEASE", index);
                    if ((index = table.Columns.IndexOf("REOPTVAR")) >= 0) rowReplace.Add("REOPTVAR", index);
                    if ((index = table.Columns.IndexOf("SQLERROR")) >= 0) rowReplace.Add("SQLERROR", index);
                    if ((index = table.Columns.IndexOf("HOSTLANG")) >= 0) rowReplace.Add("HOSTLANG", index);
                    if ((index = table.Columns.IndexOf("CHARSET")) >= 0) rowReplace.Add("CHARSET", index);
                    if ((index = table.Columns.IndexOf("DEC31")) >= 0) rowReplace.Add("DEC31", index);
                    if ((index = table.Columns.IndexOf("MIXED")) >= 0) rowReplace.Add("MIXED", index);
                    if ((index = table.Columns.IndexOf("COMMA")) >= 0) rowReplace.Add("COMMA", index);
                    if ((index = table.Columns.IndexOf("QUOTE")) >= 0) rowReplace.Add("QUOTE", index);
                    if ((index = table.Columns.IndexOf("REMOTE")) >= 0) rowReplace.Add("REMOTE", index);
                    if ((index = table.Columns.IndexOf("DBPROTOCOL")) >= 0) rowReplace.Add("DBPROTOCOL", index);
                    if ((index = table.Columns.IndexOf("RELBOUND")) >= 0) rowReplace.Add("RELBOUND", index);
                    if ((index = table.Columns.IndexOf("IBMREQD")) >= 0) rowReplace.Add("IBMREQD", index);
                }
                else
                {
                    // Non-z/OS connections use the LUW column names, all taken from the
                    // SYSCAT.PACKAGES select list.
                    if ((index = table.Columns.IndexOf("VALID")) >= 0) rowReplace.Add("VALID", index);
                    if ((index = table.Columns.IndexOf("FORMAT")) >= 0) rowReplace.Add("FORMAT", index);
                    if ((index = table.Columns.IndexOf("ISOLATION")) >= 0) rowReplace.Add("ISOLATION", index);
                    if ((index = table.Columns.IndexOf("BLOCKING")) >= 0) rowReplace.Add("BLOCKING", index);
                    if ((index = table.Columns.IndexOf("INSERT_BUF")) >= 0) rowReplace.Add("INSERT_BUF", index);
                    if ((index = table.Columns.IndexOf("LANG_LEVEL")) >= 0) rowReplace.Add("LANG_LEVEL", index);
                    if ((index = table.Columns.IndexOf("EXPLAIN_LEVEL")) >= 0) rowReplace.Add("EXPLAIN_LEVEL", index);
                    if ((index = table.Columns.IndexOf("EXPLAIN_MODE")) >= 0) rowReplace.Add("EXPLAIN_MODE", index);
                    if ((index = table.Columns.IndexOf("EXPLAIN_SNAPSHOT")) >= 0) rowReplace.Add("EXPLAIN_SNAPSHOT", index);
                    if ((index = table.Columns.IndexOf("SQLWARN")) >= 0) rowReplace.Add("SQLWARN", index);
                    if ((index = table.Columns.IndexOf("SQLMATHWARN")) >= 0) rowReplace.Add("SQLMATHWARN", index);
                    if ((index = table.Columns.IndexOf("DEGREE")) >= 0) rowReplace.Add("DEGREE", index);
                    if ((index = table.Columns.IndexOf("MULTINODE_PLANS")) >= 0) rowReplace.Add("MULTINODE_PLANS", index);
                    if ((index = table.Columns.IndexOf("INTRA_PARALLEL")) >= 0) rowReplace.Add("INTRA_PARALLEL", index);
                    if ((index = table.Columns.IndexOf("VALIDATE")) >= 0) rowReplace.Add("VALIDATE", index);
                    if ((index = table.Columns.IndexOf("DYNAMICRULES")) >= 0) rowReplace.Add("DYNAMICRULES", index);
                    if ((index = table.Columns.IndexOf("SQLERROR")) >= 0) rowReplace.Add("SQLERROR", index);
                }
            }
            // The same type test picks the translation arrays, so each key is paired with the
            // arrays of the catalog it came from.
            if (this.Connection.Type == "DB2ZOS")
            {
                // TrimEnd runs before the lookup so that padded or blank codes match. An all-blank
                // TYPE becomes "" and meets the empty entry of ZOS_TypeValues.
                if (rowReplace.TryGetValue("TYPE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_TypeValues, ZOS_TypeSubst);
                if (rowReplace.TryGetValue("VALID", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_ValidValues, ZOS_ValidSubst);
                // OPERATIVE shares the Y/N codes but uses its own texts, so N maps to the entry
                // that adds the bind hint.
                if (rowReplace.TryGetValue("OPERATIVE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, ZOS_OperSubst);
                if (rowReplace.TryGetValue("VALIDATE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_ValidateValues, ZOS_ValidateSubst);
                if (rowReplace.TryGetValue("ISOLATION", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_IsoValues, ZOS_IsoSubst);
                if (rowReplace.TryGetValue("DEFERPREP", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_DeferprepValues, ZOS_DeferprepSubst);
                if (rowReplace.TryGetValue("DEFERPREPARE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_DeferprepareValues, ZOS_DeferprepareSubsts);
                if (rowReplace.TryGetValue("DEGREE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_DegreeValues, ZOS_DegreeSubst);
                if (rowReplace.TryGetValue("DYNAMICRULES", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_DynamicValues, ZOS_DynamicSubst);
                if (rowReplace.TryGetValue("ENCODING_CCSID", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_EncodingValues, ZOS_EncodingSubst);
                // EXPLAIN is replaced with the YesNoSubst text here, which is why CreateTrl also
                // accepts GlobalString.Yes for it.
                if (rowReplace.TryGetValue("EXPLAIN", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                if (rowReplace.TryGetValue("IMMEDWRITE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_ImmedValues, ZOS_ImmedSubst);
                if (rowReplace.TryGetValue("KEEPDYNAMIC", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                if (rowReplace.TryGetValue("RELEASE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_ReleaseValues, ZOS_ReleaseSubst);
                if (rowReplace.TryGetValue("REOPTVAR", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_ReoptValues, ZOS_ReoptSubst);
                if (rowReplace.TryGetValue("SQLERROR", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_SQLErrorValues, ZOS_SQLErrorSubst);
                if (rowReplace.TryGetValue("HOSTLANG", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_LangValues, ZOS_LangSubst);
                if (rowReplace.TryGetValue("CHARSET", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_CharValues, ZOS_CharSubst);
                if (rowReplace.TryGetValue("DEC31", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                if (rowReplace.TryGetValue("MIXED", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                // COMMA and QUOTE reuse YesNoValues with their own second texts, so N reads as
                // period or apostrophe in use.
                if (rowReplace.TryGetValue("COMMA", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, ZOS_CommaSubst);
                if (rowReplace.TryGetValue("QUOTE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, ZOS_QuoteSubst);
                if (rowReplace.TryGetValue("REMOTE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_RemoteValues, ZOS_RemoteSubst);
                if (rowReplace.TryGetValue("DBPROTOCOL", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_DBProtValues, ZOS_DBProtSubst);
                if (rowReplace.TryGetValue("RELBOUND", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_RelboundValues, ZOS_RelboundSubst);
                if (rowReplace.TryGetValue("IBMREQD", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), ZOS_IBMReqdValues, ZOS_IBMReqdSubst);
            }
            else
            {
                // LUW VALID has three codes, so X gets its own text instead of falling under the
                // plain yes/no pair.
                if (rowReplace.TryGetValue("VALID", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_ValidValues, LUW_ValidSubst);
                if (rowReplace.TryGetValue("FORMAT", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_FormatValues, LUW_FormatSubst);
                // Two-letter codes are matched after trimming. For example RS is position 1 in
                // both arrays and pairs with "Read stability".
                if (rowReplace.TryGetValue("ISOLATION", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_IsoValues, LUW_IsoSubst);
                if (rowReplace.TryGetValue("BLOCKING", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_BlockingValues, LUW_BlockingSubst);
                if (rowReplace.TryGetValue("INSERT_BUF", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                if (rowReplace.TryGetValue("LANG_LEVEL", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_LanglvlValues, LUW_LanglvlSubst);
                if (rowReplace.TryGetValue("EXPLAIN_LEVEL", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_ExplainlvlValues, LUW_ExplainlvlSubst);
                if (rowReplace.TryGetValue("EXPLAIN_MODE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_ExplainmodeValues, LUW_ExplainmodeSubst);
                if (rowReplace.TryGetValue("EXPLAIN_SNAPSHOT", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_ExplainsnapValues, LUW_ExplainsnapSubst);
                if (rowReplace.TryGetValue("SQLWARN", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                if (rowReplace.TryGetValue("SQLMATHWARN", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                // DEGREE codes 1 and ANY are matched as whole trimmed strings against
                // LUW_DegreeValues.
                if (rowReplace.TryGetValue("DEGREE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_DegreeValues, LUW_DegreeSubst);
                if (rowReplace.TryGetValue("MULTINODE_PLANS", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
                if (rowReplace.TryGetValue("INTRA_PARALLEL", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_IntraPValues, LUW_IntraPSubst);
                if (rowReplace.TryGetValue("VALIDATE", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_ValidateValues, LUW_ValidateSubst);
                // The LUW dynamic-rules arrays have no empty entry, unlike the z/OS pair, so a
                // blank value has no paired text here.
                if (rowReplace.TryGetValue("DYNAMICRULES", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_DynamicValues, LUW_DynamicSubst);
                if (rowReplace.TryGetValue("SQLERROR", out index)) row[index] = DBUtil.ReplaceColumnValue(row[index].ToString().TrimEnd(), LUW_SQLErrorValues, LUW_SQLErrorSubst);
            }
        }
    }
}
