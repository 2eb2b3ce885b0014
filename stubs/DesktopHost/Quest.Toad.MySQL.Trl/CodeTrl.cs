// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.MySQL.Trl
{
    /// <summary>A MySQL stored routine (procedure or function): its CREATE text read with SHOW CREATE.</summary>
    public partial class CodeTrl : CachedTrl, ITrlSource
    {
        public CodeTrl(string location, object owner, IConnection conn) : base(location, conn) { Owner = owner; }
        public object Owner { get; private set; }

        /// <summary>The routine's CREATE statement (the third column SHOW CREATE gives).</summary>
        public virtual string Source { get { return Data as string; } }
    public virtual string RecreateSource { get { return Source; } }

        protected override object GenerateData
        {
            get
            {
                string type = Parser.Type == "STOREDPROC" ? "PROCEDURE" : Parser.Type;
                string sql = string.Format("SHOW CREATE {0} `{1}`.`{2}`", type, Parser.Schema, Parser.DatabaseObject);
                var t = ((Connection)Connection).QueryTable(sql);
                return t.Rows.Count > 0 && t.Columns.Count > 2 ? System.Convert.ToString(t.Rows[0][2]) : null;
            }
        }
    }
}
