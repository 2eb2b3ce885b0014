/*
 * Lists the UDFs of one database as a node in the object tree. Init adds the per-platform list
 * queries to the shared CommonSql.ListFunctions, and each instance runs them with the database
 * name. When no filter is given and the settings hide system objects, CreateAdapter adds a fixed
 * system-object filter. CreateTrl turns each result row into a child UdfTrl by reading its columns
 * by position into a UdfTrlData. The static helpers build the list location from a connection and
 * a database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Db;
using Quest.Toad.SqlServer.Filter;
using Quest.Toad.SqlServer.LiveCache;
using Quest.Toad.SqlServer.Query;
using Quest.Toad.SqlServer.Security;
using Quest.Toad.SqlServer.Trl.CommonTrl;
using Quest.Toad.Trl;
using Quest.Toad.Sys;
using Quest.FastData;
using Quest.Toad.Filter;
using Global = Quest.Toad.Util.Global;
using Strings = Quest.Toad.SqlServer.Common.Strings;
using IConnection = Quest.Toad.Db.IConnection;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
    public sealed class UdfListTrl : LhsListInSchemaSqlTrl, ITrlListSource, ITrlWithDatabaseAsSchema
    {
        static public void Init()
        {
            CommonSql.ListFunctions.AddSqlServer(Query.Udfs.UdfList2k, "8.0");
            CommonSql.ListFunctions.AddSqlServer(Query.Udfs.UdfList2005, "9.0");
            CommonSql.ListFunctions.AddPDW(Query.Udfs.PDWUdfList2005);
            CommonSql.ListFunctions.AddAzureAll(Query.Udfs.AzureUdfList1_0);
        }

        public UdfListTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Sql = CommonSql.ListFunctions;
            // Schema holds the database name, as GetUdfListTrlLocation sets it.
            Parameters = new object[] { new SqlParameter("@DatabaseName", Parser.Schema) };
        }

        public override string Name
        {
            get { return Strings.displayUDFs; }
        }
        public override string Description
        {
            get
            {
                // The name followed by the database name; without a database the base description
                // is used.
                if (Parser.Schema != null)
                    return Global.GetString("{0} {1}", this.Name, Parser.Schema);
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new UdfListCache(this, data);
        }

        protected override ToadDataAdapter CreateAdapter(System.Data.IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            // Only an absent or unfiltered filter is replaced, and only when system objects are
            // hidden; a filter the user set passes through unchanged.
            if (filterInfo == null || filterInfo.Unfiltered)
            {
                if (!SqlServerSettings.Instance.ShowSystemObjects)
                {
                    SimpleFilterInfo sysFilter;
                    // Major version 9 (SQL Server 2005) and later use the 2005 filter, and earlier
                    // versions use the 2K filter.
                    if (Connection.Version.Major >= 9)
                    {
                        sysFilter = new SysObject2005FilterInfo() { ShowSystemObjects = false };
                    }
                    else
                    {
                        sysFilter = new SysObject2KFilterInfo() { ShowSystemObjects = false };
                    }
                    sysFilter.CriteriaType = FilterCriteriaType.Constant;
                    filterInfo = new FixedFilterInfo(sysFilter);
                }
            }
            return base.CreateAdapter(connection, filterInfo, countOnly);
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            TrlParser parser = new TrlParser(this);
            // Columns are read by position: 0 name, 1 owner (kept in Extra[1] with an empty
            // Extra[0]), 2 type code, 3 system flag, 4 encrypted flag and 5 schema binding.
            parser.DatabaseObject = (string)row[0];
            parser.Extra = new[] { string.Empty, (string)row[1] };
            var trlData = new UdfTrlData
                              {
                                  FunctionType = SqlObjectTypeAcronymToFunctionType((string) row[2]),
                                  IsCLRType = Utils.CheckIfCLRType((string)row[2]),
                                  IsSystemObject = (bool)row[3],
                                  IsEncrypted = (bool)row[4],
                                  SchemaBinding = ((object)row[5]).Equals("1")
                              };
            return new UdfTrl(parser.Trl, Connection, trlData);

        }

        /// <summary>
        /// Maps SQL Server object type codes: FN and FS to scalar, TF and FT to table, IF to
        /// inline, and AF to aggregate. Null or any other code gives Unknown.
        /// </summary>
        public static UdfType SqlObjectTypeAcronymToFunctionType(string sqlObjectTypeName)
        {
            if (sqlObjectTypeName != null)
            {
                switch (sqlObjectTypeName)
                {
                    case "FN":
                    case "FS":
                        return UdfType.Scalar;
                    case "TF":
                    case "FT":
                        return UdfType.Table;
                    case "IF":
                        return UdfType.Inline;
                    case "AF":
                        return UdfType.Aggregate;
                }
            }
            return UdfType.Unknown;
        }

        public override List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> available = base.ExtraColumnsAvailable;
                // Version 8 offers only the crdate creation-date column; every other version gets
                // the 2005 common columns.
                if (Connection.Version.Major == 8)
                {
                    available.Add(new SimpleExtraColumn(Global.GetString("Creation Date"), "crdate", false));
                }
                else
                {
                    available.AddObject2005CommonColumns();
                }
                return available;
            }
        }

        public override Type FilterInfoType
        {
            get { return Connection.Version.Major >= 9 ? typeof(SysObject2005FilterInfo) : typeof(SysObject2KFilterInfo); }
        }
        #region ITrl Members

        /// <summary>
        /// A fixed list-node image; the selected image reuses it, and -1 gives no state image.
        /// </summary>
        public new int ImageIndex
        {
            get
            {
                return 87;
            }
        }

        public new int SelectedImageIndex { get { return ImageIndex; } }

        public new int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// The list can be filtered and belongs to a database, and it sits under the
        /// programmability folder.
        /// </summary>
        public bool Filtering { get { return true; } }
        public bool InSchema { get { return true; } }

        public string ParentDescription { get { return Strings.displayProgrammability; } }
        public string SubFolder { get { return null; } }
        public string HelpTopic { get { return "UDFs\\UDFs.htm"; } }
        public string HelpFile { get { return "TS20.chm"; } }
        #endregion

        #region ITrlListSource Members

        public bool Sources
        {
            get
            {
                return true;
            }
        }

        #endregion

        public string Caption { get { return this.Name; } }
        public string DeeperTrlLocation { get { return null; } }

        public static UdfListTrl GetUdfListTrl(IConnection iconnection, string database)
        {
            return new UdfListTrl(GetUdfListTrlLocation(iconnection, database), iconnection);
        }

        public static string GetUdfListTrlLocation(IConnection conn, string database)
        {
            // The location is the connection's type trl with Type "UDF" and Schema set to the
            // database.
            TrlParser parser = new TrlParser(conn.TypeTrl) { Type = "UDF", Schema = database };
            return parser.Trl;
        }
    }
}
