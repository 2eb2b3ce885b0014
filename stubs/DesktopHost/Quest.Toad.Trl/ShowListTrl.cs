// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.Trl
{
    /// <summary>A tab node whose rows may open child nodes (CreateTrlCallback).</summary>
    public partial class ShowListTrl : ShowTrl
    {
        public ShowListTrl(string location, IConnection conn) : base(location, conn) { }

        public ShowListTrl(string location, IConnection conn, ShowTrlCallback showCallback, CreateTrlCallback createChild)
            : base(location, conn, showCallback)
        {
            CreateTrlCallback = createChild;
        }

        public CreateTrlCallback CreateTrlCallback { get; set; }

        protected override ITrl CreateTrl(FastRow row)
        {
            return CreateTrlCallback == null ? null : CreateTrlCallback(this, row);
        }
    }
}
