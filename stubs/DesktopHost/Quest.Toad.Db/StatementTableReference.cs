// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.Db
{
    /// <summary>A table named in a statement that may belong to another connection ("connection"."schema"."table").</summary>
    public partial class StatementTableReference
    {
        public string Connection { get; set; }
        public string Schema { get; set; }
        public string Table { get; set; }
        public string Alias { get; set; }
        public List<string> Parts { get; } = new List<string>();

        /// <summary>The connection the reference names (the given one when it names none).</summary>
        public virtual Connection GetConnection(CrossQueryMapping mapping, object context) { return mapping.Connection; }

        /// <summary>The browser node of the referenced object.</summary>
        public virtual ITrl GetObjectTrl(CrossQueryMapping mapping, object context)
        {
            Connection conn = GetConnection(mapping, context);
            var parser = new TrlParser(conn.TypeTrlPath) { Type = "TABLE", Schema = Schema, DatabaseObject = Table };
            return conn.Scheme.ImplementTrl(parser.Trl, conn);
        }
    }
}
