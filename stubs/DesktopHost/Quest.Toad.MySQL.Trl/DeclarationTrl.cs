// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.MySQL.Trl
{
    /// <summary>A parameter (or variable) of a MySQL routine.</summary>
    public partial class DeclarationTrl : BaseTrl
    {
        public DeclarationTrl(string location, IConnection conn, string name, string datatype, ParameterDirection direction) : base(location, conn)
        {
            Name = name; Datatype = datatype; Direction = direction;
        }
        public string Datatype { get; private set; }
        public ParameterDirection Direction { get; private set; }
    }
}
