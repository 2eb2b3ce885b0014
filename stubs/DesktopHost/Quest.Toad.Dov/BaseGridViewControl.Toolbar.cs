// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraBars;
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    public partial class BaseGridViewControl
    {
        private BarManager _barManager;

        public BaseGridViewControl(CreateTrlCallback createTrl) : this() { CreateTrlCallback = createTrl; }

        /// <summary>The place whose actions the viewer's toolbar and menu take (none unless set).</summary>
        public virtual string InvocationPoint { get; set; }
        public virtual Bar Toolbar { get { return null; } }
        /// <summary>The bar manager the viewer's toolbar belongs to (made when first asked for).</summary>
        public BarManager BarManager { get { return _barManager ?? (_barManager = new BarManager { Form = this }); } }
        /// <summary>The connection the viewer reads with when it has no node.</summary>
        public Quest.Toad.Db.IConnection Connection { get; set; }

        /// <summary>What the grid shows for the node (its data by default).</summary>
        protected virtual object GetDataObject(ITrl trl) { return trl is BaseTrl ? ((BaseTrl)trl).Data : null; }
    }
}
