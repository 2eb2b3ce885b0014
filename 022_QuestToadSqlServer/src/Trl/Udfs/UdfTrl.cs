/*
 * Represents one user-defined function. Its flags (kind, CLR, system, encrypted, schema-bound)
 * come from list data passed to the constructor, or else from a catalog query run in GenerateData.
 * Those flags then decide IsScalar and whether the script tab comes from the CLR script node or
 * from the base class. GetListOfTrls makes the parameters, grants, dependencies, extended
 * properties and script children in that order.
 */
using System;
using System.Data.SqlClient;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
    /// <summary>
    /// A user-defined function (TRL type UDF): its data is what the list read of it (UdfTrlData);
    /// its tabs are parameters, permissions, dependencies, extended properties and script.
    /// </summary>
    public sealed class UdfTrl : SqlObjectTrl
    {
        public const string TrlType = "UDF";

        /// <summary>
        /// RTRIM is needed because sys.objects.type is char(2), so a one-letter code would keep a
        /// trailing space. A T-SQL function (FN, IF or TF) whose module has no definition is
        /// reported as encrypted. SchemaBinding is cast to text, so it arrives as the string "1" or
        /// "0".
        /// </summary>
        private const string FlagsQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT RTRIM(o.type) AS Type, o.is_ms_shipped AS IsSystemObject,
  CAST(CASE WHEN m.definition IS NULL AND o.type IN (''FN'', ''IF'', ''TF'') THEN 1 ELSE 0 END AS bit) AS IsEncrypted,
  CAST(ISNULL(m.is_schema_bound, 0) AS varchar(1)) AS SchemaBinding
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.objects o
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = o.schema_id
LEFT JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.sql_modules m ON m.object_id = o.object_id
WHERE o.name = @Name AND s.name = @Owner'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname', @Name, @Owner";

        public UdfTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public UdfTrl(string trl, IConnection conn, UdfTrlData data)
            : base(trl, conn)
        {
            // With null data nothing is cached, so Data is later taken from GenerateData.
            if (data != null)
            {
                SystemObject = data.IsSystemObject;
                CacheData(data);
            }
        }

        /// <summary>Without list data the function's flags are read from its database.</summary>
        protected override object GenerateData
        {
            get
            {
                // Owner falls back to dbo when the parser gives none. The same cast to this
                // plug-in's Connection class applies as in the UDDT script tab.
                FastTable table = ((Connection)Connection).QueryTable(FlagsQuery,
                    new SqlParameter("@DatabaseName", Parser.Schema),
                    new SqlParameter("@Name", Parser.DatabaseObject),
                    new SqlParameter("@Owner", Owner ?? "dbo"));
                UdfTrlData data = new UdfTrlData();
                // When no row matches, the returned data keeps its default values rather than
                // failing.
                if (table.Rows.Count > 0)
                {
                    FastRow row = table.Rows[0];
                    // The trimmed code feeds both the function kind and the CLR test. For example,
                    // FS is a CLR type, while FN is not.
                    string type = (string)row["Type"];
                    data.FunctionType = UdfListTrl.SqlObjectTypeAcronymToFunctionType(type);
                    data.IsCLRType = Quest.Toad.SqlServer.Utils.CheckIfCLRType(type);
                    data.IsSystemObject = Convert.ToBoolean(row["IsSystemObject"]);
                    data.IsEncrypted = Convert.ToBoolean(row["IsEncrypted"]);
                    // The comparison works because the query returns this column as text; a bit
                    // value would never equal the string "1".
                    data.SchemaBinding = "1".Equals(row["SchemaBinding"]);
                }
                return data;
            }
        }

        public UdfTrlData TrlData
        {
            // The cast assumes Data holds a UdfTrlData, which both the constructor's cache and
            // GenerateData supply.
            get { return (UdfTrlData)Data; }
        }

        /// <summary>Scalar functions are called in a SELECT list; table functions in a FROM.</summary>
        public bool IsScalar
        {
            get { return TrlData.FunctionType == UdfType.Scalar; }
        }

        protected override int GetImageIndex()
        {
            return 87;
        }

        public ObjDependencyTrl DependUsesTrl
        {
            // Each read makes a new dependency node under DEPUSES, and DependUsedByTrl does the
            // same under DEPUSEDBY.
            get { return new ObjDependencyTrl(Location + "/DEPUSES", Connection, ObjDependency.UDF, "TS20.chm", "UDFs\\UDFs.htm"); }
        }

        public ObjDependencyTrl DependUsedByTrl
        {
            get { return new ObjDependencyTrl(Location + "/DEPUSEDBY", Connection, ObjDependency.UDF, "TS20.chm", "UDFs\\UDFs.htm"); }
        }

        /// <summary>CLR functions are scripted from their properties; T-SQL functions from their definition.</summary>
        protected override ITrlSourceAsynchronous CreateTrlSource()
        {
            // The test reads TrlData, so it may first trigger GenerateData's query when no list
            // data was cached.
            if (TrlData.IsCLRType)
                return UdfCLRObjectScriptTrl.GetUdfCLRObjectScriptTrl(Location, Connection);
            return base.CreateTrlSource();
        }

        protected override TrlCollection GetListOfTrls()
        {
            // The script child is cast to ITrl, so whatever CreateTrlSource returns must also be
            // an ITrl node.
            return new TrlCollection
            {
                new UdfParametersTrl(Location + "/PARAMS", Connection),
                new UdfGrantsTrl(Location + "/GRANTS", Connection),
                new UdfDependencyTrl(Location + "/DEPENDENCIES", Connection),
                new UdfExtendedPropertiesTrl(Location + "/EXTPROPERTIES", Connection),
                (ITrl)CreateTrlSource()
            };
        }

        public static string GetTrlLocation(IConnection conn, string database, string owner, string name)
        {
            return GetObjectTrlLocation(conn, TrlType, database, owner, name);
        }

        /// <summary>
        /// Builds a node with no list data, so its flags come from GenerateData.
        /// </summary>
        public static UdfTrl GetTrl(IConnection conn, string database, string owner, string name)
        {
            return new UdfTrl(GetTrlLocation(conn, database, owner, name), conn);
        }
    }
}
