// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A cached node whose data is worked out by BackgroundData (run in line here).</summary>
    public abstract partial class BackgroundCachedTrl : CachedTrl
    {
        protected BackgroundCachedTrl(string location) : base(location) { }
        protected BackgroundCachedTrl(string location, IConnection conn) : base(location, conn) { }
        protected BackgroundCachedTrl(ITrlParser parser, IConnection conn) : base(parser, conn) { }

        protected virtual object BackgroundData { get { return null; } }

        /// <summary>Raised when the node's data was worked out again.</summary>
        public event EventHandler Updated;
        public void DoUpdated() { Updated?.Invoke(this, EventArgs.Empty); }

        protected override object GenerateData { get { return BackgroundData; } }
    }
}
