// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A database object node (table, view, procedure...): its children are its detail tabs.</summary>
    public partial class ObjectTrl : BaseTrl
    {
        public ObjectTrl(string location, IConnection conn) : base(location, conn) { }
        public ObjectTrl(ITrlParser parser, IConnection conn) : base(parser, conn) { }
    }
}
