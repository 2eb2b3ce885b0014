// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using Quest.Toad.Trl;
using Quest.Toad.ModelerDrawing.DrawingControls;

namespace Quest.Toad.Db
{
    /// <summary>Builds SQL of the query builder for a database type (functions, names, literals).</summary>
    public partial class SqlEngine
    {
        public virtual string FormatDateTime(IConnection connection, DateTime dateTime) { return "'" + dateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'"; }
        public virtual ArrayList AggregateFunctions(IConnection connection, bool stringFunctions)
        {
            return stringFunctions ? new ArrayList { "Count", "Min", "Max" } : new ArrayList { "Avg", "Count", "Min", "Max", "Sum" };
        }
        public virtual string AggregateFunctionDisplayToSql(IConnection connection, string function) { return function.ToUpperInvariant(); }
        public virtual ArrayList ScalarFunctions(IConnection connection) { return new ArrayList(); }
        /// <summary>Whether names the query builder writes are qualified by their schema (when the database has schemas).</summary>
        protected virtual bool IncludeSchema(ITrlScheme quotingScheme) { return true; }
        /// <summary>The schema of a node (as its location holds it).</summary>
        protected virtual string SchemaName(ITrl trl) { return trl == null || trl.Parser == null ? null : trl.Parser.Schema; }

        public virtual string BuildTableName(TableObject tableObject, ITrlScheme quotingScheme)
        {
            string name = quotingScheme == null ? tableObject.TableName : quotingScheme.Quote(tableObject.Connection, tableObject.TableName, true);
            if (string.IsNullOrEmpty(tableObject.Schema)) return name;
            return (quotingScheme == null ? tableObject.Schema : quotingScheme.Quote(tableObject.Connection, tableObject.Schema, true)) + "." + name;
        }
    }
}
