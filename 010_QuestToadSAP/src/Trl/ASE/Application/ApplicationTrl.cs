/*
 * A leaf node for one client application name. It has no children, uses its name as its
 * description, is not placed in a schema, and has its own icon.
 */
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.Application
{
    public sealed class ApplicationTrl : ObjectTrl
    {

        public ApplicationTrl(global::Quest.Toad.Db.IConnection conn, string name, object loginData)
            : base(TrlStrings.CreateNewStringTrl(typeof(ApplicationTrl), null, name, null, loginData, conn), conn)
        {
        }

        #region ITrl Members

        public override string Description
        {
            // Repeats the name, so both read the same in the tree.
            get { return Name; }
        }

        #endregion

        public override TrlCollection GetTrls()
        {
            // Returns a fresh empty collection, so opening the node shows no tabs.
            return new TrlCollection();
        }

        public override bool InSchema
        {
            get { return false; }
        }

        #region ITrlParent Members

        public override string ParentDescription
        {
            get { return null; }
        }

        #endregion

        #region BackgroundObject Members

        public override string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlImages Members

        public override int ImageIndex
        {
            get { return 428; }
        }

        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public override int StateImageIndex
        {
            get { return -1; }
        }
        #endregion
    }
}
