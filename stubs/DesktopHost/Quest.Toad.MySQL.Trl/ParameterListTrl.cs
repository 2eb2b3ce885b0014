// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.MySQL.Trl
{
    /// <summary>The parameters of a MySQL routine, read from information_schema.parameters in their order.</summary>
    public partial class ParameterListTrl : CachedTrl
    {
        public ParameterListTrl(ITrl owner, string location, IConnection conn) : base(location, conn) { Owner = owner; }
        public ITrl Owner { get; private set; }

        protected override object GenerateData
        {
            get
            {
                return ((Connection)Connection).QueryTable(
                    "SELECT parameter_name, dtd_identifier, parameter_mode FROM information_schema.parameters " +
                    "WHERE specific_schema = ? AND specific_name = ? AND ordinal_position > 0 ORDER BY ordinal_position",
                    Owner.Parser.Schema, Owner.Parser.DatabaseObject);
            }
        }

        public override TrlCollection GetTrls()
        {
            var list = new TrlCollection();
            var table = Data as FastTable;
            if (table == null) return list;
            foreach (FastRow row in table.Rows)
            {
                string mode = System.Convert.ToString(row[2]);
                ParameterDirection dir = mode == "OUT" ? ParameterDirection.Output : mode == "INOUT" ? ParameterDirection.InputOutput : ParameterDirection.Input;
                list.Add(new Quest.Toad.Trl.DeclarationTrl(Location + "/" + row[0], Connection, System.Convert.ToString(row[1]), null, dir) { Name = System.Convert.ToString(row[0]) });
            }
            return list;
        }
    }
}
