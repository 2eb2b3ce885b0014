/*
 * Reads an existing CLR function or aggregate into a UDFCLRPropertiesData and scripts its CREATE
 * statement. Construction splits the location with TrlParser and loads the data at once, on the
 * calling thread. Load runs two queries, one for the object and its assembly binding and one for
 * the parameters, whose row at position 0 is the return value. It then records any failure in
 * LoadException, sets IsReady and raises LoadDone. GetScript returns the failure as a comment, or
 * else an optional drop followed by the CREATE statement.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Windows;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Common.DataTypes;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Doe.Common.Parameters;
using Quest.Toad.SqlServer.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Doe.UDF
{
    /// <summary>
    /// A CLR function read from its database (sys.assembly_modules, its parameters and return
    /// type) for the script tab; LoadDone is raised once it is read.
    /// </summary>
    public sealed class UDFSqlObject
    {
        /// <summary>
        /// The USE has to run inside the dynamic batch, with the database name passed through
        /// QUOTENAME, so that sys.objects is read from the target database. The LEFT JOINs still
        /// return a row, with null assembly columns, for an object that has no assembly module.
        /// </summary>
        private const string ModuleQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'USE ' + QUOTENAME(@DatabaseName) + N';
SELECT o.object_id AS ObjectId, RTRIM(o.type) AS Type, a.name AS AssemblyName, am.assembly_class AS AssemblyClass,
  am.assembly_method AS AssemblyMethod, USER_NAME(am.execute_as_principal_id) AS ExecuteAs
FROM sys.objects o
JOIN sys.schemas s ON s.schema_id = o.schema_id
LEFT JOIN sys.assembly_modules am ON am.object_id = o.object_id
LEFT JOIN sys.assemblies a ON a.assembly_id = am.assembly_id
WHERE o.name = @Name AND s.name = @Owner'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname', @Name, @Owner";

        private readonly IConnection _connection;
        private readonly TrlParser _parser;

        public UDFSqlObject(string location, EnumActionType actionType, IConnection connection, bool backgroundIfCan)
        {
            _connection = connection;
            _parser = new TrlParser(location);
            ActionType = actionType;
            PropertiesTarget = new UDFCLRPropertiesData
            {
                DatabaseName = _parser.Schema,
                Owner = _parser.Extra != null && _parser.Extra.Length > 1 ? _parser.Extra[1] : "dbo",
                Name = _parser.DatabaseObject,
                SSPlatforms = Quest.Toad.SqlServer.Utils.GetPlatform(connection)
            };
            // Runs during construction, so a load failure only shows up in LoadException and is
            // never thrown to the caller.
            Load();
        }

        public EnumActionType ActionType { get; private set; }

        public UDFPropertiesData PropertiesTarget { get; private set; }

        public bool IsReady { get; private set; }

        public Exception LoadException { get; private set; }

        public event RoutedEventHandler LoadDone;

        private static DataType DataType(ChildParam param)
        {
            // User-defined, CLR and table types keep their schema-qualified name, with no standard
            // type.
            if (param.IsUDDT || param.IsCLRType || param.IsTableType)
                return new DataType(param.TypeSchema, param.Type, EnumDataTypeStandard.unknown_);
            EnumDataTypeStandard standard;
            // The standard type names map to enum members that carry a trailing underscore, as
            // unknown_ does; a generic type that does not parse falls back to unknown_.
            if (!Enum.TryParse((param.GenericType ?? string.Empty) + "_", true, out standard))
                standard = EnumDataTypeStandard.unknown_;
            return new DataType(standard);
        }

        private static ParameterPropertiesOld Parameter(ChildParam param)
        {
            ParameterPropertiesOld parameter = new ParameterPropertiesOld(param.Name, DataType(param)) { IsOutput = param.IsOutput };
            bool unicode = param.GenericType == "nchar" || param.GenericType == "nvarchar";
            // nchar and nvarchar lengths arrive in bytes and are halved into characters, so 100
            // becomes 50; -1 (max) is kept as it is.
            parameter.Length = param.Length == -1 ? -1 : unicode ? param.Length / 2 : param.Length;
            parameter.Precision = param.Precision;
            parameter.Scale = param.Scale;
            // Only parameters with a CLR default get a default value; all others get null.
            parameter.DefaultValue = param.CLRHasDefaultValue ? param.CLRDefaultValue : null;
            return parameter;
        }

        private void Load()
        {
            UDFCLRPropertiesData data = (UDFCLRPropertiesData)PropertiesTarget;
            Connection conn = (Connection)_connection;
            try
            {
                FastTable module = conn.QueryTable(ModuleQuery,
                    new SqlParameter("@DatabaseName", data.DatabaseName), new SqlParameter("@Name", data.Name), new SqlParameter("@Owner", data.Owner));
                // With no matching object, ObjectId and the binding fields keep their defaults,
                // while the parameter query still runs.
                if (module.Rows.Count > 0)
                {
                    FastRow row = module.Rows[0];
                    data.ObjectId = Convert.ToInt32(row["ObjectId"]);
                    // AF is the sys.objects type code of a CLR aggregate; any other type is
                    // scripted as a function.
                    data.IsAggregate = "AF".Equals(row["Type"]);
                    data.AssemblyName = row["AssemblyName"] as string;
                    data.AssemblyClass = row["AssemblyClass"] as string;
                    data.AssemblyMethod = row["AssemblyMethod"] as string;
                    data.ExecuteAs = row["ExecuteAs"] as string;
                }
                FastTable parameters = conn.QueryTable(RoutineParametersTrl.ParametersQuery,
                    new SqlParameter("@DatabaseName", data.DatabaseName), new SqlParameter("@Name", data.Name),
                    new SqlParameter("@Owner", data.Owner), new SqlParameter("@WithReturn", true));
                foreach (FastRow row in parameters.Rows)
                {
                    ChildParam param = RoutineParametersTrl.ReadParam(row);
                    // The query is asked to include the return value, which comes back at position
                    // 0; every other position is appended as a parameter in row order.
                    if (param.Pos == 0)
                        data.ReturnValue = Parameter(param);
                    else
                        data.Parameters.Add(Parameter(param));
                }
            }
            catch (Exception ex)
            {
                // The exception is stored instead of thrown, and IsReady is still set below, so
                // listeners learn that loading ended either way.
                LoadException = ex;
            }
            IsReady = true;
            RoutedEventHandler handler = LoadDone;
            if (handler != null)
                handler(this, new RoutedEventArgs());
        }

        /// <summary>The CREATE statement of the function (a DROP first when the format asks for it).</summary>
        public string GetScript(object target, ScriptOptions scriptOptions)
        {
            // A failed load yields a one-line SQL comment holding the message instead of a script.
            if (LoadException != null)
                return "-- " + LoadException.Message;
            UDFCLRPropertiesData data = (UDFCLRPropertiesData)PropertiesTarget;
            StringBuilder sb = new StringBuilder();
            // WithDrop is a flag within ScriptFormatType; when it is set, the IF EXISTS test on
            // the object id guards the DROP, and a batch separator follows.
            if ((scriptOptions.ScriptFormatType & EnumScriptFormatTypes.WithDrop) != 0)
            {
                GetIfExistsClause(sb, data.ObjectId, data.SSPlatforms);
                sb.Append(data.IsAggregate ? " DROP AGGREGATE " : " DROP FUNCTION ")
                  .Append('[').Append(data.Owner.Replace("]", "]]")).Append("].[").Append(data.Name.Replace("]", "]]")).AppendLine("]")
                  .AppendLine(SqlServerSettings.Instance.BatchSeparator);
            }
            sb.AppendLine(data.GetCreateScript()).Append(SqlServerSettings.Instance.BatchSeparator);
            return sb.ToString();
        }

        /// <summary>SET ANSI_NULLS / QUOTED_IDENTIFIER lines a module script starts with (none on the Script tab).</summary>
        public static StringBuilder GetAnsiNullsQuotedIdentifierScript(StringBuilder sb, UDFSqlObject sqlObject, ScriptOptions scriptOptions)
        {
            // The Script page gets no SET lines, and the given builder is returned unchanged.
            if (scriptOptions.ScriptForScriptPage)
                return sb;
            string separator = SqlServerSettings.Instance.BatchSeparator;
            return sb.AppendLine("SET ANSI_NULLS ON").AppendLine(separator).AppendLine("SET QUOTED_IDENTIFIER ON").AppendLine(separator);
        }

        /// <summary>IF EXISTS test of the object by its id (sysobjects before SQL Server 2005).</summary>
        public static StringBuilder GetIfExistsClause(StringBuilder sb, int objectId, SSSqlPlatforms platforms)
        {
            // The catalog and the id column both switch to sysobjects for SQL Server 2000, so
            // object id 42 gives IF EXISTS (SELECT 1 FROM dbo.sysobjects WHERE id = 42).
            string catalog = (platforms & SSSqlPlatforms.SqlServer2000) != 0 ? "dbo.sysobjects WHERE id" : "sys.objects WHERE object_id";
            return sb.AppendFormat("IF EXISTS (SELECT 1 FROM {0} = {1})", catalog, objectId);
        }
    }
}
