/*
 * Produces the script tab of a user-defined data type. GetScriptFromDoeObject reads the type's
 * base type, length, precision, scale and nullability from the database's sys.types. It passes
 * these to CreateTypeScript and appends the batch separator. BaseTrl points back to the UddtTrl
 * named by the same parser parts.
 */
using System.Data.SqlClient;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Uddts
{
    /// <summary>Script tab of a user-defined data type: CREATE TYPE ... FROM its base type, built from sys.types.</summary>
    public sealed class UddtObjectScriptTrl : ModuleScriptTrl
    {
        private const string TypeQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT bt.name AS BaseType, t.max_length AS MaxLength, t.precision AS Precision, t.scale AS Scale, t.is_nullable AS IsNullable
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.types t
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.types bt ON bt.user_type_id = t.system_type_id
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = t.schema_id
WHERE t.is_user_defined = 1 AND t.name = @Name AND s.name = @Owner'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname', @Name, @Owner";

        public UddtObjectScriptTrl(string trlPath, IConnection conn)
            : base(trlPath, conn, null)
        {
        }

        public override ITrl BaseTrl
        {
            // Built fresh from the parser's database and object name plus Owner on each read.
            get { return UddtTrl.GetUddtTrl(Connection, Parser.Schema, Owner, Parser.DatabaseObject); }
        }

        public static UddtObjectScriptTrl GetUddtObjectScriptTrl(string baseTrlLocation, IConnection connection)
        {
            return new UddtObjectScriptTrl(GetObjectScriptTrlLocation(baseTrlLocation), connection);
        }

        /// <summary>CREATE TYPE [owner].[name] FROM base(length) [NOT] NULL.</summary>
        public static string CreateTypeScript(string owner, string name, string baseType, int maxLength, int precision, int scale, bool nullable)
        {
            StringBuilder sb = new StringBuilder();
            // Owner and name have each ] doubled so they stay inside their brackets; for example,
            // a]b becomes [a]]b]. The base type is inserted as given.
            sb.AppendFormat("CREATE TYPE [{0}].[{1}] FROM [{2}]", owner.Replace("]", "]]"), name.Replace("]", "]]"), baseType);
            switch (baseType)
            {
                case "char":
                case "varchar":
                case "binary":
                case "varbinary":
                    // These types store their length in bytes, and -1 means max. For example,
                    // varchar with a maximum length of 20 gives [varchar](20), and -1 gives
                    // [varchar](max).
                    sb.Append('(').Append(maxLength == -1 ? "max" : maxLength.ToString()).Append(')');
                    break;
                case "nchar":
                case "nvarchar":
                    // nchar and nvarchar store two bytes per character, so the byte length is
                    // halved. For example, 100 gives (50).
                    sb.Append('(').Append(maxLength == -1 ? "max" : (maxLength / 2).ToString()).Append(')');
                    break;
                case "decimal":
                case "numeric":
                    // For example, precision 10 and scale 2 give [decimal](10, 2). Any type not
                    // named in the switch gets no length part.
                    sb.Append('(').Append(precision).Append(", ").Append(scale).Append(')');
                    break;
            }
            // For example, owner dbo, name Phone, varchar, 20 and nullable give "CREATE TYPE
            // [dbo].[Phone] FROM [varchar](20) NULL".
            sb.Append(nullable ? " NULL" : " NOT NULL");
            return sb.ToString();
        }

        protected override ScriptClass GetScriptFromDoeObject(ScriptOptions scriptOptions)
        {
            // The cast needs the connection to be this plug-in's Connection class. Otherwise the
            // cast throws before any query runs.
            FastTable table = ((Connection)Connection).QueryTable(TypeQuery,
                new SqlParameter("@DatabaseName", Parser.Schema),
                new SqlParameter("@Name", Parser.DatabaseObject),
                new SqlParameter("@Owner", Owner));
            // When no matching type is found, the result is a one-line SQL comment naming the type
            // instead of a script.
            if (table.Rows.Count == 0)
                return new ScriptClass("-- Type not found: [" + Owner + "].[" + Parser.DatabaseObject + "]");
            FastRow row = table.Rows[0];
            string script = CreateTypeScript(Owner, Parser.DatabaseObject, row["BaseType"].ToString(),
                System.Convert.ToInt32(row["MaxLength"]), System.Convert.ToInt32(row["Precision"]),
                System.Convert.ToInt32(row["Scale"]), System.Convert.ToBoolean(row["IsNullable"]));
            // The separator goes on its own line after the statement, using the user's
            // SqlServerSettings value.
            return new ScriptClass(script + System.Environment.NewLine + SqlServerSettings.Instance.BatchSeparator);
        }
    }
}
