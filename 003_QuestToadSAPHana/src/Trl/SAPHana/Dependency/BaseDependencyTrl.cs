/*
 * Base for SAP HANA dependency nodes: the four constructors forward to DependencyTrl unchanged.
 * Show reuses the previous control when it is already a SAPHanaDependencyControl, otherwise
 * creates one, and then binds it to this node.
 */
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Dov;
using Quest.Toad.Trl;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Dependency
{
    public abstract class BaseDependencyTrl : DependencyTrl
    {
        public BaseDependencyTrl(TrlParser parser, IConnection conn)
            : base(parser, conn)
        {
        }

        public BaseDependencyTrl(TrlParser parser)
            : base(parser)
        { }

        public BaseDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        { }

        public BaseDependencyTrl(string trl)
            : base(trl)
        { }

        public override Control Show(Control previous)
        {
            // Any other kind of previous control, or null, is replaced by a new
            // SAPHanaDependencyControl.
            SAPHanaDependencyControl hanaControl = previous as SAPHanaDependencyControl;
            if (hanaControl == null)
                hanaControl = new SAPHanaDependencyControl();

            hanaControl.Trl = this;

            return hanaControl;
        }
    }
}
