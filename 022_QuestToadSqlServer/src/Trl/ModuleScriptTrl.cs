/*
 * Produces the script tab of a module by asking the server for the object's definition in its
 * database. The database, name and owner come from the TRL parts. The node the tab belongs to is
 * given at construction and returned as BaseTrl.
 */
using System.Data.SqlClient;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Common.ExtendedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// Script tab of an object whose text the server keeps (views, procedures, functions, triggers,
    /// rules, defaults): OBJECT_DEFINITION of the object in its database.
    /// </summary>
    public class ModuleScriptTrl : BaseObjectScriptTrl
    {
        /// <summary>
        /// Name and owner are bracket-quoted with QUOTENAME before OBJECT_ID, so names with dots or
        /// spaces resolve. The doubled quotes form a literal inside the dynamic text.
        /// </summary>
        internal const string DefinitionQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'USE ' + QUOTENAME(@DatabaseName) + N'; SELECT OBJECT_DEFINITION(OBJECT_ID(QUOTENAME(@Owner) + N''.'' + QUOTENAME(@Name)))'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname', @Name, @Owner";

        private readonly ITrl _baseTrl;

        public ModuleScriptTrl(string trlPath, IConnection conn, ITrl baseTrl)
            : base(trlPath, conn)
        {
            _baseTrl = baseTrl;
        }

        public override ITrl BaseTrl
        {
            get { return _baseTrl; }
        }

        public override ToadObjectType ObjectType
        {
            get { return ToadObjectType.Unknown; }
        }

        public override ExtendedPropsObjectInfo ExtendedPropInfo
        {
            get { return null; }
        }

        protected string Owner
        {
            // The owner is the second Extra part, and falls back to dbo when the TRL has fewer
            // than two.
            get { return Parser.Extra != null && Parser.Extra.Length > 1 ? Parser.Extra[1] : "dbo"; }
        }

        /// <summary>The definition text (a comment when the server keeps none, e.g. an encrypted module).</summary>
        protected override ScriptClass GetScriptFromDoeObject(ScriptOptions scriptOptions)
        {
            object definition = ((Connection)Connection).QueryScalar(DefinitionQuery,
                new SqlParameter("@DatabaseName", Parser.Schema),
                new SqlParameter("@Name", Parser.DatabaseObject),
                new SqlParameter("@Owner", Owner));
            // A definition is trimmed and followed by a line break and the configured batch
            // separator, so the script ends with the separator on its own line.
            StringBuilder sb = new StringBuilder();
            // Both null and DBNull count as no definition.
            if (definition == null || definition == System.DBNull.Value)
                sb.AppendFormat("-- The definition of [{0}].[{1}] is not available (encrypted or not a module).", Owner, Parser.DatabaseObject);
            else
                sb.Append(definition.ToString().Trim()).AppendLine().Append(SqlServerSettings.Instance.BatchSeparator);
            return new ScriptClass(sb);
        }
    }
}
