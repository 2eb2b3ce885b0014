/*
 * Describes the object an extended property belongs to by its database and up to three level type
 * and name pairs, and writes the sp_addextendedproperty, sp_updateextendedproperty or
 * sp_dropextendedproperty call for it. The static Get...Info methods fill the levels for
 * functions, aggregates, procedures and their parameters, and choose USER or SCHEMA as the first
 * level from the connection's version. Script builds one EXEC statement from the database, the
 * procedure, the property name, an optional value and each level that has a type.
 */
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe.Base;

namespace Quest.Toad.SqlServer.Doe.Common.ExtendedProperties
{
    /// <summary>
    /// The object an extended property belongs to, as sp_addextendedproperty names it: the
    /// database, then up to three levels (SCHEMA/owner, FUNCTION/name, PARAMETER/@name), and the
    /// scripts that add, change or drop a property of it.
    /// </summary>
    public class ExtendedPropsObjectInfo
    {
        public ExtendedPropsObjectInfo(string databaseName, string level0Type, string level0Name,
            string level1Type, string level1Name, string level2Type, string level2Name)
        {
            DatabaseName = databaseName;
            Level0Type = level0Type;
            Level0Name = level0Name;
            Level1Type = level1Type;
            Level1Name = level1Name;
            Level2Type = level2Type;
            Level2Name = level2Name;
        }

        public string DatabaseName { get; private set; }
        public string Level0Type { get; private set; }
        public string Level0Name { get; private set; }
        public string Level1Type { get; private set; }
        public string Level1Name { get; private set; }
        public string Level2Type { get; private set; }
        public string Level2Name { get; private set; }
        public ScriptOptions ScriptOptions { get; set; }

        /// <summary>SQL Server 2000 calls the first level USER, later versions SCHEMA.</summary>
        private static string SchemaLevel(IConnection connection)
        {
            // Major versions 1 to 8 give USER; 9 and above, a null connection, a null version or
            // major 0 give SCHEMA.
            return connection != null && connection.Version != null && connection.Version.Major > 0 && connection.Version.Major < 9 ? "USER" : "SCHEMA";
        }

        public static ExtendedPropsObjectInfo GetFunctionInfo(IConnection connection, string database, string owner, string name)
        {
            return new ExtendedPropsObjectInfo(database, SchemaLevel(connection), owner, "FUNCTION", name, null, null);
        }

        public static ExtendedPropsObjectInfo GetAggregateInfo(IConnection connection, string database, string owner, string name)
        {
            return new ExtendedPropsObjectInfo(database, SchemaLevel(connection), owner, "AGGREGATE", name, null, null);
        }

        public static ExtendedPropsObjectInfo GetProcedureInfo(IConnection connection, string database, string owner, string name)
        {
            return new ExtendedPropsObjectInfo(database, SchemaLevel(connection), owner, "PROCEDURE", name, null, null);
        }

        public static ExtendedPropsObjectInfo GetFunctionParameterInfo(IConnection connection, string database, string owner, string name, string parameter)
        {
            // Parameters add a third level, PARAMETER, named by the parameter.
            return new ExtendedPropsObjectInfo(database, SchemaLevel(connection), owner, "FUNCTION", name, "PARAMETER", parameter);
        }

        public static ExtendedPropsObjectInfo GetProcedureParameterInfo(IConnection connection, string database, string owner, string name, string parameter)
        {
            return new ExtendedPropsObjectInfo(database, SchemaLevel(connection), owner, "PROCEDURE", name, "PARAMETER", parameter);
        }

        public string AddScript(IConnection connection, string propertyName, string value)
        {
            // Adding and updating both pass a value; dropping passes none.
            return Script("sp_addextendedproperty", propertyName, value, true);
        }

        public string UpdateScript(IConnection connection, string propertyName, string value)
        {
            return Script("sp_updateextendedproperty", propertyName, value, true);
        }

        public string DropScript(IConnection connection, string propertyName)
        {
            return Script("sp_dropextendedproperty", propertyName, null, false);
        }

        private static string Literal(string value)
        {
            // Text is written as a Unicode literal with quotes doubled, so O'Brien becomes
            // N'O''Brien'; null becomes the keyword NULL.
            return value == null ? "NULL" : "N'" + value.Replace("'", "''") + "'";
        }

        private string Script(string procedure, string propertyName, string value, bool withValue)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("EXEC ");
            // With a database name, the call is prefixed with that database, and any ] in the name
            // is doubled; with none, sys.sp_... runs in the connection's current database.
            if (!string.IsNullOrEmpty(DatabaseName))
                sb.Append('[').Append(DatabaseName.Replace("]", "]]")).Append("].");
            sb.Append("sys.").Append(procedure).Append(" @name = ").Append(Literal(propertyName));
            if (withValue)
                sb.Append(", @value = ").Append(Literal(value));
            // Levels are appended in order 0, 1, 2, and a level whose type is null adds nothing,
            // so a function gives two level pairs and a function parameter gives three.
            AppendLevel(sb, 0, Level0Type, Level0Name);
            AppendLevel(sb, 1, Level1Type, Level1Name);
            AppendLevel(sb, 2, Level2Type, Level2Name);
            sb.Append(';');
            return sb.ToString();
        }

        private static void AppendLevel(StringBuilder sb, int level, string type, string name)
        {
            if (type == null)
                return;
            // For example: EXEC [Sales].sys.sp_addextendedproperty @name = N'Note', @value = N'x',
            // @level0type = N'SCHEMA', @level0name = N'dbo', @level1type = N'FUNCTION',
            // @level1name = N'f';
            sb.AppendFormat(", @level{0}type = {1}, @level{0}name = {2}", level, Literal(type), Literal(name));
        }
    }
}
