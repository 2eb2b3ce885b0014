// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.FastETL;
using Quest.FastETL.Format;
using Quest.FastETL.Profiling;
using Quest.FastETL.Steps;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.ETL
{
    public partial class ToadETLProvider
    {
        /// <summary>Rewrites the step that reads the profiled rows for a sampling mode (none here: the step as given).</summary>
        protected virtual IETLStep RewriteOutputSelection(ProfilingOptions options, IETLStep outputStep) { return outputStep; }
        protected virtual ETLSqlStatement.SelectItem GenerateConvertType(Connection connection, ETLSqlStatement.SelectItem selectItem, ConvertTypeStep step)
        {
            return new ETLSqlStatement.SelectItem { Expression = string.Format("CAST({0} AS {1})", selectItem.Expression, ConvertTypeStep.IsInt(step.TargetType) ? "INTEGER" : ConvertTypeStep.IsDouble(step.TargetType) ? "FLOAT" : "VARCHAR(4000)"), Name = selectItem.Name };
        }
        protected virtual string GenerateCaseInsensetiveRegexpLike(Connection connection, string columnName, string regex)
        {
            return string.Format("LOWER({0}) LIKE LOWER({1})", columnName, connection.Scheme.Quote(connection, regex));
        }
        protected virtual ETLSqlStatement.SelectItem GenerateTrim(Connection connection, ETLSqlStatement.SelectItem selectItem, TrimStep.TrimType trimType)
        {
            return new ETLSqlStatement.SelectItem { Expression = string.Format("TRIM({0})", selectItem.Expression), Name = selectItem.Name };
        }
        protected virtual ETLSqlStatement.SelectItem GenerateFormat(Connection connection, ETLSqlStatement.SelectItem selectItem, IFormatInfo formatInfo) { return selectItem; }
        protected virtual ETLSqlStatement.SelectItem GenerateRegexReplace(Connection connection, ETLSqlStatement.SelectItem selectItem, string search, string replace, bool caseSensitive)
        {
            throw new NotSupportedException("Regular expression replace not supported");
        }
        protected virtual string ConvertToString(string value) { return string.Format("CAST({0} AS VARCHAR(4000))", value); }
        protected virtual ETLSqlStatement.SelectItem GenerateStringReplace(Connection connection, ETLSqlStatement.SelectItem selectItem, string search, string replace, bool caseSensitive)
        {
            return new ETLSqlStatement.SelectItem { Expression = string.Format("REPLACE({0},{1},{2})", selectItem.Expression, connection.Scheme.Quote(connection, search), connection.Scheme.Quote(connection, replace)), Name = selectItem.Name };
        }
        protected virtual ETLSqlStatement.SelectItem GenerateRenameColumn(Connection connection, ETLSqlStatement.SelectItem selectItem, string newColName)
        {
            return new ETLSqlStatement.SelectItem { Expression = selectItem.Expression, Name = newColName };
        }
        protected virtual ETLSqlStatement.SelectItem GenerateSplitExpression(Connection connection, int i, SplitExpression splitExpression)
        {
            throw new NotSupportedException("Split column not supported");
        }
        protected virtual string ProfileRelationshipSql(Connection connection, TrlRelation relation) { return ProfileRelationshipSqlJoin(false, connection, relation); }
        /// <summary>The relationship profile: the left join text filled with the two tables and their key columns.</summary>
        protected string ProfileRelationshipSqlJoin(bool plainAliases, Connection connection, TrlRelation relation)
        {
            return LeftJoinText;
        }
        protected virtual bool SupportsETLSqlGeneration(IConnection connection) { return false; }
        public virtual string SelectDateConstant(IConnection connection, DateTime dateTime)
        {
            return "'" + dateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'";
        }
    }
}
