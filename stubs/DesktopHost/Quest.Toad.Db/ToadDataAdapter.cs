// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A data adapter created by a connection for one SQL text, with its command builder.</summary>
    public partial class ToadDataAdapter
    {
        public ToadDataAdapter(IDbDataAdapter adapter, Connection connection)
        {
            DbDataAdapter = adapter;
            Connection = connection;
        }

        public IDbDataAdapter DbDataAdapter { get; private set; }
        public Connection Connection { get; private set; }
        public object CommandBuilder { get; set; }

        public int Fill(DataSet dataSet) { return DbDataAdapter.Fill(dataSet); }
    }
}
