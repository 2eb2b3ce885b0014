// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A dependencies tab: the objects the node uses and the objects that use it.</summary>
    public abstract partial class DependencyTrl : ShowTrl
    {
        protected DependencyTrl(TrlParser parser, IConnection conn) : base(parser.ToString(), conn) { }
        protected DependencyTrl(TrlParser parser) : base(parser.ToString(), null) { }
        protected DependencyTrl(string trl, IConnection conn) : base(trl, conn) { }
        protected DependencyTrl(string trl) : base(trl, null) { }

        protected abstract TrlCollection GenerateDependUses();
        protected abstract TrlCollection GenerateDependUsedBy();

        public TrlCollection DependUses { get { return GenerateDependUses() ?? new TrlCollection(); } }
        public TrlCollection DependUsedBy { get { return GenerateDependUsedBy() ?? new TrlCollection(); } }

        public override Control Show(Control previous)
        {
            Quest.Toad.Dov.DependencyControl control = previous as Quest.Toad.Dov.DependencyControl ?? new Quest.Toad.Dov.DependencyControl();
            control.Trl = this;
            return control;
        }
    }
}
