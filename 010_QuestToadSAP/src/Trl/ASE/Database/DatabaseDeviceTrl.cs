/*
 * Holds one device entry of a database, with name, size and segment map set by the caller, as a
 * leaf node with no children.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.Database
{
    public sealed class DatabaseDeviceTrl : ObjectTrl
    {
        public DatabaseDeviceTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        #region Properties

        public string DeviceName { get; set; }

        public int DeviceSize { get; set; }

        public int Segmap { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a new, empty collection on every call.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return new TrlCollection();
        }

        #endregion Methods
    }
}
