// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.QP5;

namespace Quest.Toad.Db
{
    /// <summary>Maps tables of other connections into a statement (cross-connection queries).</summary>
    public partial class CrossQueryMapping
    {
        public CrossQueryMapping(Connection connection) { Connection = connection; TargetConnection = connection; }
        public Connection Connection { get; private set; }
        /// <summary>The connection the mapped statement runs on.</summary>
        public Connection TargetConnection { get; protected set; }

        public virtual string GenerateReference(StatementTableReference reference, out Connection newConnection, object context)
        {
            newConnection = Connection;
            return string.IsNullOrEmpty(reference.Schema) ? reference.Table : reference.Schema + "." + reference.Table;
        }

        /// <summary>The name parts of the reference without quotes.</summary>
        protected List<string> UnquotedIdentifiers(StatementTableReference reference)
        {
            var parts = new List<string>();
            if (reference.Parts.Count > 0) parts.AddRange(reference.Parts);
            else
            {
                if (!string.IsNullOrEmpty(reference.Connection)) parts.Add(reference.Connection);
                if (!string.IsNullOrEmpty(reference.Schema)) parts.Add(reference.Schema);
                parts.Add(reference.Table);
            }
            for (int i = 0; i < parts.Count; i++) parts[i] = (parts[i] ?? string.Empty).Trim('"', '[', ']', '`');
            return parts;
        }

        /// <summary>The statement with its cross-connection references mapped (the text as it is when none are found).</summary>
        public virtual string MapStatement(Chunk chunk, string currentSchema, out Connection connection)
        {
            connection = Connection;
            return chunk == null ? null : chunk.Text;
        }
    }
}
