/*
 * Reads the rule and default bound to one user-defined data type once, while the object is built.
 * The values never change afterwards because every setter is private.
 */
using System.Data.SqlClient;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Trl.Uddts;

namespace Quest.Toad.SqlServer.Doe.UDT
{
    /// <summary>A user-defined data type as the editor reads it: the rule and default bound to it.</summary>
    public sealed class UdtProperties
    {
        /// <summary>
        /// The catalog query is built as text and run through sp_executesql after USE. The database
        /// name goes in only through QUOTENAME, while the type name and schema stay parameters.
        /// </summary>
        private const string BindingsQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'USE ' + QUOTENAME(@DatabaseName) + N';
SELECT OBJECT_SCHEMA_NAME(t.rule_object_id) AS RuleOwner, OBJECT_NAME(t.rule_object_id) AS RuleName,
  OBJECT_SCHEMA_NAME(t.default_object_id) AS DefaultOwner, OBJECT_NAME(t.default_object_id) AS DefaultName
FROM sys.types t JOIN sys.schemas s ON s.schema_id = t.schema_id
WHERE t.is_user_defined = 1 AND t.name = @Name AND s.name = @Owner'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname', @Name, @Owner";

        public UdtProperties(UddtTrl uddtTrl, IConnection connection, EnumActionType actionType)
        {
            ActionType = actionType;
            // The cast throws InvalidCastException for any IConnection that is not a Connection. A
            // missing owner falls back to dbo.
            FastTable table = ((Connection)connection).QueryTable(BindingsQuery,
                new SqlParameter("@DatabaseName", uddtTrl.Parser.Schema),
                new SqlParameter("@Name", uddtTrl.Parser.DatabaseObject),
                new SqlParameter("@Owner", uddtTrl.Owner ?? "dbo"));
            // When no type matches, all four names stay null. An unbound rule or default also
            // reads as null, because a DBNull value is not a string.
            if (table.Rows.Count > 0)
            {
                FastRow row = table.Rows[0];
                RuleOwner = row["RuleOwner"] as string;
                RuleName = row["RuleName"] as string;
                DefaultOwner = row["DefaultOwner"] as string;
                DefaultName = row["DefaultName"] as string;
            }
        }

        public EnumActionType ActionType { get; private set; }
        public string RuleName { get; private set; }
        public string RuleOwner { get; private set; }
        public string DefaultName { get; private set; }
        public string DefaultOwner { get; private set; }
    }
}
