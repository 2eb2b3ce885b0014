/*
 * A leaf node for one bind object that exposes the BindObjectData from its list row and has no
 * child tabs.
 */
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.BindObject
{
    public sealed class BindObjectTrl 
        : ObjectTrl
    {
        private BindObjectData _bindObjectData;

        public BindObjectTrl(global::Quest.Toad.Db.IConnection conn, string name, object bindObjectData)
            : base(TrlStrings.CreateNewStringTrl(typeof(BindObjectTrl), null, name, null, bindObjectData, conn), conn)
        {
            // A direct cast: an object of another type throws InvalidCastException, while null
            // passes through.
            _bindObjectData = (BindObjectData) bindObjectData;
        }

        #region ITrl Members

        public override string Name
        {
            // Name comes from the parser's Schema part, and assignments are ignored.
            get { return base.Parser.Schema; }
            set { ; }
        }

        public BindObjectData BindObjectData
        {
            get { return _bindObjectData; }
        }

        #endregion

        public override TrlCollection GetTrls()
        {
            return new TrlCollection();
        }
    }
}
