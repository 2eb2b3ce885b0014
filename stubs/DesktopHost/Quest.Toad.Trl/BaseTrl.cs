// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>Base of the browser nodes: its TRL, its parsed parts, its connection and names.</summary>
    public partial class BaseTrl : ITrl, ICloneable
    {
        private string _name;
        private string _description;

        public BaseTrl(string location) : this(location, null) { }

        public BaseTrl(string location, IConnection conn)
        {
            Location = location;
            Connection = conn;
            Parser = new TrlParser(location);
        }

        public BaseTrl(ITrlParser parser, IConnection conn) : this(parser == null ? null : parser.Trl, conn) { }

        public string Location { get; protected set; }
        public IConnection Connection { get; set; }
        public TrlParser Parser { get; protected set; }

        public virtual string Name
        {
            get { return _name ?? Parser.DatabaseObject ?? Parser.Schema ?? Parser.Type ?? Location; }
            set { _name = value; }
        }

        public virtual string Description
        {
            get { return _description ?? Name; }
            set { _description = value; }
        }

        public virtual string Comment { get { return null; } set { } }

        /// <summary>The node's data (a FastTable for list and tab nodes).</summary>
        public virtual object Data { get { return null; } }

        public Exception Exception { get; set; }

        public virtual TrlCollection GetTrls() { return new TrlCollection(); }
        /// <summary>Progress of working out the data (-1: unknown).</summary>
        public virtual int TotalSteps { get { return -1; } }
        public virtual int FinishedSteps { get { return 0; } }
        public virtual bool CanCancel { get { return false; } }
        public virtual void Cancel() { }
        public virtual int GetTrlCount() { return -1; }
        public virtual void Refresh() { }
        public virtual object Clone() { return MemberwiseClone(); }
        public override string ToString() { return Name; }
    }
}
