using Quest.Toad.DB2.Doe;
using Quest.Toad.Doe;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Utilities.Base
{
    /// <summary>
    /// Base of the utility dialogs (RUNSTATS, REORG, LOAD, IMPORT, REBUILD INDEX...): an editor
    /// that takes the selected nodes, shows the utility's option pages and writes its command.
    /// </summary>
    public partial class BaseUtilForm : DB2BaseDoeForm
    {
        /// <summary>The tree of the objects the utility runs on.</summary>
        protected DevExpress.XtraTreeList.TreeList ObjectTreeList { get; } = new DevExpress.XtraTreeList.TreeList();

        /// <summary>Opens the utility the action names for the nodes.</summary>
        public static void Execute(object sender, ITrl[] trls)
        {
            BaseDoeForm.Alter(sender, trls);
        }

        /// <summary>Rebuilds the object option pages after the object pages changed.</summary>
        public virtual void UpdateOOPages()
        {
        }

        /// <summary>Rebuilds the option pages after a page was added, removed or moved.</summary>
        public virtual void UpdateOptionPages()
        {
        }
    }
}
